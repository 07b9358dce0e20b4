<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="OPDPrescription.aspx.cs" Inherits="ObneLix.Pages.Transaction.OPDPrescription" Title="OPDPrescription" %>
<%@ Register Src="~/UC/OPDSearch.ascx" TagPrefix="uc" TagName="OPDSearch" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    var presFields = { ChiefComplaint: 'txtChiefComplaint', PhysicalFinding: 'txtPhysicalFinding', PastHistory: 'txtPastHistory', Diagnose: 'txtDiagnose',
        Investigation: 'txtInvestigation', Medicine: 'txtAMedicine', Note: 'txtNote', Dated: 'txtDate' };
    function byPRN() {
        ObneLix.call('GetPatientByPRN', { PRN: el('txtUHID').value }, function (p) {
            if (!p) return;
            el('hdfPID').value = p.PID; el('hdfOPDID').value = p.OPDID; el('txtRegNo').value = p.RegNo; el('txtPatient').value = p.PatientName;
            el('txtAgeSex').value = p.AgeSex; el('txtAddress').value = p.Address; el('txtMobile').value = p.Mobile; el('txtDoctor').value = p.Doctor;
            btnView_click(); images();
        });
    }
    function btnSave_click() {
        var o = { ID: parseInt(el('hdfID').value || '0', 10), PID: parseInt(el('hdfPID').value || '0', 10), UHID: el('txtUHID').value,
            OPDID: parseInt(el('hdfOPDID').value || '0', 10), IsActive: el('chkIsActive').checked };
        for (var k in presFields) o[k] = el(presFields[k]).value;
        if (!o.PID) { alertify.log('Select a patient'); return; }
        ObneLix.call('SaveOPDPrescription', { obj: o }, function (r) { alertify.log(r); btnView_click(); });
    }
    function btnView_click() {
        ObneLix.call('GetPresListByPID', { PID: parseInt(el('hdfPID').value || '0', 10), IsALL: el('chkIsAll').checked }, function (d) {
            ObneLix.table('tblList', d, ['Dated', 'ChiefComplaint', 'Diagnose', 'Medicine'], function (item, tr) {
                tr.onclick = function () { ObneLix.call('GetObject', { ID: item.ID }, function (p) { el('hdfID').value = p.ID; for (var k in presFields) el(presFields[k]).value = p[k]; el('chkIsActive').checked = p.IsActive; }); };
            });
        });
    }
    function btnDelete_click() { ObneLix.call('Delete', { ID: parseInt(el('hdfID').value || '0', 10) }, function (r) { alertify.log(r); btnView_click(); }); }
    function btnPrint_click() { ObneLix.call('Print', { ID: parseInt(el('hdfID').value || '0', 10) }, ObneLix.print); }
    function btnRefresh_click() { el('hdfID').value = 0; for (var k in presFields) if (k != 'Dated') el(presFields[k]).value = ''; }
    function btnSearch_click() { btnSearchOPDPOP_click(); }
    function btnSearchOPDPOP_click() {
        var a = { FDate: el('txtFDate').value, TDate: el('txtTDate').value, ALL: el('chkISAllPOP').checked, OPDNo: el('txtOPDNoPOP').value,
            UHID: el('txtUHIDPOP').value, Patient: el('txtPatientPOP').value, AgeY: el('txtAgeYPOP').value, AgeM: el('txtAgeMPOP').value,
            AgeD: el('txtAgeDPOP').value, Sex: el('ddlSexPOP').value, Consultant: el('txtConsultantPOP').value, Disease: el('txtDiseasePOP').value,
            Mobile: el('txtMobilePOP').value, Address: el('txtAddressPOP').value };
        ObneLix.call('GetOPDList', a, function (d) {
            ObneLix.table('tblList', d, ['Dated', 'UHID', 'RegNo', 'PatientName', 'Doctor', 'ValidTill'], function (item, tr) { tr.onclick = function () { el('txtUHID').value = item.UHID; byPRN(); }; });
        });
    }
    function btnRefreshOPDPOP_click() { el('tblList').innerHTML = ''; }
    function btnSearchPres_click() {
        ObneLix.call('GetOPDPresList', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) { ObneLix.table('tblList', d, ['Dated', 'UHID', 'PatientName', 'Doctor', 'PresValidTill']); });
    }
    function btnOKInvest_click() {
        ObneLix.call('GetInvByCodeName', { inv: el('txtInvName').value || el('txtInvCode').value, SearchBy: el('txtInvName').value ? 'Name' : 'Code' }, function (t) {
            if (t && t.TestName) el('txtInvestigation').value += (el('txtInvestigation').value ? ', ' : '') + t.TestName;
        });
    }
    function btnCancel_click() { el('txtInvCode').value = el('txtInvName').value = ''; }
    function images() {
        ObneLix.call('GetPresImagesList', { UHID: el('txtUHID').value }, function (d) {
            el('divImages').innerHTML = (d || []).map(function (day) { return day.Datee + ': ' + day.BODocument.map(function (f) { return '<a target="_blank" href="' + f.URL + '">' + f.Namee + '</a>'; }).join(' '); }).join('<br/>');
        });
    }
    function upload() {
        var f = el('filePres').files[0]; if (!f) return;
        var fd = new FormData(); fd.append('forr', 'Prescription'); fd.append('uhid', el('txtUHID').value); fd.append('file', f);
        var xhr = new XMLHttpRequest(); xhr.open('POST', '../../FileUploadHandler.ashx', true);
        xhr.onload = function () { alertify.log('Uploaded ' + xhr.responseText); images(); }; xhr.send(fd);
    }
    window.addEventListener('load', function () {
        el('txtDate').value = el('txtPFDate').value = el('txtPTDate').value = el('txtFDate').value = el('txtTDate').value = new Date().toLocaleDateString('en-GB');
        el('txtUHID').onchange = byPRN;
        ObneLix.call('GetChiefComplaintList', {}, function (d) { var dl = el('dlChief'); (d || []).forEach(function (x) { var o = document.createElement('option'); o.value = x.FieldValue; dl.appendChild(o); }); });
    });

</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfOPDID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfInvID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfMedID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfMedIE" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfDocPath" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Reg. no</td><td><asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatient" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age / sex</td><td><asp:TextBox ID="txtAgeSex" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor</td><td><asp:TextBox ID="txtDoctor" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsActive" runat="server" ClientIDMode="Static" Text="Active" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsAll" runat="server" ClientIDMode="Static" Text="All" /></td></tr>
        <tr><td>Chief complaint</td><td><asp:TextBox ID="txtChiefComplaint" runat="server" ClientIDMode="Static" list="dlChief" /></td></tr>
        <tr><td>BP</td><td><asp:TextBox ID="txtBP" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Weight</td><td><asp:TextBox ID="txtWt" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Height</td><td><asp:TextBox ID="txtHt" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Pulse</td><td><asp:TextBox ID="txtPulse" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Sugar</td><td><asp:TextBox ID="txtSugar" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Blood group</td><td><asp:TextBox ID="txtBg" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Physical finding</td><td><asp:TextBox ID="txtPhysicalFinding" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Past history</td><td><asp:TextBox ID="txtPastHistory" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Diagnosis</td><td><asp:TextBox ID="txtDiagnose" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Investigation code</td><td><asp:TextBox ID="txtInvCode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Investigation name</td><td><asp:TextBox ID="txtInvName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Investigations</td><td><asp:TextBox ID="txtInvestigation" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Medicine code</td><td><asp:TextBox ID="txtMCode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Medicine name</td><td><asp:TextBox ID="txtMName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Generic name</td><td><asp:TextBox ID="txtMGeneric" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Type</td><td><asp:TextBox ID="txtMType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Dosage</td><td><asp:DropDownList ID="txtMDosage" runat="server" ClientIDMode="Static"><asp:ListItem>1-0-1</asp:ListItem><asp:ListItem>1-1-1</asp:ListItem><asp:ListItem>0-0-1</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Days</td><td><asp:TextBox ID="txtMDays" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Qty</td><td><asp:TextBox ID="txtMQty" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Dosage remark</td><td><asp:TextBox ID="txtMDosageRemark" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Medicines</td><td><asp:TextBox ID="txtAMedicine" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Note</td><td><asp:TextBox ID="txtNote" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="btnSave_click()" /></td></tr>
        <tr><td></td><td><input id="btnRefresh" runat="server" clientidmode="Static" type="button" value="Refresh" onclick="btnRefresh_click()" /></td></tr>
        <tr><td></td><td><input id="btnSearch" runat="server" clientidmode="Static" type="button" value="Search" onclick="btnSearch_click()" /></td></tr>
        <tr><td></td><td><input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="btnPrint_click()" /></td></tr>
        <tr><td></td><td><input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="btnDelete_click()" /></td></tr>
        <tr><td></td><td><input id="btnView" runat="server" clientidmode="Static" type="button" value="View" onclick="btnView_click()" /></td></tr>
        <tr><td></td><td><input id="btnOKInvest" runat="server" clientidmode="Static" type="button" value="Add investigation" onclick="btnOKInvest_click()" /></td></tr>
        <tr><td></td><td><input id="btnCancel" runat="server" clientidmode="Static" type="button" value="Cancel" onclick="btnCancel_click()" /></td></tr>
        <tr><td></td><td><uc:OPDSearch ID="OPDSearch" runat="server" /></td></tr>
        <tr><td></td><td><input id="btnSearchOPDPOP" runat="server" clientidmode="Static" type="button" value="Search OPD" onclick="btnSearchOPDPOP_click()" /></td></tr>
        <tr><td></td><td><input id="btnRefreshOPDPOP" runat="server" clientidmode="Static" type="button" value="Clear list" onclick="btnRefreshOPDPOP_click()" /></td></tr>
        <tr><td>Prescriptions from</td><td><asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Prescriptions to</td><td><asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSearchPres" runat="server" clientidmode="Static" type="button" value="Search prescriptions" onclick="btnSearchPres_click()" /></td></tr>
    </table>
    <p>Prescription image: <input type="file" id="filePres" /> <input type="button" value="Upload" onclick="upload()" /></p>
    <div id="divImages"></div><datalist id="dlChief"></datalist>
    <table id="tblList" border="1"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="OPD.aspx.cs" Inherits="ObneLix.Pages.Transaction.OPD" Title="OPD" %>
<%@ Register Src="~/UC/Payment.ascx" TagPrefix="uc" TagName="Payment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function int(id) { return parseInt(el(id).value || '0', 10) || 0; }
    var pFields = { PatientName: 'txtPatientName', AgeY: 'txtYear', AgeM: 'txtMonth', AgeD: 'txtDay', DOB: 'txtDOB',
        Sex: 'ddlSex', EmailID: 'txtEmail', Mobile1: 'txtMobile1', AreaID: 'ddlArea', Address: 'txtAddress', G1Initial: 'ddlGaurdian1',
        G1Name: 'txtGaurdian1', PanelID: 'ddlPanel', FileNo: 'txtFileNo', PRN: 'txtPRN' };
    function initial(t) { var s = el('ddlInitial'); if (t == null) return s.selectedIndex > 0 ? s.options[s.selectedIndex].text : '';
        s.selectedIndex = Math.max(0, Array.prototype.map.call(s.options, function (o) { return o.text; }).indexOf(t)); }
    function loadCombos() {
        [['ddlInitial', 'InitialName', 'InitialName'], ['ddlGaurdian1', 'InitialName', 'InitialName'], ['ddlDisease', 'ID', 'Name'],
         ['ddlDoctor', 'ID', 'DoctorName'], ['ddlPro', 'EmpId', 'EmpName'], ['ddlArea', 'MasterDetailID', 'FieldValue'],
         ['ddlPanel', 'PanelId', 'PanelName'], ['ddlRefBy', 'MasterDetailID', 'FieldValue'], ['ddlPayMode', 'ComboItem', 'ComboItem']]
        .forEach(function (c) { ObneLix.call('BindComboBox', { BindFor: c[0] }, function (d) { ObneLix.fill(c[0], d, c[1], c[2]); }); });
    }
    function nextNos() {
        ObneLix.call('GetMaxOPDNo_PNo_PRN', { Date: el('txtDate').value }, function (d) {
            el('txtOPDNo').value = d[0]; el('txtPNo').value = d[1]; if (int('hdfPID') == 0) el('txtPRN').value = d[2];
        });
    }
    function doctorChanged() {
        var id = int('ddlDoctor');
        ObneLix.call('GetDoctorDetailsByID', { ID: id }, function (d) { if (d && d.length) { el('txtRoomNo').value = d[0]; el('txtDepartment').value = d[1]; } });
        feeChanged();
        ObneLix.call('GetMaxDrCounter', { ID: id, OPDDate: el('txtDate').value, SessionID: 0 }, function (d) { el('txtDrCounter').value = d; });
    }
    function feeChanged() {
        ObneLix.call('GetDoctorAmountByID_FeeType', { ID: int('ddlDoctor'), FeeType: el('ddlFeeType').value }, function (d) {
            el('txtAmount').value = d || 0; calc();
        });
    }
    function calc() { el('txtNet').value = num('txtAmount'); el('txtPaid').value = el('txtPaid').value || num('txtAmount'); el('txtBalance').value = num('txtNet') - num('txtPaid'); }
    function patientByPRN() {
        ObneLix.call('GetPatientByPRN', { PRN: el('txtPRN').value }, function (p) {
            if (!p || !p.PID) return;
            el('hdfPID').value = p.PID;
            for (var k in pFields) el(pFields[k]).value = p[k] == null ? '' : p[k];
            initial(p.PInitial);
        });
    }
    function readAll() {
        var p = { PID: int('hdfPID'), RegType: 'General', StateID: 0, CityID: 0, Mobile2: '', G2Initial: '', G2Name: '', Occupation: '', ReligionId: '', Dated: el('txtDate').value };
        for (var k in pFields) p[k] = el(pFields[k]).value;
        p.PInitial = initial();
        var paid = el('ddlPayMode').value != '0' && el('ddlPayMode').value != '--Select--';
        var o = { OPDID: int('hdfOPDID'), OPDType: el('ddlOPDType').value, OPDNo: int('txtOPDNo'), OPDDate: el('txtDate').value, PID: p.PID,
            PNo: int('txtPNo'), AgeY: int('txtYear'), AgeM: int('txtMonth'), AgeD: int('txtDay'), DiseaseID: int('ddlDisease'),
            DoctorID: int('ddlDoctor'), ProID: int('ddlPro'), RefID: int('ddlRefBy'), Weight: el('txtWeight').value, BP: el('txtBP').value,
            Temprature: el('txtTemprature').value, Pulse: el('txtPulse').value, ChiefComplaint: el('txtChiefComplaint').value,
            FeeType: el('ddlFeeType').value, Amount: num('txtAmount'), IsPaid: paid, PayMode: el('ddlPayMode').value,
            IsLock: el('chkLock').checked, ValidTill: 0, ValidDate: '', DrCounter: int('txtDrCounter') };
        var r = { ReceiptID: int('hdfReceiptID'), Payable: num('txtNet'), Paid: num('txtPaid'), Balance: num('txtBalance'), PayMode: el('ddlPayMode').value,
            RefNo: el('txtRefNo').value, RefDate: el('txtRefDate').value, RefAmount: parseFloat(el('txtRefAmount').value || '0'),
            BankId: parseInt(el('ddlBank').value || '0', 10), Branch: el('txtBranch').value };
        return { opdobj: o, pobj: p, robj: r };
    }
    function saveOPD() {
        var a = readAll();
        if (!a.pobj.PatientName) { alertify.log('Enter patient name'); return; }
        if (!a.pobj.DOB) { alertify.log('Enter date of birth'); return; }
        if (!a.opdobj.DoctorID) { alertify.log('Select doctor'); return; }
        ObneLix.call('SaveOPD', a, function (r) {
            if (r && r.MsgID > 0) {
                alertify.success(r.Msg);
                if (el('chkReceipt').checked) ObneLix.call('PrintOPDRegReceipt', { ID: r.MsgID }, ObneLix.print);
                if (el('chkPrescription').checked) ObneLix.call('PrintOPDRegPrescription', { ID: r.MsgID }, ObneLix.print);
                clearOPD(); loadOPD();
            } else alertify.error(r ? r.Msg : 'Error');
        });
    }
    function showOPD(d) {
        if (!d || !d.OPD) return;
        el('hdfOPDID').value = d.OPD.OPDID; el('hdfPID').value = d.Patient.PID; el('hdfReceiptID').value = d.Receipt ? d.Receipt.ReceiptID : 0;
        for (var k in pFields) el(pFields[k]).value = d.Patient[k] == null ? '' : d.Patient[k];
        initial(d.Patient.PInitial);
        el('ddlOPDType').value = d.OPD.OPDType; el('txtOPDNo').value = d.OPD.OPDNo; el('txtDate').value = d.OPD.OPDDate; el('txtPNo').value = d.OPD.PNo;
        el('ddlDoctor').value = d.OPD.DoctorID; el('ddlDisease').value = d.OPD.DiseaseID; el('ddlPro').value = d.OPD.ProID; el('ddlRefBy').value = d.OPD.RefID;
        el('ddlFeeType').value = d.OPD.FeeType; el('txtAmount').value = d.OPD.Amount; el('txtDrCounter').value = d.OPD.DrCounter;
        el('txtWeight').value = d.OPD.Weight; el('txtBP').value = d.OPD.BP; el('txtTemprature').value = d.OPD.Temprature; el('txtPulse').value = d.OPD.Pulse;
        el('txtChiefComplaint').value = d.OPD.ChiefComplaint; el('ddlPayMode').value = d.OPD.PayMode || '--Select--'; el('chkLock').checked = d.OPD.IsLock;
        el('txtNet').value = d.OPD.Amount; el('txtPaid').value = d.Receipt ? d.Receipt.Paid : 0; el('txtBalance').value = d.Receipt ? d.Receipt.Balance : 0;
    }
    function clearOPD() { el('hdfOPDID').value = 0; el('hdfPID').value = 0; el('hdfReceiptID').value = 0; el('txtPatientName').value = ''; el('txtPaid').value = ''; nextNos(); }
    function listRows(id, d) {
        ObneLix.table(id, d, ['OPDNo', 'PNo', 'OPDType', 'OPDDate', 'PRN', 'Patient', 'MobileNo', 'DoctorName', 'Amount'], function (item, tr) {
            tr.style.cursor = 'pointer';
            tr.onclick = function () { ObneLix.call('GetOPDById', { ID: item.OPDID }, showOPD); };
        });
    }
    function loadOPD() { ObneLix.call('GetOPDListByDate', { FDate: el('txtFDate').value, TDate: el('txtTDate').value }, function (d) { listRows('tblOPD', d); }); }
    function loadPNo() { ObneLix.call('GetPNoListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) { listRows('tblPNo', d); }); }
    function loadMobile() { ObneLix.call('GetMobileList', { Mobile: el('txtMobile1').value }, function (d) { listRows('tblPNo', d); }); }
    function loadUHID() {
        ObneLix.call('GetUHIDListByDate', { FDate: el('txtUFDate').value, TDate: el('txtUTDate').value }, function (d) {
            ObneLix.table('tblUHID', d, ['PRN', 'Patient', 'MobileNo', 'OPDDate'], function (item, tr) { tr.onclick = function () { el('txtPRN').value = item.PRN; patientByPRN(); }; });
        });
    }
    function cancelOPD() {
        var id = int('hdfOPDID');
        if (id > 0) ObneLix.call('CancelOPD', { OPDID: id, Remark: el('txtCancelRemark').value }, function (r) { alertify.log(r); clearOPD(); loadOPD(); });
    }
    function printOPD() { ObneLix.call('PrintOPDRegReceipt', { ID: int('hdfOPDID') }, function (r) { if (r != 'Error') ObneLix.print(r); }); }
    window.addEventListener('load', function () {
        ['txtFDate', 'txtTDate', 'txtPFDate', 'txtPTDate', 'txtUFDate', 'txtUTDate'].forEach(function (id) { el(id).value = el('txtDate').value; });
        loadOPD();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfOPDID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfReceiptID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" onchange="nextNos()" />
            Type <asp:DropDownList ID="ddlOPDType" runat="server" ClientIDMode="Static"><asp:ListItem>New</asp:ListItem><asp:ListItem>Old</asp:ListItem></asp:DropDownList>
            OPD No <asp:TextBox ID="txtOPDNo" runat="server" ClientIDMode="Static" size="5" /> P No <asp:TextBox ID="txtPNo" runat="server" ClientIDMode="Static" size="5" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtPRN" runat="server" ClientIDMode="Static" onchange="patientByPRN()" /></td></tr>
        <tr><td>Patient</td><td><asp:DropDownList ID="ddlInitial" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" />
            Sex <asp:DropDownList ID="ddlSex" runat="server" ClientIDMode="Static"><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Age (Y M D) / DOB</td><td><asp:TextBox ID="txtYear" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtMonth" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtDay" runat="server" ClientIDMode="Static" size="3" />
            (dd/MM/yyyy) <asp:TextBox ID="txtDOB" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Guardian</td><td><asp:DropDownList ID="ddlGaurdian1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGaurdian1" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Mobile / Email</td><td><asp:TextBox ID="txtMobile1" runat="server" ClientIDMode="Static" /> <input type="button" value="By mobile" onclick="loadMobile()" /> <asp:TextBox ID="txtEmail" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address / Area</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Panel / File No</td><td><asp:DropDownList ID="ddlPanel" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtFileNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor</td><td><select id="ddlDoctor" runat="server" clientidmode="Static" onchange="doctorChanged()"></select>
            Dept <asp:TextBox ID="txtDepartment" runat="server" ClientIDMode="Static" /> Room <asp:TextBox ID="txtRoomNo" runat="server" ClientIDMode="Static" size="5" />
            Counter <asp:TextBox ID="txtDrCounter" runat="server" ClientIDMode="Static" size="4" /></td></tr>
        <tr><td>PRO / Ref. by / Disease</td><td><asp:DropDownList ID="ddlPro" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlRefBy" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlDisease" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Weight / BP / Temp. / Pulse</td><td><asp:TextBox ID="txtWeight" runat="server" ClientIDMode="Static" size="5" /> <asp:TextBox ID="txtBP" runat="server" ClientIDMode="Static" size="5" /> <asp:TextBox ID="txtTemprature" runat="server" ClientIDMode="Static" size="5" /> <asp:TextBox ID="txtPulse" runat="server" ClientIDMode="Static" size="5" /></td></tr>
        <tr><td>Chief complaint</td><td><asp:TextBox ID="txtChiefComplaint" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Fee</td><td><asp:DropDownList ID="ddlFeeType" runat="server" ClientIDMode="Static" onchange="feeChanged()"><asp:ListItem>Normal</asp:ListItem><asp:ListItem>Emergency</asp:ListItem><asp:ListItem>Night</asp:ListItem></asp:DropDownList>
            Amount <asp:TextBox ID="txtAmount" runat="server" ClientIDMode="Static" onchange="calc()" size="7" /> Net <asp:TextBox ID="txtNet" runat="server" ClientIDMode="Static" size="7" /></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static" /> Paid <asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" onchange="calc()" size="7" />
            Balance <asp:TextBox ID="txtBalance" runat="server" ClientIDMode="Static" size="7" /></td></tr>
        <tr><td></td><td><uc:Payment ID="paymentuc1" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkReceipt" runat="server" ClientIDMode="Static" Text="Print receipt" /> <asp:CheckBox ID="chkPrescription" runat="server" ClientIDMode="Static" Text="Print prescription" />
            <asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
        <tr><td></td><td><input id="btnOK" runat="server" clientidmode="Static" type="button" value="Save" onclick="saveOPD()" />
            <input id="btnOKExt" runat="server" clientidmode="Static" type="button" value="New" onclick="clearOPD()" />
            <input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="printOPD()" /></td></tr>
        <tr><td>Cancel remark</td><td><asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" /> <input id="btnCancelOPD" runat="server" clientidmode="Static" type="button" value="Cancel OPD" onclick="cancelOPD()" /></td></tr>
    </table>
    <p>OPD from <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /> to <asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" /> <input type="button" value="Show" onclick="loadOPD()" /></p>
    <table id="tblOPD" border="1"></table>
    <p>P No from <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> to <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" /> <input type="button" value="Show" onclick="loadPNo()" /></p>
    <table id="tblPNo" border="1"></table>
    <p>UHID from <asp:TextBox ID="txtUFDate" runat="server" ClientIDMode="Static" /> to <asp:TextBox ID="txtUTDate" runat="server" ClientIDMode="Static" /> <input type="button" value="Show" onclick="loadUHID()" /></p>
    <table id="tblUHID" border="1"></table>
</asp:Content>

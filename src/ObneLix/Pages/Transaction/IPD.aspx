<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="IPD.aspx.cs" Inherits="ObneLix.Pages.Transaction.IPD" Title="IPD" %>
<%@ Register Src="~/UC/Payment.ascx" TagPrefix="uc" TagName="Payment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function int(id) { return parseInt(el(id).value || '0', 10) || 0; }
    function selText(id) { var s = el(id); return s.selectedIndex >= 0 ? s.options[s.selectedIndex].text : ''; }
    function setSel(id, v) { el(id).value = v == null ? '0' : v; }
    function setText(id, t) { var s = el(id); for (var k = 0; k < s.options.length; k++) if (s.options[k].text == t) s.selectedIndex = k; }
    function nextNos() {
        ObneLix.call('GetMaxIPDNo_PRN', { Date: el('txtDate').value }, function (d) {
            if (!d) return; el('txtIPDNo').value = d[0]; if (int('hdfPID') == 0) el('txtPRN').value = d[1];
        });
    }
    function roomChanged() {
        var parts = selText('ddlAdmitRoom').split(' | ');
        el('txtCurrentRoom').value = parts.length > 2 ? parts[1] : '';
        el('hdfRate').value = parts.length > 2 ? parts[2] : 0;
    }
    function loadRooms(keep) {
        ObneLix.call('BindComboBox', { BindFor: 'ddlAdmitRoom' }, function (d) { ObneLix.fill('ddlAdmitRoom', d, 'RoomId', 'Room_Ward_Rate'); if (keep) setSel('ddlAdmitRoom', keep); });
    }
    function dob() {
        if (el('txtDOB').value) return el('txtDOB').value;
        var p = el('txtDate').value.split('/');
        return p.length == 3 ? p[0] + '/' + p[1] + '/' + (parseInt(p[2], 10) - int('txtYear')) : '';
    }
    function readAll() {
        var roomNo = el('txtCurrentRoom').value, paid = num('txtAdvancePaid');
        var i = { IPDID: int('hdfIPDID'), IPDNo: el('txtIPDNo').value, IPDDate: el('txtDate').value, IPDTime: el('txtTime').value,
            AgeY: int('txtYear'), AgeM: int('txtMonth'), AgeD: int('txtDay'), DoctorID: int('ddlDoctor'), ProID: int('ddlPro'),
            AdmitRoomID: int('ddlAdmitRoom'), AdmitRoomNo: roomNo, RoomID: int('ddlAdmitRoom'), Room: roomNo, Rate: num('hdfRate'),
            CaseType: int('ddlCaseType'), RefByID: int('ddlRefBy'), PanelID: int('ddlPanel'), Panel: int('ddlPanel') ? selText('ddlPanel') : '',
            CareName: el('txtCareOf').value, CareContact: el('txtCareMobile').value, CareAddress: el('txtCareAddress').value,
            CareRelation: int('ddlRelation'), PatientType: el('ddlPType').value, FileNumber: el('txtTPANo').value,
            PatientBillType: el('ddlBillType').value, MLCType: el('ddlMLC').value, MLCNo: el('txtMLCNo').value,
            AccidentPalace: el('txtAccPlace').value, PoliceStation: int('ddlPoliceStation'), Identification: el('txtIdentificationMark').value,
            RegCharges: int('txtFileCharges'), InsuranceCompany: el('ddlInsuranceComp').value, PolicyNo: el('txtPolicyNo').value,
            CardNo: el('txtCardNo').value, ValidUpto: el('txtValidUpto').value, CCNANo: el('txtCCNANo').value, IsPaid: paid > 0 };
        var p = { PID: int('hdfPID'), Dated: el('txtDate').value, PRN: el('txtPRN').value, PInitial: selText('ddlInitial'),
            PatientName: el('txtPatientName').value, Sex: el('ddlSex').value, RegType: 'IPD', AgeY: '' + int('txtYear'), AgeM: '' + int('txtMonth'),
            AgeD: '' + int('txtDay'), DOB: dob(), Mobile1: el('txtMobile1').value, Mobile2: el('txtMobile2').value, Address: el('txtAddress').value,
            StateID: int('ddlState'), CityID: int('ddlCity'), AreaID: el('ddlArea').value, EmailID: el('txtEmail').value, PanelID: el('ddlPanel').value,
            FileNo: el('txtTPANo').value, G1Initial: el('ddlGaurdian1').value, G1Name: el('txtGaurdian').value, G2Initial: '', G2Name: '',
            Occupation: el('ddlOccupation').value, ReligionId: '', IsLock: false };
        var r = { ReceiptID: int('hdfReceiptID'), Payable: paid, Paid: paid, Balance: 0, PayMode: el('ddlPayMode').value,
            RefNo: el('txtRefNo').value, RefDate: el('txtRefDate').value, RefAmount: parseFloat(el('txtRefAmount').value || '0') || 0,
            BankId: parseInt(el('ddlBank').value || '0', 10) || 0, Branch: el('txtBranch').value };
        return { Ipdobj: i, pobj: p, robj: r };
    }
    function saveIPD() {
        var a = readAll();
        if (!a.pobj.PatientName) { alertify.log('Enter patient name'); return; }
        if (!a.Ipdobj.IPDID && !a.Ipdobj.RoomID) { alertify.log('Select the room'); return; }
        ObneLix.call('SaveIPD', a, function (r) {
            if (r && r.MsgID > 0) {
                alertify.success(r.Msg);
                if (el('ChkGatePass').checked) ObneLix.call('PrintGatePass', { ID: r.MsgID }, ObneLix.print);
                if (el('chkIPDSlip').checked) ObneLix.call('PrintIPDSlip', { ID: r.MsgID }, ObneLix.print);
                clearIPD(); loadIPD();
            } else alertify.error(r ? r.Msg : 'Error');
        });
    }
    function showPatient(p) {
        if (!p) return;
        el('hdfPID').value = p.PID; el('txtPRN').value = p.PRN; setText('ddlInitial', p.Initial); el('txtPatientName').value = p.Patient; el('txtMobile1').value = p.Mobile1;
        el('txtMobile2').value = p.Mobile2; setSel('ddlArea', p.AreaID); setSel('ddlState', p.StateID); setSel('ddlCity', p.CityID);
        setSel('ddlOccupation', p.Occupation); el('txtGaurdian').value = p.Guardian; el('txtYear').value = p.AgeY; el('txtMonth').value = p.AgeM;
        el('txtDay').value = p.AgeD; el('txtDOB').value = p.DOB; el('ddlSex').value = p.Sex;
    }
    function showIPD(d) {
        if (!d || !d.IPD) return;
        var i = d.IPD, p = d.Patient;
        el('hdfIPDID').value = i.IPDID; el('hdfPID').value = p.PID; el('hdfReceiptID').value = d.Receipt ? d.Receipt.ReceiptID : 0;
        el('txtIPDNo').value = i.IPDNo; el('txtDate').value = i.IPDDate; el('txtTime').value = i.IPDTime; el('txtPRN').value = p.PRN;
        setText('ddlInitial', p.PInitial); el('txtPatientName').value = p.PatientName; el('ddlSex').value = p.Sex; el('txtYear').value = i.AgeY; el('txtMonth').value = i.AgeM;
        el('txtDay').value = i.AgeD; el('txtDOB').value = p.DOB; el('txtMobile1').value = p.Mobile1; el('txtMobile2').value = p.Mobile2;
        el('txtEmail').value = p.EmailID; el('txtAddress').value = p.Address; setSel('ddlArea', p.AreaID); setSel('ddlState', p.StateID);
        setSel('ddlCity', p.CityID); setSel('ddlOccupation', p.Occupation); el('ddlGaurdian1').value = p.G1Initial; el('txtGaurdian').value = p.G1Name;
        setSel('ddlDoctor', i.DoctorID); setSel('ddlPro', i.ProID); setSel('ddlRefBy', i.RefByID); setSel('ddlCaseType', i.CaseType);
        setSel('ddlPanel', i.PanelID); setSel('ddlRelation', i.CareRelation); setSel('ddlPoliceStation', i.PoliceStation);
        el('ddlPType').value = i.PatientType; el('txtCurrentRoom').value = i.Room; el('txtCareOf').value = i.CareName;
        el('txtCareMobile').value = i.CareContact; el('txtCareAddress').value = i.CareAddress; el('ddlMLC').value = i.MLCType || 'No';
        el('txtMLCNo').value = i.MLCNo; el('txtAccPlace').value = i.AccidentPalace; el('txtIdentificationMark').value = i.Identification;
        el('txtTPANo').value = i.FileNumber; el('ddlBillType').value = i.PatientBillType || 'Cash'; setSel('ddlInsuranceComp', i.InsuranceCompany);
        el('txtPolicyNo').value = i.PolicyNo; el('txtCardNo').value = i.CardNo; el('txtValidUpto').value = i.ValidUpto; el('txtCCNANo').value = i.CCNANo;
        el('txtFileCharges').value = i.RegCharges; el('txtAdvancePaid').value = d.Receipt ? d.Receipt.Paid : 0;
    }
    function clearIPD() {
        ['hdfIPDID', 'hdfPID', 'hdfReceiptID'].forEach(function (id) { el(id).value = 0; });
        ['txtPatientName', 'txtYear', 'txtMonth', 'txtDay', 'txtDOB', 'txtMobile1', 'txtAdvancePaid', 'txtCurrentRoom'].forEach(function (id) { el(id).value = ''; });
        nextNos(); loadRooms();
    }
    function loadIPD() {
        ObneLix.call('GetIPDListByDate', { FDate: el('txtFDate').value, TDate: el('txtTDate').value }, function (d) {
            ObneLix.table('tblIPD', d, ['IPDNo', 'IPDDate', 'PRN', 'Patient', 'Mobile1'], function (item, tr) {
                tr.style.cursor = 'pointer'; tr.onclick = function () { ObneLix.call('GetIPDById', { ID: item.IPDID }, showIPD); };
            });
        });
    }
    function loadPatients() {
        ObneLix.call('GetPListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblPatients', d, ['PRN', 'Patient', 'AgeSex', 'Mobile1'], function (item, tr) {
                tr.style.cursor = 'pointer'; tr.onclick = function () { ObneLix.call('GetPDetailByPID', { PID: item.PID }, showPatient); };
            });
        });
    }
    function cancelIPD() {
        var id = int('hdfIPDID');
        if (id > 0) ObneLix.call('CancelIPD', { IPDID: id, Remark: el('txtCancelRemark').value }, function (r) { alertify.log(r); clearIPD(); loadIPD(); });
    }
    function updateTPA() {
        var a = readAll();
        if (a.Ipdobj.IPDID > 0) ObneLix.call('UpdateTPA', { Ipdobj: a.Ipdobj }, function (r) { alertify.log(r); });
    }
    function printIPD() {
        var id = int('hdfIPDID');
        if (!id) return;
        ObneLix.call('PrintIPDReg', { ID: id }, ObneLix.print);
        ObneLix.call('GetIPDReceiptID', { ID: id }, function (rid) {
            if (parseInt(rid, 10) > 0) ObneLix.call('PrintIPDReceipt', { ID: parseInt(rid, 10), Entrymode: 1 }, ObneLix.print);
        });
    }
    window.addEventListener('load', function () {
        ['txtFDate', 'txtTDate', 'txtPFDate', 'txtPTDate'].forEach(function (id) { el(id).value = el('txtDate').value; });
        ObneLix.call('SetState', {}, function (o) { if (o && o.State && int('ddlState') == 0) setSel('ddlState', o.State); });
        roomChanged(); loadIPD();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfIPDID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfReceiptID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfRate" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Date / time</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" onchange="nextNos()" /> <asp:TextBox ID="txtTime" runat="server" ClientIDMode="Static" size="6" />
            IPD No <asp:TextBox ID="txtIPDNo" runat="server" ClientIDMode="Static" size="6" /> UHID <asp:TextBox ID="txtPRN" runat="server" ClientIDMode="Static" size="8" /></td></tr>
        <tr><td>Patient</td><td><asp:DropDownList ID="ddlInitial" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" />
            Sex <asp:DropDownList ID="ddlSex" runat="server" ClientIDMode="Static"><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList>
            Type <asp:DropDownList ID="ddlPType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age (Y M D) / DOB</td><td><asp:TextBox ID="txtYear" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtMonth" runat="server" ClientIDMode="Static" size="3" />
            <asp:TextBox ID="txtDay" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtDOB" runat="server" ClientIDMode="Static" placeholder="dd/MM/yyyy" /></td></tr>
        <tr><td>Doctor / PRO</td><td><asp:DropDownList ID="ddlDoctor" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlPro" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Room</td><td><asp:DropDownList ID="ddlAdmitRoom" runat="server" ClientIDMode="Static" onchange="roomChanged()" /> Current <asp:TextBox ID="txtCurrentRoom" runat="server" ClientIDMode="Static" size="8" /></td></tr>
        <tr><td>Mobile / Email</td><td><asp:TextBox ID="txtMobile1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtMobile2" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtEmail" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /> Occupation <asp:DropDownList ID="ddlOccupation" runat="server" ClientIDMode="Static" />
            Area <asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlState" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlCity" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Guardian</td><td><asp:DropDownList ID="ddlGaurdian1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGaurdian" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Case type / Ref. by</td><td><asp:DropDownList ID="ddlCaseType" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlRefBy" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Attendant</td><td><asp:DropDownList ID="ddlRelation" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtCareOf" runat="server" ClientIDMode="Static" />
            <asp:TextBox ID="txtCareMobile" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtCareAddress" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>MLC</td><td><asp:DropDownList ID="ddlMLC" runat="server" ClientIDMode="Static"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList>
            No <asp:TextBox ID="txtMLCNo" runat="server" ClientIDMode="Static" /> Police station <asp:DropDownList ID="ddlPoliceStation" runat="server" ClientIDMode="Static" />
            Place <asp:TextBox ID="txtAccPlace" runat="server" ClientIDMode="Static" /> Identification <asp:TextBox ID="txtIdentificationMark" runat="server" ClientIDMode="Static" />
            <input id="btnMLCOK" runat="server" clientidmode="Static" type="button" value="OK" /></td></tr>
        <tr><td>Panel / TPA</td><td><asp:DropDownList ID="ddlPanel" runat="server" ClientIDMode="Static" /> TPA/File No <asp:TextBox ID="txtTPANo" runat="server" ClientIDMode="Static" />
            Insurance <asp:DropDownList ID="ddlInsuranceComp" runat="server" ClientIDMode="Static" /> Policy <asp:TextBox ID="txtPolicyNo" runat="server" ClientIDMode="Static" />
            Card <asp:TextBox ID="txtCardNo" runat="server" ClientIDMode="Static" /> Valid upto <asp:TextBox ID="txtValidUpto" runat="server" ClientIDMode="Static" />
            CCN <asp:TextBox ID="txtCCNANo" runat="server" ClientIDMode="Static" />
            Bill type <asp:DropDownList ID="ddlBillType" runat="server" ClientIDMode="Static"><asp:ListItem>Cash</asp:ListItem><asp:ListItem>Credit</asp:ListItem></asp:DropDownList>
            <asp:CheckBox ID="chkAddVoucher" runat="server" ClientIDMode="Static" Text="Add voucher" />
            <input id="btnUpdateTPA" runat="server" clientidmode="Static" type="button" value="Update TPA" onclick="updateTPA()" /></td></tr>
        <tr><td>File charges / advance</td><td><asp:TextBox ID="txtFileCharges" runat="server" ClientIDMode="Static" size="7" /> <asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static" />
            Advance <asp:TextBox ID="txtAdvancePaid" runat="server" ClientIDMode="Static" size="7" /></td></tr>
        <tr><td></td><td><uc:Payment ID="paymentuc1" runat="server" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="ChkGatePass" runat="server" ClientIDMode="Static" Text="Print entry" /> <asp:CheckBox ID="chkIPDSlip" runat="server" ClientIDMode="Static" Text="Print IPD slip" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="saveIPD()" />
            <input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="printIPD()" />
            <input id="btnDelete" runat="server" clientidmode="Static" type="button" value="New" onclick="clearIPD()" /></td></tr>
        <tr><td>Cancel remark</td><td><asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" /> <input id="btnCancelIPD" runat="server" clientidmode="Static" type="button" value="Cancel IPD" onclick="cancelIPD()" /></td></tr>
    </table>
    <p>IPD from <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /> to <asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" /> <input type="button" value="Show" onclick="loadIPD()" /></p>
    <table id="tblIPD" border="1"></table>
    <p>Patients from <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> to <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" /> <input id="Button1" runat="server" clientidmode="Static" type="button" value="Show" onclick="loadPatients()" /></p>
    <table id="tblPatients" border="1"></table>
</asp:Content>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReportEntry.aspx.cs" Inherits="ObneLix.Pages.Transaction.ReportEntry" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Report Entry</title>
    <link id="Link1" runat="server" rel="stylesheet" href="~/Scripts/lib/alertify.css" />
    <script src="<%= ResolveUrl("~/Scripts/lib/alertify.js") %>"></script>
    <script src="<%= ResolveUrl("~/Scripts/obnelix.js") %>"></script>
<script>
    function el(id) { return document.getElementById(id); }
    var items = [];
    function show(d) {
        items = d || [];
        ObneLix.table('tblResult', items, ['ItemName', 'DefaultResult'], function (item, tr) {
            tr.onclick = function () {
                el('hdfTestID').value = item.TestID; el('hdfItemID').value = item.ItemID; el('hdfIsHelp').value = item.IsHelp;
                el('hdfisdescriptive').value = item.IsDescriptive; el('hdffulllength').value = item.IsFullLength; el('txtReport').value = item.DefaultResultRtf || '';
                ObneLix.call('GetHelpList', { TestID: item.TestID, ItemID: item.ItemID }, function (h) {
                    ObneLix.table('tblHelp', h, ['HelpText'], function (x, r) { r.onclick = function () { el('txtReport').value = x.HelpDetail; }; });
                });
            };
        });
    }
    function insertReport() {
        ObneLix.call('SetInsertHelp', { testid: +el('hdfTestID').value, itemid: +el('hdfItemID').value, isfulllength: el('hdffulllength').value == '1' ? '1' : '0',
            typee: 'Insert', helptext: '', helprtf: el('txtReport').value }, show);
    }
    function load(id) {
        ObneLix.call('GetPatientDetail', { ID: id }, function (b) {
            if (!b) return;
            el('txtBookingDate').value = b.BookingDate; el('txtBookingTime').value = b.BookingType; el('txtRegNo').value = b.RegNo;
            el('txtInfID').value = b.InfID; el('txtRecordNo').value = b.RecordNo; el('txtPatientName').value = b.Patient; el('txtDoctor').value = b.Doctor;
            el('hdfValidateById').value = b.ValidateByID;
        });
        ObneLix.call('GetStructure', { ID: id, GroupID: +el('hdfTestGroupID').value }, show);
        ObneLix.call('GetHelpTest', {}, function (d) { el('lstComplaint').innerHTML = (d || []).map(function (x) { return '<option value="' + x.FieldValue + '">'; }).join(''); });
    }
    function btnSave_click() {
        ObneLix.call('Save', { infID: el('txtInfID').value, sDate: el('txtSampleDate').value, rDocID: '0', rDate: el('txtResultDate').value, rTime: el('txtTime').value,
            IsValid: el('chkValidate') && el('chkValidate').checked ? '1' : '0' }, function (m) {
            if (m.Msg && isNaN(+m.Msg)) alertify.error(m.Msg); else { alertify.success('Saved'); el('hdfValidateById').value = m.Msg; }
        });
    }
    function btnPrint_click() {
        ObneLix.call('PrintReport', { ID: +el('hdfBookingID').value, vID: +el('hdfValidateById').value, formID: el('hdfFormID').value, TestGroupID: el('hdfTestGroupID').value },
            function (m) { if (m && m.MsgID > 0) ObneLix.print(m.Msg); else alertify.error(m ? m.Msg : 'Error'); });
    }
    function btnDelete_click() {
        ObneLix.call('DeleteDetail', { ID: el('hdfBookingID').value, TestGroupID: el('hdfTestGroupID').value, LoginID: el('hdfLoginID').value },
            function (m) { if (m) { alertify.success(m.Msg); load(+el('hdfBookingID').value); } });
    }
    function btnExit_click() { window.close(); }
    function btnGetCellData_click() { alertify.log('No cell counter here'); }
    function btnGetBioData_click() { alertify.log('No analyser here'); }
    window.addEventListener('load', function () { if (+el('hdfBookingID').value > 0) load(+el('hdfBookingID').value); });
</script>
</head>
<body>
<div id="Div1" runat="server">
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:HiddenField ID="hdfCentreID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfBookingID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfLoginID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfFormID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfValidateById" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfTestGroupID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfTestID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfItemID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfIsHelp" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdffulllength" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfisdescriptive" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Result date</td><td><asp:TextBox ID="txtResultDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Time</td><td><asp:TextBox ID="txtTime" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Booking date</td><td><asp:TextBox ID="txtBookingDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Booking time</td><td><asp:TextBox ID="txtBookingTime" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reg. no</td><td><asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Centre no</td><td><asp:TextBox ID="txtCentreNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Record no</td><td><asp:TextBox ID="txtRecordNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor</td><td><asp:TextBox ID="txtDoctor" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Cell type</td><td><asp:DropDownList ID="ddlCellType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Interface ID</td><td><asp:TextBox ID="txtInfID" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Sample date</td><td><asp:TextBox ID="txtSampleDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkCaptured" runat="server" ClientIDMode="Static" Text="Captured" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkPOPUP" runat="server" ClientIDMode="Static" Text="Popup" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnGetCellData" runat="server" ClientIDMode="Static" Text="Get cell data" OnClientClick="btnGetCellData_click(); return false;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnGetBioData" runat="server" ClientIDMode="Static" Text="Get bio data" OnClientClick="btnGetBioData_click(); return false;" /></td></tr>
        <tr><td>Chief complaint</td><td><asp:TextBox ID="txtChiefComplaint" runat="server" ClientIDMode="Static" list="lstComplaint" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkValidate" runat="server" ClientIDMode="Static" Text="Validate" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chksms" runat="server" ClientIDMode="Static" Text="SMS" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" ClientIDMode="Static" Text="Save" OnClientClick="btnSave_click(); return false;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnPrint" runat="server" ClientIDMode="Static" Text="Print" OnClientClick="btnPrint_click(); return false;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnDelete" runat="server" ClientIDMode="Static" Text="Delete" OnClientClick="btnDelete_click(); return false;" /></td></tr>
        <tr><td></td><td><input id="btnExit" runat="server" clientidmode="Static" type="button" value="Exit" onclick="btnExit_click()" /></td></tr>
    </table>
    <datalist id="lstComplaint"></datalist>
    <table id="tblResult" border="1"></table>
    <p>Report <textarea id="txtReport" rows="6" cols="80"></textarea> <input type="button" value="Put in report" onclick="insertReport()" /></p>
    <table id="tblHelp" border="1"></table>
</form>
</div>
</body>
</html>

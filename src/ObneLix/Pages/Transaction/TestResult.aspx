<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestResult.aspx.cs" Inherits="ObneLix.Pages.Transaction.TestResult" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Test Result</title>
    <link id="Link1" runat="server" rel="stylesheet" href="~/Scripts/lib/alertify.css" />
    <script src="<%= ResolveUrl("~/Scripts/lib/alertify.js") %>"></script>
    <script src="<%= ResolveUrl("~/Scripts/obnelix.js") %>"></script>
<script>
    function el(id) { return document.getElementById(id); }
    var items = [];
    function show(d) {
        if (typeof d === 'string') { alertify.error(d); return; }
        items = d || [];
        ObneLix.table('tblResult', items, ['ItemName', 'Unit', 'NormalRange', 'Flag'], function (item, tr) {
            var i = items.indexOf(item), td = tr.insertCell(1);
            td.innerHTML = '<input size="12" /> <input type="button" value="Help" />';
            td.firstChild.value = item.DefaultResult || '';
            td.firstChild.onchange = function () {
                ObneLix.call('FillResult', { index: i, result: td.firstChild.value, NormalRange: item.NormalRange, FormatResult: item.FormatResult, chk: '', IsRecheck: 0, Recheck: '' }, show);
            };
            td.lastChild.onclick = function () { help(item); };
        });
        el('tblResult').rows[0].insertCell(1).textContent = 'Result';
    }
    function help(item) {
        el('hdfTestIDPop').value = item.TestID; el('hdfItemIDPop').value = item.ItemID;
        ObneLix.call('GetHelpList', { TestID: item.TestID, ItemID: item.ItemID }, function (d) {
            ObneLix.table('tblHelp', d, ['HelpText'], function (h, tr) { tr.onclick = function () { el('txtTestHelp').value = h.HelpText; el('txtHelpInsert').value = h.HelpDetail; }; });
        });
    }
    function insertHelp() {
        ObneLix.call('SetInsertHelp', { testid: +el('hdfTestIDPop').value, itemid: +el('hdfItemIDPop').value, isfulllength: el('chkIsFullLength').checked ? '1' : '0',
            typee: el('hdfTypeePop').value || 'Help', helptext: el('txtTestHelp').value, helprtf: el('txtHelpInsert').value }, show);
    }
    function load(id) {
        el('hdfBookingID').value = id;
        ObneLix.call('GetPatientDetail', { ID: id }, function (b) {
            if (!b) return;
            el('txtBookingDate').value = b.BookingDate; el('txtBookingTime').value = b.BookingType; el('txtRegNo').value = b.RegNo;
            el('txtInfID').value = b.InfID; el('txtRecordNo').value = b.RecordNo; el('txtPatientName').value = b.Patient; el('txtDoctor').value = b.Doctor;
            el('hdfValidateById').value = b.ValidateByID;
        });
        ObneLix.call('GetStructure', { ID: id, GroupID: +el('hdfTestGroupID').value }, show);
    }
    function btnSave_click() {
        ObneLix.call('Save', { typee: '', cType: el('ddlCellType').value, infID: el('txtInfID').value, sDate: el('txtSampleDate').value, rDocID: '0',
            rDate: el('txtResultDate').value, rTime: el('txtTime').value, IsValid: el('chkValidate') && el('chkValidate').checked ? '1' : '0' }, function (m) {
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
    function move(op, order) {
        ObneLix.call('nextbooking', { symbolNext: op, symboltext: order, bookingid: el('hdfBookingID').value, BookingDate: el('txtBookingDate').value, CenterID: el('hdfCentreID').value },
            function (m) { if (m.MsgID > 0) load(m.MsgID); else alertify.log(m.Msg); });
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
    <asp:HiddenField ID="hdfTestIDPop" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfItemIDPop" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfTypeePop" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfTypee" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfInfIDD" runat="server" ClientIDMode="Static" Value="0" />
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
        <tr><td></td><td><asp:CheckBox ID="chkValidate" runat="server" ClientIDMode="Static" Text="Validate" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chksms" runat="server" ClientIDMode="Static" Text="SMS" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnSave" runat="server" ClientIDMode="Static" Text="Save" OnClientClick="btnSave_click(); return false;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnPrint" runat="server" ClientIDMode="Static" Text="Print" OnClientClick="btnPrint_click(); return false;" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnDelete" runat="server" ClientIDMode="Static" Text="Delete" OnClientClick="btnDelete_click(); return false;" /></td></tr>
        <tr><td></td><td><input id="btnExit" runat="server" clientidmode="Static" type="button" value="Exit" onclick="btnExit_click()" /></td></tr>
        <tr><td>Help</td><td><asp:TextBox ID="txtTestHelp" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsFullLength" runat="server" ClientIDMode="Static" Text="Full length" /></td></tr>
        <tr><td>Help detail</td><td><asp:TextBox ID="txtHelpInsert" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Interface ID</td><td><asp:TextBox ID="txtInfIDD" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <p><input type="button" value="Previous" onclick="move('<', 'DESC')" /> <input type="button" value="Next" onclick="move('>', 'ASC')" />
       <input type="button" value="Insert help" onclick="insertHelp()" /></p>
    <table id="tblResult" border="1"></table>
    <table id="tblHelp" border="1"></table>
</form>
</div>
</body>
</html>

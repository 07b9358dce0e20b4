<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Receipt.aspx.cs" Inherits="ObneLix.Pages.Transaction.Receipt" Title="Receipt" %>
<%@ Register Src="~/UC/Payment.ascx" TagPrefix="uc" TagName="Payment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function mode() { return el('ddlEntryMode').value; }
    function showPatients() {
        ObneLix.call('GetObjectList', { EntryMode: mode(), FDate: el('txtFDate').value, TDate: el('txtTDate').value, openfor: 'PatientList', DeptID: '0' }, function (d) {
            ObneLix.table('tblList', d, ['OPDNo', 'PRN', 'PatientName', 'AgeSex', 'Payable', 'Paid', 'Balance'], function (item, tr) {
                tr.onclick = function () { ObneLix.call('GetPatientById', { EntryMode: mode(), RegID: item.RegID }, showPatient); };
            });
        });
    }
    function showPatient(p) {
        if (!p) return;
        el('hdfRegID').value = p.RegID; el('txtRegNo').value = p.RegNo; el('txtPRN').value = p.PRN; el('txtPatientName').value = p.PatientName;
        el('txtPAgeSex').value = p.AgeSex; el('txtDoctor').value = p.DoctorName; el('txtDRoom').value = p.RoomNo; el('txtPayable').value = p.Balance;
    }
    function readReceipt() {
        return { ReceiptID: parseInt(el('hdfReceiptID').value || '0', 10), ReceiptDate: el('txtDate').value, EntryMode: mode(),
            DeptID: parseInt(el('ddlDept').value || '1', 10) || 1, RegID: parseInt(el('hdfRegID').value || '0', 10),
            ReceiptType: el('ddlReceiptType').options[el('ddlReceiptType').selectedIndex].text,
            Payable: parseFloat(el('txtPayable').value || '0'), Paid: parseFloat(el('txtPaid').value || '0'), Balance: parseFloat(el('txtPayable').value || '0') - parseFloat(el('txtPaid').value || '0'),
            PayMode: el('ddlPayMode').value, RefNo: el('txtRefNo').value, RefDate: el('txtRefDate').value, RefAmount: parseFloat(el('txtRefAmount').value || '0'),
            BankId: parseInt(el('ddlBank').value || '0', 10), Branch: el('txtBranch').value };
    }
    function btnSave_click() {
        var o = readReceipt();
        if (!o.RegID) { alertify.log('Select a patient'); return; }
        ObneLix.call('GetReceiptNo', { EntryMode: o.EntryMode, DeptID: o.DeptID, RDate: o.ReceiptDate }, function (n) {
            if (n) { o.ReceiptNo = n.ReceiptNo; o.ReceiptKey = n.ReceiptKey; }
            ObneLix.call('SaveDetails', { obj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); el('hdfReceiptID').value = r.MsgID; } else alertify.error(r.Msg); });
        });
    }
    function btnOK_click() {
        ObneLix.call('GetObjectList', { EntryMode: mode(), FDate: el('txtSFDate').value, TDate: el('txtSTDate').value, openfor: 'ReceiptList', DeptID: '0' }, function (d) {
            ObneLix.table('tblList', d, ['ReceiptNo', 'ReceiptDate', 'PatientName', 'DoctorName', 'Paid'], function (item, tr) {
                tr.onclick = function () { ObneLix.call('GetReceiptById', { EntryMode: mode(), ReceiptID: item.ReceiptID }, function (r) {
                    el('hdfReceiptID').value = r.ReceiptID; el('txtReceiptNo').value = r.ReceiptNo; showPatient(r); el('txtPaid').value = r.Paid; }); };
            });
        });
    }
    function btnCancelReceipt_click() {
        ObneLix.call('CancelReceipt', { ReceiptID: parseInt(el('hdfReceiptID').value || '0', 10), RegID: parseInt(el('hdfRegID').value || '0', 10),
            Remark: el('txtCancelRemark').value, EntryMode: mode() }, alertify.log);
    }
    function btnDelete_click() { btnCancelReceipt_click(); }
    function btnPrint_click() { ObneLix.call('Print', { ID: parseInt(el('hdfReceiptID').value || '0', 10), EntryMode: parseInt(mode(), 10) }, ObneLix.print); }
    // the departments of the entry mode (OPD for visits, IPD for admissions)
    function depts() { ObneLix.call('GetDepartmentList', { EntryMode: mode() }, function (d) { ObneLix.fill('ddlDept', d, 'DeptID', 'Dept'); }); }
    window.addEventListener('load', function () { ['txtFDate', 'txtTDate', 'txtSFDate', 'txtSTDate'].forEach(function (id) { el(id).value = el('txtDate').value; }); el('ddlEntryMode').onchange = depts; });

</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfRegID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfReceiptID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfReceiptKey" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfModal" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfSearch" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfSearchR" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfSearchRID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Receipt no</td><td><asp:TextBox ID="txtReceiptNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Entry mode</td><td><asp:DropDownList ID="ddlEntryMode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDept" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reg. no</td><td><asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reg. date</td><td><asp:TextBox ID="txtRegDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Receipt type</td><td><asp:DropDownList ID="ddlReceiptType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtPRN" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age / sex</td><td><asp:TextBox ID="txtPAgeSex" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor</td><td><asp:TextBox ID="txtDoctor" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Room</td><td><asp:TextBox ID="txtDRoom" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Payable</td><td><asp:TextBox ID="txtPayable" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Paid</td><td><asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" onchange="el('txtBalance').textContent = readReceipt().Balance" /></td></tr>
        <tr><td>Balance</td><td><asp:Label ID="txtBalance" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="btnSave_click()" /></td></tr>
        <tr><td></td><td><input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="btnPrint_click()" /></td></tr>
        <tr><td></td><td><input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="btnDelete_click()" /></td></tr>
        <tr><td>Patients from/to</td><td><input type="button" value="Patients" onclick="showPatients()" /> <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patients to</td><td><asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Receipts from</td><td><asp:TextBox ID="txtSFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Receipts to</td><td><asp:TextBox ID="txtSTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><uc:Payment ID="paymentuc1" runat="server" /></td></tr>
        <tr><td></td><td><input id="btnOK" runat="server" clientidmode="Static" type="button" value="OK" onclick="btnOK_click()" /></td></tr>
        <tr><td>Cancel remark</td><td><asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnCancelReceipt" runat="server" clientidmode="Static" type="button" value="Cancel receipt" onclick="btnCancelReceipt_click()" /></td></tr>
    </table>
    <table id="tblList" border="1"></table>
</asp:Content>

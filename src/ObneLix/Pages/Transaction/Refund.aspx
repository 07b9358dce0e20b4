<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Refund.aspx.cs" Inherits="ObneLix.Pages.Transaction.Refund" Title="Refund" %>
<%@ Register Src="~/UC/Payment.ascx" TagPrefix="uc" TagName="Payment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function mode() { return el('ddlEntryMode').value; }
    function showPatients() {
        ObneLix.call('GetPatientList', { EntryMode: mode(), FDate: el('txtFDate').value, TDate: el('txtTDate').value }, function (d) {
            ObneLix.table('tblList', d, ['RegNo', 'PRN', 'PatientName', 'AgeSex', 'NetRefundableAmt'], function (item, tr) {
                tr.onclick = function () { el('hdfRefundID').value = 0; ObneLix.call('GetPatientById', { EntryMode: mode(), RegID: item.RegID }, showPatient); };
            });
        });
    }
    function showPatient(p) {
        if (!p) return;
        el('hdfRegID').value = p.RegID; el('txtRegNo').value = p.RegNo; el('txtPRN').value = p.PRN; el('txtPatientName').value = p.PatientName;
        el('txtPAgeSex').value = p.AgeSex; el('txtDoctor').value = p.DoctorName; el('txtDRoom').value = p.RoomNo; el('txtNet').value = p.NetRefundableAmt;
        el('txtRegDate').value = p.RegDate;
    }
    function btnSave_click() {
        var o = { RefundID: 0, RefundDate: el('txtDate').value, EntryMode: mode(), RegNo: el('txtRegNo').value, DeptID: parseInt(el('ddlDept').value || '1', 10) || 1,
            RegID: parseInt(el('hdfRegID').value || '0', 10), RefundAmt: parseFloat(el('txtRefundAmount').value || '0'), NetRefundableAmt: parseFloat(el('txtNet').value || '0'),
            Paymode: el('ddlPayMode').value, Reason: el('ddlReason').value, Detail: el('txtDetail').value, Remark: el('txtRemark').value,
            ApprovedBy: el('ddlAuthority').value, RefundBy: el('ddlRefundBy').value, RefNo: el('txtRefNo').value, RefDate: el('txtRefDate').value || el('txtDate').value,
            Branch: el('txtBranch').value, RefID: parseInt(el('ddlBank').value || '0', 10) };
        if (!o.RegID) { alertify.log('Select a patient'); return; }
        ObneLix.call('SaveDetails', { obj: o }, function (r) { alertify.log(r); });
    }
    function btnOK_click() {
        ObneLix.call('GetRefundList', { EntryMode: mode(), FDate: el('txtRFDate').value, TDate: el('txtRTDate').value, DeptID: 0 }, function (d) {
            ObneLix.table('tblList', d, ['RefundNo', 'RefundDate', 'PatientName', 'RefundAmt', 'Reason'], function (item, tr) {
                tr.onclick = function () { ObneLix.call('GetRefundById', { EntryMode: mode(), RefundID: item.RefundID }, function (r) {
                    el('hdfRefundID').value = r.RefundID; el('txtRefundNo').value = r.RefundNo; showPatient(r); el('txtRefundAmount').value = r.RefundAmt; }); };
            });
        });
    }
    function btnCancelRefund_click() { var id = parseInt(el('hdfRefundID').value || '0', 10); if (id > 0) ObneLix.call('CancelRefund', { RefundID: id, Remark: el('txtCancelRemark').value }, alertify.log); }
    function btnDelete_click() { btnCancelRefund_click(); }
    function btnPrint_click() { ObneLix.call('PrintRefund', { ID: parseInt(el('hdfRefundID').value || '0', 10), EntryMode: parseInt(mode(), 10) }, ObneLix.print); }
    // the departments of the entry mode (OPD for visits, IPD for admissions)
    function depts() { ObneLix.call('GetDepartmentList', { EntryMode: mode() }, function (d) { ObneLix.fill('ddlDept', d, 'DeptID', 'Dept'); }); }
    window.addEventListener('load', function () {
        ['txtFDate', 'txtTDate', 'txtRFDate', 'txtRTDate'].forEach(function (id) { el(id).value = el('txtDate').value; });
        el('ddlEntryMode').onchange = depts;
        ObneLix.call('GetMaxRefundNo', { Date: el('txtDate').value }, function (d) { el('txtRefundNo').value = d[0]; });
    });

</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfRegID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfRefundID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfRefundKey" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfModal" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfSearch" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="HiddenField1" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="HiddenField2" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Refund no</td><td><asp:TextBox ID="txtRefundNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Entry mode</td><td><asp:DropDownList ID="ddlEntryMode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDept" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reg. no</td><td><asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reg. date</td><td><asp:TextBox ID="txtRegDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtPRN" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age / sex</td><td><asp:TextBox ID="txtPAgeSex" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor</td><td><asp:TextBox ID="txtDoctor" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Room</td><td><asp:TextBox ID="txtDRoom" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Net refundable</td><td><asp:TextBox ID="txtNet" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Refund amount</td><td><asp:TextBox ID="txtRefundAmount" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Reason</td><td><asp:DropDownList ID="ddlReason" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Detail</td><td><asp:TextBox ID="txtDetail" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Remark</td><td><asp:TextBox ID="txtRemark" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Refund by</td><td><asp:DropDownList ID="ddlRefundBy" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Authority</td><td><asp:DropDownList ID="ddlAuthority" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="btnSave_click()" /></td></tr>
        <tr><td></td><td><input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="btnPrint_click()" /></td></tr>
        <tr><td></td><td><input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="btnDelete_click()" /></td></tr>
        <tr><td>Patients from/to</td><td><input type="button" value="Patients" onclick="showPatients()" /> <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patients to</td><td><asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><uc:Payment ID="paymentuc1" runat="server" /></td></tr>
        <tr><td></td><td><input id="btnOK" runat="server" clientidmode="Static" type="button" value="OK" onclick="btnOK_click()" /></td></tr>
        <tr><td>Refunds from</td><td><asp:TextBox ID="txtRFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Refunds to</td><td><asp:TextBox ID="txtRTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Cancel remark</td><td><asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnCancelRefund" runat="server" clientidmode="Static" type="button" value="Cancel refund" onclick="btnCancelRefund_click()" /></td></tr>
    </table>
    <table id="tblList" border="1"></table>
</asp:Content>

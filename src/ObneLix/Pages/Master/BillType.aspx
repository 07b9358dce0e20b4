<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="BillType.aspx.cs" Inherits="ObneLix.Pages.Master.BillType" Title="Bill Type" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function preview(prefix, counter, format) {
        return (el(format).value || 'PREFIX/COUNTER').replace('PREFIX', el(prefix).value).replace('COUNTER', el(counter).value)
            .replace('FYEAR', el('hdfFYTag').value);
    }
    function showPreview() {
        el('txtPreview').value = preview('txtPrefix', 'txtStartCounter', 'txtFormat');
        el('txtRPreview').value = preview('txtRPrefix', 'txtRStartCounter', 'txtRFormat');
    }
    function showBill(d) {
        if (!d) return;
        el('hdfId').value = d.BillTypeId || 0;
        el('txtBillName').value = d.BillName || '';
        el('txtPrefix').value = d.BPrefix || '';
        el('chkIsBSuffix').checked = !!d.IsBSuffix;
        el('txtStartCounter').value = d.BCounter || 1;
        el('txtFormat').value = d.BFormat || '';
        el('ddlCounterType').value = d.BCounterType || 'Continue';
        el('txtRPrefix').value = d.RPrefix || '';
        el('chkIsRSuffix').checked = !!d.IsRSuffix;
        el('txtRStartCounter').value = d.RCounter || 1;
        el('txtRFormat').value = d.RFormat || '';
        el('chkLock').checked = !!d.IsLock;
        showPreview();
    }
    function clearBill() { showBill({ BillTypeId: 0 }); }
    function saveBill() {
        var o = { BillTypeId: parseInt(el('hdfId').value || '0', 10), BillName: el('txtBillName').value, BPrefix: el('txtPrefix').value,
            IsBSuffix: el('chkIsBSuffix').checked, BCounter: parseInt(el('txtStartCounter').value || '1', 10), BFormat: el('txtFormat').value,
            BCounterType: el('ddlCounterType').value, RPrefix: el('txtRPrefix').value, IsRSuffix: el('chkIsRSuffix').checked,
            RCounter: parseInt(el('txtRStartCounter').value || '1', 10), RFormat: el('txtRFormat').value, IsLock: el('chkLock').checked };
        if (!o.BillName) { alertify.log('Enter bill name.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.BillTypeId, Code: o.BillName }, function (dup) {
            if (dup == '1') { alertify.log('Bill name already exist.'); return; }
            ObneLix.call('SaveBill', { obj: o }, function (r) { alertify.log(r); clearBill(); loadBills(); });
        });
    }
    function deleteBill() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { ID: id }, function (r) { alertify.log(r); clearBill(); loadBills(); });
    }
    function printBill() {
        ObneLix.call('Print', { ID: parseInt(el('hdfId').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select bill type'); });
    }
    function loadBills() {
        ObneLix.call('GetBillTypeList', {}, function (d) {
            ObneLix.table('tblBills', d, ['BillName', 'BPrefix', 'BCounter', 'RPrefix', 'RCounter'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetBillDetail', { ID: item.BillTypeId }, showBill); };
            });
        });
    }
    window.addEventListener('load', loadBills);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfFYTag" runat="server" ClientIDMode="Static" />
    <table>
        <tr><td>Bill name</td><td colspan="3"><asp:TextBox ID="txtBillName" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Counter type</td><td colspan="3"><asp:DropDownList ID="ddlCounterType" runat="server" ClientIDMode="Static"><asp:ListItem>Continue</asp:ListItem><asp:ListItem>Yearly</asp:ListItem><asp:ListItem>Daily</asp:ListItem></asp:DropDownList></td></tr>
        <tr><th></th><th>Bill</th><th>Receipt</th></tr>
        <tr><td>Prefix</td><td><asp:TextBox ID="txtPrefix" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td>
            <td><asp:TextBox ID="txtRPrefix" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td></tr>
        <tr><td>Suffix</td><td><asp:CheckBox ID="chkIsBSuffix" runat="server" ClientIDMode="Static" /></td><td><asp:CheckBox ID="chkIsRSuffix" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Start counter</td><td><asp:TextBox ID="txtStartCounter" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td>
            <td><asp:TextBox ID="txtRStartCounter" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td></tr>
        <tr><td>Format</td><td><asp:TextBox ID="txtFormat" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td>
            <td><asp:TextBox ID="txtRFormat" runat="server" ClientIDMode="Static" onchange="showPreview()"></asp:TextBox></td></tr>
        <tr><td>Preview</td><td><asp:TextBox ID="txtPreview" runat="server" ClientIDMode="Static" ReadOnly="true"></asp:TextBox></td>
            <td><asp:TextBox ID="txtRPreview" runat="server" ClientIDMode="Static" ReadOnly="true"></asp:TextBox></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input type="button" value="Save" onclick="saveBill()" />
    <input type="button" value="Delete" onclick="deleteBill()" />
    <input type="button" value="Print" onclick="printBill()" />
    <input type="button" value="Clear" onclick="clearBill()" />
    <table id="tblBills"></table>
</asp:Content>

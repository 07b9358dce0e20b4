<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="OpeningV2.aspx.cs" Inherits="ObneLix.Pages.Transaction.Opening" Title="Opening Stock" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    var rows = [];
    function showRows(list) {
        rows = list || [];
        rows.forEach(function (r) { if (r.SaltID > 0) { r.TotalQty = r.MinStock; r.MRP = r.PRate; } }); // saved rows: the reader puts net qty in MinStock, rate in PRate
        ObneLix.table('tblRows', rows, ['ApplyBatch', 'mfgDate', 'expDate', 'qty', 'Deal', 'TotalQty', 'MRP', 'TotalAmount']);
    }
    function itemChanged() {
        var id = parseInt(el('ddlItemName').value || '0', 10);
        el('hdfItemID').value = id; el('hdfOpeningID').value = 0; showRows([]);
        ObneLix.call('GetItemDetail', { ItemID: id }, function (d) {
            if (!d) return;
            if (d.OpeningID) { el('hdfOpeningID').value = d.OpeningID; el('txtdate').value = d.Dated; el('ddlCompany').value = d.CompanyID; el('txtPSize').value = d.Size || ''; showRows(d.Item); }
            else { el('txtPSize').value = d.Packing || ''; el('txtrate').value = d.MRP || 0; }
        });
    }
    function addItem() {
        var batch = el('txtbatch').value, qty = num('txtQty'), deal = num('txtdeal'), rate = num('txtrate');
        if (!batch || qty <= 0) { alertify.log('Batch and quantity are required.'); return; }
        ObneLix.call('GetBatch', { batch: batch }, function (dup) {
            if (dup == 1) { alertify.log('Batch already added.'); return; }
            ObneLix.call('GetDetail', { RowIndex: rows.length, ItemID: parseInt(el('hdfItemID').value, 10), Batch: batch, mfg: el('txtmfgdate').value,
                Exp: el('txtexpdate').value, Qty: qty, Deal: deal, Free: 0, NetQty: qty + deal, Rate: rate, Total: qty * rate }, showRows);
        });
    }
    function saveOpening() {
        var o = { OpeningID: parseInt(el('hdfOpeningID').value || '0', 10), Dated: el('txtdate').value, ItemID: parseInt(el('hdfItemID').value || '0', 10),
            CompanyID: parseInt(el('ddlCompany').value || '0', 10) };
        ObneLix.call('SaveOpening', { obj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); refresh(); loadList(); } else alertify.error(r.Msg); });
    }
    function refresh() { ObneLix.call('Refresh', {}, function () { el('hdfOpeningID').value = 0; showRows([]); }); }
    function loadList() { ObneLix.call('GetOpeningList', {}, function (d) { ObneLix.table('tblList', d, ['OpeningID', 'Dated', 'ItemName', 'Company']); }); }
    window.addEventListener('load', function () {
        var t = new Date(); el('txtdate').value = ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear();
        ObneLix.call('BindComboBox', { BindFor: 'ddlItemName' }, function (l) { ObneLix.fill('ddlItemName', l, 'ItemID', 'ItemName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlCompany' }, function (l) { ObneLix.fill('ddlCompany', l, 'CompanyID', 'CompanyType'); });
        loadList();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfItemID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfOpeningID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfbatch" runat="server" ClientIDMode="Static" />
    <table>
        <tr><td>Date</td><td><asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" /></td>
            <td>Company</td><td><select id="ddlCompany"></select></td></tr>
        <tr><td>Item</td><td><select id="ddlItemName" onchange="itemChanged()"></select></td>
            <td>Pack Size</td><td><asp:TextBox ID="txtPSize" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Batch</td><td><asp:TextBox ID="txtbatch" runat="server" ClientIDMode="Static" /></td>
            <td>Mfg / Exp (MM/yy)</td><td><asp:TextBox ID="txtmfgdate" runat="server" ClientIDMode="Static" Columns="6" /> <asp:TextBox ID="txtexpdate" runat="server" ClientIDMode="Static" Columns="6" /></td></tr>
        <tr><td>Qty / Deal</td><td><asp:TextBox ID="txtQty" runat="server" ClientIDMode="Static" Columns="6" /> <asp:TextBox ID="txtdeal" runat="server" ClientIDMode="Static" Columns="6" /></td>
            <td>Rate</td><td><asp:TextBox ID="txtrate" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnadditem" runat="server" type="button" value="Add" onclick="addItem()" />
    <table id="tblRows" border="1"></table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveOpening()" />
    <input type="button" value="Refresh" onclick="refresh()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <table id="tblList" border="1"></table>
</asp:Content>

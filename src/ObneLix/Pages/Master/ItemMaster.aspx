<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="ItemMaster.aspx.cs" Inherits="ObneLix.Pages.Master.ItemMaster" Title="Item Master" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    var itemText = { ItemCode: 'txtCode', ItemName: 'txtItemName', PrintName: 'txtPrint', Packing: 'txtPacking', Conversions: 'txtConversion',
        Unit: 'txtUnit', BoxQty: 'txtBoxQty', Tax: 'txtTax', Location: 'txtLocation' };
    var itemNum = { MRP: 'txtMRP', PRate: 'txtPRate', SRate: 'txtSRate', GST: 'txtGST', MinStock: 'txtMnStock', Deal: 'txtDeal', Free: 'txtFreeQty', MinExp: 'txtShortExp' };
    var itemSel = { IsDecimal: 'ddlDecimal', Negative: 'ddlNegative', Narcotic: 'ddlNarcotic', ScheduleH: 'ddlSchedule', ScheduleH1: 'ddlScheduleh1', ApplyBatch: 'ddlBatch' };
    var itemIds = { ItemCompanyID: 'ddlCompany', TypeID: 'ddlType', LedgerID: 'ddlSupplier', HSNID: 'ddlHSN', SaltID: 'ddlSalt' };
    function showItem(i) {
        if (!i) return;
        el('hdfItemID').value = i.ItemID || 0;
        for (var k in itemText) el(itemText[k]).value = i[k] == null ? '' : i[k];
        for (var n in itemNum) el(itemNum[n]).value = i[n] || 0;
        for (var s in itemSel) el(itemSel[s]).value = i[s] || '0';
        for (var d in itemIds) el(itemIds[d]).value = i[d] || 0;
        el('chckLock').checked = i.IsLock == 1;
    }
    function clearItem() { showItem({ ItemID: 0 }); }
    function readItem() {
        var o = { ItemID: parseInt(el('hdfItemID').value || '0', 10), IsLock: el('chckLock').checked ? 1 : 0 };
        for (var k in itemText) o[k] = el(itemText[k]).value;
        for (var n in itemNum) o[n] = num(itemNum[n]);
        for (var s in itemSel) o[s] = el(itemSel[s]).value;
        for (var d in itemIds) o[d] = parseInt(el(itemIds[d]).value || '0', 10);
        return o;
    }
    function saveItem() {
        var o = readItem();
        if (!o.ItemCode || !o.ItemName) { alertify.log('Code and name are required.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.ItemID, Code: o.ItemCode }, function (dup) {
            if (dup == 1) { alertify.log('Code already exist.'); return; }
            ObneLix.call('SaveItem', { Itemobj: o }, function (r) {
                if (r == '2') alertify.error('Some Error Occured'); else { alertify.success('Record saved'); clearItem(); loadItems(); }
            });
        });
    }
    function itemByCode() { ObneLix.call('GetItemByCode', { Code: el('txtCode').value }, function (i) { if (i && i.ItemID) showItem(i); }); }
    function deleteItem() {
        var id = parseInt(el('hdfItemID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearItem(); loadItems(); });
    }
    function printItem() { ObneLix.call('Print', { ID: parseInt(el('hdfItemID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); }); }
    function loadItems() {
        ObneLix.call('GetItemList', {}, function (d) {
            ObneLix.table('tblItems', d, ['ItemCode', 'ItemName', 'MRP', 'SRate'], function (i, tr) {
                tr.onclick = function () { ObneLix.call('GetItemById', { id: i.ItemID }, showItem); };
            });
        });
    }
    function loadCombos() {
        ObneLix.call('BindComboBox', { BindFor: 'ddlCompany' }, function (l) { ObneLix.fill('ddlCompany', l, 'ID', 'Name'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlType' }, function (l) { ObneLix.fill('ddlType', l, 'ID', 'Type'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlSupplier' }, function (l) { ObneLix.fill('ddlSupplier', l, 'VendorID', 'VendorName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlHSN' }, function (l) { ObneLix.fill('ddlHSN', l, 'HSNID', 'HSN'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlSalt' }, function (l) { ObneLix.fill('ddlSalt', l, 'SaltID', 'Salt'); });
    }
    // Companies and types: list, save (after the duplicate check), delete.
    function loadLookups() {
        ObneLix.call('GetCompanyMaster', {}, function (d) {
            ObneLix.table('tblCompany', d, ['Name'], function (c, tr) { tr.onclick = function () { el('hdfCompanyID').value = c.ID; el('txtCompanyName').value = c.Name; el('chkCompanyLock').checked = c.IsLock; }; });
        });
        ObneLix.call('GetTypeMaster', {}, function (d) {
            ObneLix.table('tblType', d, ['Type'], function (t, tr) { tr.onclick = function () { el('hdfTypeID').value = t.ID; el('txtTypeName').value = t.Type; el('chkTypeLock').checked = t.IsLock; }; });
        });
        loadCombos();
    }
    function saveCompany() {
        var o = { ID: parseInt(el('hdfCompanyID').value || '0', 10), Name: el('txtCompanyName').value, IsLock: el('chkCompanyLock').checked };
        ObneLix.call('CheckCompanyExist', { ID: o.ID, Company: o.Name }, function (dup) {
            if (dup == '1') { alertify.log('Company already exist.'); return; }
            ObneLix.call('SaveCompany', { obj: o }, function (r) { alertify.log(r.Msg); el('hdfCompanyID').value = 0; loadLookups(); });
        });
    }
    function deleteCompany() { ObneLix.call('DeleteCompany', { CompanyID: parseInt(el('hdfCompanyID').value || '0', 10) }, function (r) { alertify.log(r); el('hdfCompanyID').value = 0; loadLookups(); }); }
    function saveType() {
        var o = { ID: parseInt(el('hdfTypeID').value || '0', 10), Type: el('txtTypeName').value, IsLock: el('chkTypeLock').checked };
        ObneLix.call('CheckTypeExist', { ID: o.ID, Type: o.Type }, function (dup) {
            if (dup == '1') { alertify.log('Type already exist.'); return; }
            ObneLix.call('SaveType', { obj: o }, function (r) { alertify.log(r.Msg); el('hdfTypeID').value = 0; loadLookups(); });
        });
    }
    function deleteType() { ObneLix.call('DeleteType', { TypeID: parseInt(el('hdfTypeID').value || '0', 10) }, function (r) { alertify.log(r); el('hdfTypeID').value = 0; loadLookups(); }); }
    window.addEventListener('load', function () { loadItems(); loadLookups(); });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfItemID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" ClientIDMode="Static" onchange="itemByCode()" /></td>
            <td>Name</td><td><asp:TextBox ID="txtItemName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Print Name</td><td><asp:TextBox ID="txtPrint" runat="server" ClientIDMode="Static" /></td>
            <td>Company</td><td><select id="ddlCompany"></select></td></tr>
        <tr><td>Type</td><td><select id="ddlType"></select></td><td>Supplier</td><td><select id="ddlSupplier"></select></td></tr>
        <tr><td>HSN</td><td><select id="ddlHSN"></select></td><td>Salt</td><td><select id="ddlSalt"></select></td></tr>
        <tr><td>Packing</td><td><asp:TextBox ID="txtPacking" runat="server" ClientIDMode="Static" /></td>
            <td>Conversion</td><td><asp:TextBox ID="txtConversion" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Unit</td><td><asp:TextBox ID="txtUnit" runat="server" ClientIDMode="Static" /></td>
            <td>Box Qty</td><td><asp:TextBox ID="txtBoxQty" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Decimal</td><td><asp:DropDownList ID="ddlDecimal" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtDecimal" runat="server" ClientIDMode="Static" Columns="3" /></td>
            <td>Negative</td><td><asp:DropDownList ID="ddlNegative" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtNegative" runat="server" ClientIDMode="Static" Columns="3" /></td></tr>
        <tr><td>MRP</td><td><asp:TextBox ID="txtMRP" runat="server" ClientIDMode="Static" /></td>
            <td>P.Rate / S.Rate</td><td><asp:TextBox ID="txtPRate" runat="server" ClientIDMode="Static" Columns="6" /> <asp:TextBox ID="txtSRate" runat="server" ClientIDMode="Static" Columns="6" /></td></tr>
        <tr><td>Tax</td><td><asp:TextBox ID="txtTax" runat="server" ClientIDMode="Static" /></td>
            <td>GST %</td><td><asp:TextBox ID="txtGST" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Min Stock</td><td><asp:TextBox ID="txtMnStock" runat="server" ClientIDMode="Static" /></td>
            <td>Deal / Free</td><td><asp:TextBox ID="txtDeal" runat="server" ClientIDMode="Static" Columns="4" /> <asp:TextBox ID="txtFreeQty" runat="server" ClientIDMode="Static" Columns="4" /></td></tr>
        <tr><td>Location</td><td><asp:TextBox ID="txtLocation" runat="server" ClientIDMode="Static" /></td>
            <td>Short Expiry (months)</td><td><asp:TextBox ID="txtShortExp" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Narcotic</td><td><asp:DropDownList ID="ddlNarcotic" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:DropDownList></td>
            <td>Schedule H / H1</td><td><asp:DropDownList ID="ddlSchedule" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:DropDownList>
            <asp:DropDownList ID="ddlScheduleh1" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">No</asp:ListItem><asp:ListItem Value="1">Yes</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Batch</td><td><asp:DropDownList ID="ddlBatch" runat="server" ClientIDMode="Static"><asp:ListItem Value="1">Yes</asp:ListItem><asp:ListItem Value="0">No</asp:ListItem></asp:DropDownList></td>
            <td></td><td><asp:CheckBox ID="chckLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveItem()" />
    <input id="btnRefresh" runat="server" type="button" value="Refresh" onclick="clearItem()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printItem()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteItem()" />
    <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="location.href='../Dashboard.aspx'; return false;" />
    <table id="tblItems" border="1"></table>
    <h3>Item companies</h3>
    <asp:HiddenField ID="hdfCompanyID" runat="server" ClientIDMode="Static" Value="0" />
    <input id="txtCompanyName" type="text" /> <asp:CheckBox ID="chkCompanyLock" runat="server" ClientIDMode="Static" Text="Lock" />
    <input id="btnSaveCompany" runat="server" type="button" value="Save" onclick="saveCompany()" />
    <input id="btnDeleteCompany" runat="server" type="button" value="Delete" onclick="deleteCompany()" />
    <table id="tblCompany" border="1"></table>
    <h3>Item types</h3>
    <asp:HiddenField ID="hdfTypeID" runat="server" ClientIDMode="Static" Value="0" />
    <input id="txtTypeName" type="text" /> <asp:CheckBox ID="chkTypeLock" runat="server" ClientIDMode="Static" Text="Lock" />
    <input id="btnSaveType" runat="server" type="button" value="Save" onclick="saveType()" />
    <input id="btnRefreshType" runat="server" type="button" value="Refresh" onclick="el('hdfTypeID').value = 0; el('txtTypeName').value = '';" />
    <input id="btnDeleteType" runat="server" type="button" value="Delete" onclick="deleteType()" />
    <table id="tblType" border="1"></table>
</asp:Content>

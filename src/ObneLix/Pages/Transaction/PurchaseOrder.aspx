<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="PurchaseOrder.aspx.cs" Inherits="ObneLix.Pages.Transaction.PurchaseOrder" Title="Purchase Order" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function today() { var t = new Date(); return ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear(); }
    var rows = [];
    // The grid kept in the session: code cell looks the item up, quantity/rate/deal cells modify the row.
    function showRows(list) {
        rows = list || rows;
        var t = el('tblRows');
        t.innerHTML = '<tr><th>Code</th><th>Item</th><th>Qty</th><th>Deal</th><th>Net</th><th>Rate</th><th>Amount</th><th></th></tr>';
        rows.forEach(function (r, i) {
            var tr = t.insertRow(-1);
            tr.innerHTML = '<td><input value="' + (r.ItemCode || '') + '" onchange="lookup(' + i + ', this.value)" /></td><td>' + (r.ItemName || '') + '</td>' +
                '<td><input size="4" value="' + (r.BoxQty || 0) + '" onchange="modify(' + i + ', \'Qty\', this.value)" /></td>' +
                '<td><input size="4" value="' + (r.Deal || 0) + '" onchange="modify(' + i + ', \'Deal\', this.value)" /></td><td>' + (r.TotalQty || 0) + '</td>' +
                '<td><input size="6" value="' + (r.MRP || 0) + '" onchange="modify(' + i + ', \'MRP\', this.value)" /></td><td>' + (r.TotalAmount || 0) + '</td>' +
                '<td><a href="#" onclick="addRow(' + i + ')">+</a> <a href="#" onclick="deleteRow(' + i + ')">x</a></td>';
        });
    }
    function addRow(i) { ObneLix.call('AddRow', { RowIndex: i }, function () { rows.splice(i + 1, 0, {}); showRows(); }); }
    function deleteRow(i) { ObneLix.call('DeleteRow', { RowIndex: i }, function (r) { if (r == '1') { rows.splice(i, 1); showRows(); } }); }
    function lookup(i, code) {
        ObneLix.call('GetItemDetail', { ColName: 'ItemCode', ColValue: code, RowIndex: i }, function (r) {
            if (typeof r === 'string') alertify.log(r); else { rows[i] = r; showRows(); }
        });
    }
    function modify(i, col, v) {
        ObneLix.call('ModifyItemDetails', { ColName: col, ColValue: v, RowIndex: i }, function () {
            var r = rows[i];
            if (col == 'Qty') r.BoxQty = v; else if (col == 'Deal') r.Deal = +v; else if (col == 'MRP') r.MRP = +v;
            r.TotalQty = (+r.BoxQty || 0) + (+r.Deal || 0); r.TotalAmount = (+r.BoxQty || 0) * (+r.MRP || 0); showRows();
        });
    }
    function companyChanged() {
        el('hdfCompany').value = el('ddlCompany').value;
        ObneLix.call('GetOrderNumber', { ID: parseInt(el('ddlCompany').value || '0', 10) }, function (r) { if (r.MsgID == 1 && el('hdfPOID').value == '0') el('txtordernumber').value = r.Msg; });
    }
    function newOrder() { ObneLix.call('EmptyRecord', {}, function () { el('hdfPOID').value = 0; rows = []; addRow(-1); companyChanged(); }); }
    function saveOrder() {
        var o = { POID: parseInt(el('hdfPOID').value || '0', 10), CompanyID: parseInt(el('ddlCompany').value || '0', 10), OrderNo: el('txtordernumber').value,
            PODate: el('txtdate').value, LedgerId: parseInt(el('ddlVendor').value || '0', 10) };
        if (o.LedgerId == 0) { alertify.log('Select vendor'); return; }
        ObneLix.call('SaveOrder', { obj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); newOrder(); loadList(); } else alertify.error(r.Msg); });
    }
    function loadOrder(id) {
        ObneLix.call('GetPurchaseByID', { POID: id }, function (o) {
            el('hdfPOID').value = o.POID; el('ddlCompany').value = o.CompanyID; el('ddlVendor').value = o.LedgerId;
            el('txtordernumber').value = o.OrderNo; el('txtdate').value = o.PODate; showRows(o.Item || []);
        });
    }
    function deleteOrder() {
        var id = el('hdfPOID').value;
        if (id != '0' && confirm('Cancel order?')) ObneLix.call('DeletePurchaseOrder', { POID: id }, function (r) { alertify.log(r ? 'Order cancelled' : 'Not done'); newOrder(); loadList(); });
    }
    function loadList() {
        ObneLix.call('GetOrderListByDate', { FDate: el('txtFDate').value, TDate: el('txtTDate').value }, function (d) {
            ObneLix.table('tblList', d, ['OrderNo', 'PODate', 'Vendor', 'Company'], function (o, tr) { tr.onclick = function () { loadOrder(o.POID); }; });
        });
    }
    window.addEventListener('load', function () {
        el('txtdate').value = el('txtFDate').value = el('txtTDate').value = today();
        ObneLix.call('BindComboBox', { BindFor: 'ddlVendor' }, function (l) { ObneLix.fill('ddlVendor', l, 'VendorID', 'VendorName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlCompany' }, function (l) { ObneLix.fill('ddlCompany', l, 'CompanyID', 'CompanyType'); newOrder(); });
        loadList();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfCompany" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPOID" runat="server" ClientIDMode="Static" Value="0" />
    Company <select id="ddlCompany" onchange="companyChanged()"></select>
    Order No <asp:TextBox ID="txtordernumber" runat="server" ClientIDMode="Static" />
    Date <asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" />
    Vendor <select id="ddlVendor"></select>
    <table id="tblRows" border="1"></table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveOrder()" />
    <input type="button" value="New" onclick="newOrder()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <input id="btnDelete" runat="server" type="button" value="Cancel" onclick="deleteOrder()" />
    <h3>Orders</h3>
    From <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" />
    <input type="button" value="Show" onclick="loadList()" />
    <table id="tblList" border="1"></table>
</asp:Content>

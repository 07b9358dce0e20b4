<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Purchase.aspx.cs" Inherits="ObneLix.Pages.Transaction.Purchase" Title="Purchase" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function today() { var t = new Date(); return ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear(); }
    var rows = [];
    function cell(i, col, v, size) { return '<td><input size="' + (size || 5) + '" value="' + (v == null ? '' : v) + '" onchange="modify(' + i + ', \'' + col + '\', this.value)" /></td>'; }
    // The grid kept in the session; every change comes back as the whole grid, then the GST by HSN and the totals.
    function showRows(list) {
        if (typeof list === 'string') { alertify.log(list); return; }
        rows = list || rows;
        var t = el('tblRows');
        t.innerHTML = '<tr><th>Code</th><th>Item</th><th>Batch</th><th>Mfg</th><th>Exp</th><th>Qty</th><th>Deal</th><th>Net</th><th>Rate</th><th>Amount</th><th>HSN</th><th>GST</th><th></th></tr>';
        rows.forEach(function (r, i) {
            t.insertRow(-1).innerHTML = '<td><input size="8" value="' + (r.ItemCode || '') + '" onchange="lookup(' + i + ', this.value)" /></td><td>' + (r.ItemName || '') + '</td>' +
                cell(i, 'Batch', r.Batch, 8) + '<td>' + (r.MfgDate || '') + '</td><td>' + (r.ExpDate || '') + '</td>' + cell(i, 'Qty', r.Qty) + cell(i, 'Deal', r.Deal) +
                '<td>' + (r.NetQty || 0) + '</td>' + cell(i, 'MRP', r.Rate, 7) + '<td>' + (r.Amount || 0) + '</td><td>' + (r.HSN || '') + '</td><td>' + (r.Total || 0) + '</td>' +
                '<td><a href="#" onclick="addRow(' + i + ')">+</a> <a href="#" onclick="deleteRow(' + i + ')">x</a></td>';
        });
        var amt = 0, gst = 0;
        rows.forEach(function (r) { amt += r.Amount || 0; gst += r.Total || 0; });
        el('txtAmount').value = amt.toFixed(2); el('txtTotalGST').value = gst.toFixed(2); totals();
        ObneLix.call('GetGSTDetail', { RowIndex: 0 }, function (d) { ObneLix.table('tblGST', d, ['HSN', 'CGSTAmt', 'SGSTAmt', 'IGSTAmt', 'Total']); });
    }
    function totals() {
        var dis = el('ddlDiscBy').value == '1' ? num('txtDisAmt') : num('txtAmount') * num('txtDisPer') / 100;
        el('txtDisAmt').value = dis.toFixed(2);
        var net = num('txtAmount') + num('txtTotalGST') + num('txtfrieght') - dis + (el('ddladjtype').value == '1' ? -num('txtadjamt') : num('txtadjamt'));
        el('txtNet').value = net.toFixed(2); el('txtBalance').value = (net - num('txtPaid')).toFixed(2);
    }
    function addRow(i) { ObneLix.call('AddRow', { RowIndex: i }, function () { rows.splice(i + 1, 0, {}); showRows(); }); }
    function deleteRow(i) { ObneLix.call('DeleteRow', { RowIndex: i }, function (r) { if (r == '1') { rows.splice(i, 1); showRows(); } }); }
    function lookup(i, code) { ObneLix.call('GetPurchaseItemDetail', { ColName: 'ItemCode', ColValue: code, RowIndex: i }, function (r) { rows[i] = r; showRows(); }); }
    function modify(i, col, v) { ObneLix.call('ModifyPurchaseItemDetails', { ColName: col, ColValue: v, RowIndex: i }, showRows); }
    function companyChanged() {
        ObneLix.call('GetOrderNumber', { ID: parseInt(el('ddlCompany').value || '0', 10) }, function (r) { if (r.MsgID == 1 && el('hdfPurchaseID').value == '0') el('txtvouchernumber').value = r.Msg; });
    }
    function vendorChanged() {
        ObneLix.call('Getvendorstate', { ID: parseInt(el('ddlVendor').value || '0', 10) }, function (r) {
            var p = (r.Msg || '/').split('/'); el('txtstate').value = p[0]; el('txtGSTIN').value = p[1] || ''; el('hdfstate').value = r.MsgID;
        });
    }
    function newPurchase() { ObneLix.call('EmptyRecord', {}, function () { el('hdfPurchaseID').value = 0; el('hdfPOID').value = 0; rows = []; addRow(-1); companyChanged(); }); }
    function savePurchase() {
        var o = { purchaseID: parseInt(el('hdfPurchaseID').value || '0', 10), purchaseDate: el('txtdate').value, InvoiceDate: el('txtdate').value,
            VoucherNo: el('txtvouchernumber').value, BillNo: el('txtbillno').value, LedgerID: parseInt(el('ddlVendor').value || '0', 10),
            StateID: parseInt(el('hdfstate').value || '0', 10), SubTotal: num('txtAmount'), Disper: num('txtDisPer'), DisAmt: num('txtDisAmt'),
            GST: num('txtTotalGST'), Freight: num('txtfrieght'), Total: num('txtAmount') + num('txtTotalGST'), AdjAmt: num('txtadjamt'),
            AdjType: parseInt(el('ddladjtype').value, 10), NetAmount: num('txtNet'), CompanyID: parseInt(el('ddlCompany').value || '0', 10),
            IsLock: el('chcklock').checked ? 1 : 0 };
        if (o.LedgerID == 0) { alertify.log('Select vendor'); return; }
        ObneLix.call('SavePurchase', { bobj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); newPurchase(); loadList(); } else alertify.error(r.Msg); });
    }
    function loadPurchase(id) {
        ObneLix.call('GetPurchaseByID', { PurchaseID: id }, function (p) {
            el('hdfPurchaseID').value = p.purchaseID; el('ddlCompany').value = p.CompanyID; el('ddlVendor').value = p.LedgerID;
            el('txtvouchernumber').value = p.VoucherNo; el('txtbillno').value = p.BillNo; el('txtdate').value = p.purchaseDate;
            el('txtfrieght').value = p.Freight; el('txtDisPer').value = p.Disper; showRows(p.PurchaseItemList || []);
        });
    }
    function loadOrder(id) {
        ObneLix.call('GetPurchaseOrderByID', { POID: id }, function (p) {
            el('hdfPOID').value = id; el('ddlCompany').value = p.CompanyID; el('ddlVendor').value = p.LedgerID; vendorChanged(); showRows(p.PurchaseItemList || []);
        });
    }
    function cancelPurchase() {
        var id = parseInt(el('hdfPurchaseID').value || '0', 10);
        if (id > 0 && confirm('Cancel purchase?')) ObneLix.call('CancelPurchase', { PurchaseID: id }, function (r) { alertify.log(r.Msg); newPurchase(); loadList(); });
    }
    function loadList() {
        ObneLix.call('GetPurchaseListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblList', d, ['VoucherNo', 'BillNo', 'VendorName', 'NetAmount'], function (p, tr) { tr.onclick = function () { loadPurchase(p.purchaseID); }; });
        });
        ObneLix.call('GetOrderListByDate', { FDate: el('txtFDate').value, TDate: el('txtTDate').value }, function (d) {
            ObneLix.table('tblOrders', d, ['OrderNo', 'PODate', 'Vendor'], function (o, tr) { tr.onclick = function () { loadOrder(o.POID); }; });
        });
    }
    window.addEventListener('load', function () {
        el('txtdate').value = el('txtFDate').value = el('txtTDate').value = el('txtPFDate').value = el('txtPTDate').value = today();
        ObneLix.call('BindComboBox', { BindFor: 'ddlVendor' }, function (l) { ObneLix.fill('ddlVendor', l, 'VendorID', 'VendorName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlPayMode' }, function (l) { ObneLix.fill('ddlPayMode', l, 'ComboItem', 'ComboItem'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlCompany' }, function (l) { ObneLix.fill('ddlCompany', l, 'CompanyID', 'CompanyType'); newPurchase(); });
        loadList();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfPurchaseID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfstate" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfCompany" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPOID" runat="server" ClientIDMode="Static" Value="0" />
    Company <select id="ddlCompany" onchange="companyChanged()"></select>
    Voucher <asp:TextBox ID="txtvouchernumber" runat="server" ClientIDMode="Static" />
    Date <asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" />
    Bill No <asp:TextBox ID="txtbillno" runat="server" ClientIDMode="Static" /><br />
    Vendor <select id="ddlVendor" onchange="vendorChanged()"></select>
    State <asp:TextBox ID="txtstate" runat="server" ClientIDMode="Static" /> GSTIN <asp:TextBox ID="txtGSTIN" runat="server" ClientIDMode="Static" />
    <table id="tblRows" border="1"></table>
    <table id="tblGST" border="1"></table>
    <table>
        <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server" ClientIDMode="Static" /></td><td>GST</td><td><asp:TextBox ID="txtTotalGST" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGSTPer" runat="server" ClientIDMode="Static" Columns="4" /></td></tr>
        <tr><td>Freight</td><td><asp:TextBox ID="txtfrieght" runat="server" ClientIDMode="Static" onchange="totals()" /></td>
            <td>Discount</td><td><asp:DropDownList ID="ddlDiscBy" runat="server" ClientIDMode="Static" onchange="totals()"><asp:ListItem Value="0">%</asp:ListItem><asp:ListItem Value="1">Amount</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtDisPer" runat="server" ClientIDMode="Static" Columns="5" onchange="totals()" /> <asp:TextBox ID="txtDisAmt" runat="server" ClientIDMode="Static" Columns="8" onchange="totals()" /></td></tr>
        <tr><td>Adjust</td><td><asp:DropDownList ID="ddladjtype" runat="server" ClientIDMode="Static" onchange="totals()"><asp:ListItem Value="0">+</asp:ListItem><asp:ListItem Value="1">-</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtadjamt" runat="server" ClientIDMode="Static" Columns="8" onchange="totals()" /></td>
            <td>Net</td><td><asp:TextBox ID="txtNet" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Paid</td><td><asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" onchange="totals()" /> <select id="ddlPayMode"></select></td>
            <td>Balance</td><td><asp:TextBox ID="txtBalance" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <asp:CheckBox ID="chkmoveall" runat="server" ClientIDMode="Static" Text="Move all" />
    <asp:CheckBox ID="chkIsPrint" runat="server" ClientIDMode="Static" Text="Print" />
    <asp:CheckBox ID="chcklock" runat="server" ClientIDMode="Static" Text="Lock" />
    <input id="btnSave" runat="server" type="button" value="Save" onclick="savePurchase()" />
    <input type="button" value="New" onclick="newPurchase()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <input id="btnDelete" runat="server" type="button" value="Cancel" onclick="cancelPurchase()" />
    <h3>Purchases</h3>
    <asp:HiddenField ID="hdfpopPurchaseID" runat="server" ClientIDMode="Static" Value="0" />
    From <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" />
    <input type="button" value="Show" onclick="loadList()" />
    <table id="tblList" border="1"></table>
    <h3>Orders</h3>
    From <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" />
    <table id="tblOrders" border="1"></table>
</asp:Content>

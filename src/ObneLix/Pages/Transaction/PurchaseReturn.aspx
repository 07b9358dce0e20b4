<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="PurchaseReturn.aspx.cs" Inherits="ObneLix.Pages.Transaction.PurchaseReturn" Title="Purchase Return" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function today() { var t = new Date(); return ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear(); }
    var rows = [], purchase = null;
    function cell(i, col, v) { return '<td><input size="5" value="' + (v == null ? '' : v) + '" onchange="modify(' + i + ', \'' + col + '\', this.value)" /></td>'; }
    // The purchase's lines; the quantities typed are checked against what is left of the purchase and the stock.
    function showRows(list) {
        rows = list || rows;
        var t = el('tblRows');
        t.innerHTML = '<tr><th>Code</th><th>Item</th><th>Batch</th><th>Exp</th><th>Qty</th><th>Deal</th><th>Net</th><th>Rate</th><th>Amount</th><th>GST</th><th></th></tr>';
        rows.forEach(function (r, i) {
            t.insertRow(-1).innerHTML = '<td>' + (r.ItemCode || '') + '</td><td>' + (r.ItemName || '') + '</td><td>' + (r.Batch || '') + '</td><td>' + (r.ExpDate || '') + '</td>' +
                cell(i, 'Qty', r.Qty) + cell(i, 'Deal', r.Deal) + '<td>' + (r.NetQty || 0) + '</td>' + cell(i, 'MRP', r.Rate) + '<td>' + (r.Amount || 0) + '</td><td>' + (r.Total || 0) + '</td>' +
                '<td><a href="#" onclick="deleteRow(' + i + ')">x</a></td>';
        });
        var amt = 0, gst = 0;
        rows.forEach(function (r) { amt += r.Amount || 0; gst += r.Total || 0; });
        el('txtAmount').value = amt.toFixed(2); el('txtTotalGST').value = gst.toFixed(2); totals();
    }
    function totals() {
        var dis = el('ddlDiscBy').value == '1' ? num('txtDisAmt') : num('txtAmount') * num('txtDisPer') / 100;
        el('txtDisAmt').value = dis.toFixed(2);
        var net = num('txtAmount') + num('txtTotalGST') + num('txtfrieght') - dis + (el('ddladjtype').value == '1' ? -num('txtadjamt') : num('txtadjamt'));
        el('txtNet').value = net.toFixed(2); el('txtBalance').value = (net - num('txtPaid')).toFixed(2);
    }
    function deleteRow(i) { ObneLix.call('DeleteRow', { RowIndex: i }, function (r) { if (r == '1') { rows.splice(i, 1); showRows(); } }); }
    function modify(i, col, v) { ObneLix.call('ModifyPurchaseItemDetails', { ColName: col, ColValue: v, RowIndex: i }, function (l) { showRows(l); }); }
    function loadPurchase(id) {
        ObneLix.call('GetPurchaseByID', { PurchaseID: id }, function (p) {
            purchase = p; el('hdfPurchaseID').value = p.purchaseID; el('hdfPRID').value = 0; el('hdfCompany').value = p.CompanyID;
            el('txtbillno').value = p.BillNo; el('txtvoucher').value = p.VoucherNo; el('txtdate').value = p.purchaseDate;
            ObneLix.call('GetOrderNumber', { ID: p.CompanyID }, function (r) { el('txtvouchernumber').value = r.Msg; });
            ObneLix.call('Getvendorstate', { ID: p.LedgerID }, function (r) { var s = (r.Msg || '/').split('/'); el('txtstate').value = s[0]; el('txtGSTIN').value = s[1] || ''; el('hdfstate').value = r.MsgID; });
            showRows(p.PurchaseItemList || []);
        });
    }
    function loadReturn(id) {
        ObneLix.call('GetPurchaseReturnByID', { PRID: id }, function (p) {
            purchase = p; el('hdfPRID').value = p.PRID; el('hdfPurchaseID').value = p.purchaseID; el('txtvouchernumber').value = p.VoucherNo;
            el('txtPRDate').value = p.PRDate; el('txtbillno').value = p.BillNo; showRows(p.PurchaseItemList || []);
        });
    }
    function saveReturn() {
        if (!purchase) { alertify.log('Select a purchase'); return; }
        var o = { PRID: parseInt(el('hdfPRID').value || '0', 10), purchaseID: parseInt(el('hdfPurchaseID').value || '0', 10), PRDate: el('txtPRDate').value,
            InvoiceDate: el('txtPRDate').value, VoucherNo: el('txtvouchernumber').value, BillNo: el('txtbillno').value, LedgerID: purchase.LedgerID,
            StateID: parseInt(el('hdfstate').value || '0', 10), SubTotal: num('txtAmount'), Disper: num('txtDisPer'), DisAmt: num('txtDisAmt'),
            GST: num('txtTotalGST'), Freight: num('txtfrieght'), Total: num('txtAmount') + num('txtTotalGST'), AdjAmt: num('txtadjamt'),
            AdjType: parseInt(el('ddladjtype').value, 10), NetAmount: num('txtNet'), CompanyID: purchase.CompanyID, Remark: '' };
        ObneLix.call('SavePurchaseReturn', { bobj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); clearAll(); loadLists(); } else alertify.error(r.Msg); });
    }
    function clearAll() { ObneLix.call('EmptyRecord', {}, function () { purchase = null; el('hdfPRID').value = 0; el('hdfPurchaseID').value = 0; showRows([]); }); }
    function cancelReturn() {
        var id = parseInt(el('hdfPRID').value || '0', 10);
        if (id > 0 && confirm('Cancel return?')) ObneLix.call('CancelPurchaseReturn', { PRID: id }, function (r) { alertify.log(r.Msg); clearAll(); loadLists(); });
    }
    function loadLists() {
        ObneLix.call('GetPurchaseListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblPurchases', d, ['VoucherNo', 'BillNo', 'VendorName', 'NetAmount'], function (p, tr) { tr.onclick = function () { loadPurchase(p.purchaseID); }; });
        });
        ObneLix.call('GetPurchaseReturnListByDate', { FDate: el('txtPRFDate').value, TDate: el('txtPRTDate').value }, function (d) {
            ObneLix.table('tblReturns', d, ['VoucherNo', 'VendorName', 'NetAmount'], function (p, tr) { tr.onclick = function () { loadReturn(p.PRID); }; });
        });
    }
    window.addEventListener('load', function () {
        ['txtdate', 'txtPRDate', 'txtPFDate', 'txtPTDate', 'txtPRFDate', 'txtPRTDate'].forEach(function (id) { el(id).value = today(); });
        loadLists();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfPurchaseID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPRID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfstate" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfCompany" runat="server" ClientIDMode="Static" Value="0" />
    Return No <asp:TextBox ID="txtvouchernumber" runat="server" ClientIDMode="Static" />
    Return Date <asp:TextBox ID="txtPRDate" runat="server" ClientIDMode="Static" />
    Purchase <asp:TextBox ID="txtvoucher" runat="server" ClientIDMode="Static" /> of <asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" />
    Bill No <asp:TextBox ID="txtbillno" runat="server" ClientIDMode="Static" /><br />
    State <asp:TextBox ID="txtstate" runat="server" ClientIDMode="Static" /> GSTIN <asp:TextBox ID="txtGSTIN" runat="server" ClientIDMode="Static" />
    <table id="tblRows" border="1"></table>
    <table>
        <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server" ClientIDMode="Static" /></td><td>GST</td><td><asp:TextBox ID="txtTotalGST" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGSTPer" runat="server" ClientIDMode="Static" Columns="4" /></td></tr>
        <tr><td>Freight</td><td><asp:TextBox ID="txtfrieght" runat="server" ClientIDMode="Static" onchange="totals()" /></td>
            <td>Discount</td><td><asp:DropDownList ID="ddlDiscBy" runat="server" ClientIDMode="Static" onchange="totals()"><asp:ListItem Value="0">%</asp:ListItem><asp:ListItem Value="1">Amount</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtDisPer" runat="server" ClientIDMode="Static" Columns="5" onchange="totals()" /> <asp:TextBox ID="txtDisAmt" runat="server" ClientIDMode="Static" Columns="8" onchange="totals()" /></td></tr>
        <tr><td>Adjust</td><td><asp:DropDownList ID="ddladjtype" runat="server" ClientIDMode="Static" onchange="totals()"><asp:ListItem Value="0">+</asp:ListItem><asp:ListItem Value="1">-</asp:ListItem></asp:DropDownList>
            <asp:TextBox ID="txtadjamt" runat="server" ClientIDMode="Static" Columns="8" onchange="totals()" /></td>
            <td>Net</td><td><asp:TextBox ID="txtNet" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Paid</td><td><asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" onchange="totals()" /></td>
            <td>Balance</td><td><asp:TextBox ID="txtBalance" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <asp:CheckBox ID="chkIsPrint" runat="server" ClientIDMode="Static" Text="Print" />
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveReturn()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <input id="btnDelete" runat="server" type="button" value="Cancel" onclick="cancelReturn()" />
    <h3>Purchases</h3>
    <asp:HiddenField ID="hdfpopPurchaseID" runat="server" ClientIDMode="Static" Value="0" />
    From <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" />
    <input type="button" value="Show" onclick="loadLists()" />
    <table id="tblPurchases" border="1"></table>
    <h3>Returns</h3>
    From <asp:TextBox ID="txtPRFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPRTDate" runat="server" ClientIDMode="Static" />
    <table id="tblReturns" border="1"></table>
</asp:Content>

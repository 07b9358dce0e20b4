<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="SalesReturn.aspx.cs" Inherits="ObneLix.Pages.Transaction.SalesReturn" Title="Sales Return" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function today() { var t = new Date(); return ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear(); }
    var rows = [], sale = null;
    function cell(i, col, v) { return '<td><input size="5" value="' + (v == null ? '' : v) + '" onchange="modify(' + i + ', \'' + col + '\', this.value)" /></td>'; }
    // The sale's lines; a returned quantity is held to what was sold and not yet returned.
    function showRows(list) {
        if (typeof list === 'string') { alertify.log(list); return; }
        rows = list || rows;
        var t = el('tblRows');
        t.innerHTML = '<tr><th>Code</th><th>Item</th><th>Batch</th><th>Qty</th><th>Deal</th><th>Net</th><th>Rate</th><th>Amount</th><th>GST</th><th></th></tr>';
        rows.forEach(function (r, i) {
            t.insertRow(-1).innerHTML = '<td>' + (r.ItemCode || '') + '</td><td>' + (r.ItemName || '') + '</td><td>' + (r.Batch || '') + '</td>' + cell(i, 'Qty', r.Qty) +
                cell(i, 'Deal', r.Deal) + '<td>' + (r.NetQty || 0) + '</td>' + cell(i, 'MRP', r.Rate) + '<td>' + (r.Amount || 0) + '</td><td>' + (r.Total || 0) + '</td>' +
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
    function modify(i, col, v) { ObneLix.call('ModifySalesItemDetails', { ColName: col, ColValue: v, RowIndex: i }, showRows); }
    function loadSale(id) {
        ObneLix.call('GetSalesByID', { SalesID: id }, function (s) {
            sale = s; el('hdfSalesID').value = id; el('hdfSRID').value = 0; el('hdfsalebill').value = s.VoucherNo; el('hdfpid').value = s.LedgerID;
            el('txtDetails').value = s.Detail; el('hdfCompany').value = s.CompanyID;
            ObneLix.call('GetOrderNumber', { ID: s.CompanyID }, function (r) { el('txtvouchernumber').value = r.Msg; });
            // a walk-in sale has no patient: asking its state would leave an empty state in the session that breaks the quantity edits
            if (s.LedgerID > 0) ObneLix.call('Getvendorstate', { ID: s.LedgerID }, function (r) { var p = (r.Msg || '//').split('/'); el('txtstate').value = p[0]; el('hdfstate').value = p[1] || 0; el('txtUHID').value = p[2] || ''; });
            showRows(s.SalesItemList || []);
        });
    }
    function saveReturn() {
        if (!sale) { alertify.log('Select a sale'); return; }
        var o = { SRID: 0, SalesID: parseInt(el('hdfSalesID').value, 10), SRDate: el('txtdate').value, InvoiceDate: el('txtdate').value,
            SalesNo: el('hdfsalebill').value, VoucherNo: el('txtvouchernumber').value, LedgerID: sale.LedgerID, StateID: parseInt(el('hdfstate').value || '0', 10),
            SubTotal: num('txtAmount'), DisPer: num('txtDisPer'), DisAmt: num('txtDisAmt'), GST: num('txtTotalGST'), Freight: num('txtfrieght'),
            Total: num('txtAmount') + num('txtTotalGST'), AdjAmt: num('txtadjamt'), AdjType: parseInt(el('ddladjtype').value, 10), NetAmount: num('txtNet'),
            CompanyID: sale.CompanyID, Detail: el('txtDetails').value };
        ObneLix.call('SaveSales', { bobj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); clearAll(); loadList(); } else alertify.error(r.Msg); });
    }
    function clearAll() { ObneLix.call('EmptyRecord', {}, function () { sale = null; el('hdfSalesID').value = 0; showRows([]); }); }
    function cancelSale() {
        var id = parseInt(el('hdfSalesID').value || '0', 10);
        if (id > 0 && confirm('Cancel the sale and its returns?')) ObneLix.call('CancelSales', { SalesID: id }, function (r) { alertify.log(r.Msg); clearAll(); loadList(); });
    }
    function byUHID() { ObneLix.call('GetPatientByUHID', { UHID: el('txtUHID').value }, function (p) { if (p && p.PID) el('hdfpid').value = p.PID; }); }
    function loadList() {
        ObneLix.call('GetSalesListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblList', d, ['VoucherNo', 'SubTotal', 'NetAmount'], function (s, tr) { tr.onclick = function () { loadSale(s.SalesID); }; });
        });
    }
    window.addEventListener('load', function () {
        ['txtdate', 'txtPFDate', 'txtPTDate', 'txtFDate', 'txtTDate', 'txtUFDate', 'txtUTDate'].forEach(function (id) { el(id).value = today(); });
        loadList();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfSalesID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfSRID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfsalebill" runat="server" ClientIDMode="Static" />
    <asp:HiddenField ID="hdfstate" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfpid" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfCompany" runat="server" ClientIDMode="Static" Value="0" />
    Return No <asp:TextBox ID="txtvouchernumber" runat="server" ClientIDMode="Static" />
    Date <asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" />
    UHID <asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" onchange="byUHID()" />
    State <asp:TextBox ID="txtstate" runat="server" ClientIDMode="Static" /> GSTIN <asp:TextBox ID="txtGSTIN" runat="server" ClientIDMode="Static" />
    Details <asp:TextBox ID="txtDetails" runat="server" ClientIDMode="Static" />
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
    <asp:CheckBox ID="chkmoveall" runat="server" ClientIDMode="Static" Text="Move all" />
    <asp:CheckBox ID="chkIsPrint" runat="server" ClientIDMode="Static" Text="Print" />
    <asp:CheckBox ID="chcklock" runat="server" ClientIDMode="Static" Text="Lock" />
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveReturn()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <input id="btnDelete" runat="server" type="button" value="Cancel sale" onclick="cancelSale()" />
    <h3>Sales</h3>
    <asp:HiddenField ID="hdfpopSalesID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPOID" runat="server" ClientIDMode="Static" Value="0" />
    From <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" />
    <input type="button" value="Show" onclick="loadList()" />
    <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" style="display:none" /><asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" style="display:none" />
    <asp:TextBox ID="txtUFDate" runat="server" ClientIDMode="Static" style="display:none" /><asp:TextBox ID="txtUTDate" runat="server" ClientIDMode="Static" style="display:none" />
    <table id="tblList" border="1"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Sales.aspx.cs" Inherits="ObneLix.Pages.Transaction.Sales" Title="Sales" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function today() { var t = new Date(); return ('0' + t.getDate()).slice(-2) + '/' + ('0' + (t.getMonth() + 1)).slice(-2) + '/' + t.getFullYear(); }
    var rows = [], stockList = [];
    function cell(i, col, v) { return '<td><input size="5" value="' + (v == null ? '' : v) + '" onchange="modify(' + i + ', \'' + col + '\', this.value)" /></td>'; }
    // The grid kept in the session: an item is picked as "name # batch # quantity left"; quantities are checked against the stock.
    function showRows(list) {
        if (typeof list === 'string') { alertify.log(list); return; }
        rows = list || rows;
        var t = el('tblRows');
        t.innerHTML = '<tr><th>Item # Batch # Left</th><th>Code</th><th>Batch</th><th>Qty</th><th>Deal</th><th>Net</th><th>Rate</th><th>Amount</th><th>HSN</th><th>GST</th><th></th></tr>';
        rows.forEach(function (r, i) {
            t.insertRow(-1).innerHTML = '<td><input list="lstStock" size="30" value="' + (r.ItemName || '') + '" onchange="lookup(' + i + ', this.value)" /></td><td>' + (r.ItemCode || '') + '</td>' +
                '<td>' + (r.Batch || '') + '</td>' + cell(i, 'Qty', r.Qty) + cell(i, 'Deal', r.Deal) + '<td>' + (r.NetQty || 0) + '</td>' + cell(i, 'MRP', r.Rate) +
                '<td>' + (r.Amount || 0) + '</td><td>' + (r.HSN || '') + '</td><td>' + (r.Total || 0) + '</td>' +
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
    function loadStock() {
        ObneLix.call('SalesItemList', { CompanyID: parseInt(el('ddlCompany').value || '0', 10) }, function (l) {
            el('lstStock').innerHTML = (l || []).map(function (s) { return '<option value="' + s + '">'; }).join('');
        });
    }
    function addRow(i) { ObneLix.call('AddRow', { RowIndex: i }, function () { rows.splice(i + 1, 0, {}); showRows(); }); }
    function deleteRow(i) { ObneLix.call('DeleteRow', { RowIndex: i }, function (r) { if (r == '1') { rows.splice(i, 1); showRows(); } }); }
    function lookup(i, v) { ObneLix.call('GetSalesItemDetail', { ColName: 'ItemName', ColValue: v, RowIndex: i }, function (r) { if (typeof r === 'string') alertify.log(r); else { rows[i] = r; showRows(); } }); }
    function modify(i, col, v) { ObneLix.call('ModifySalesItemDetails', { ColName: col, ColValue: v, RowIndex: i }, showRows); }
    function companyChanged() {
        ObneLix.call('GetOrderNumber', { ID: parseInt(el('ddlCompany').value || '0', 10) }, function (r) { if (r.MsgID == 1 && el('hdfSalesID').value == '0') el('txtvouchernumber').value = r.Msg; });
        loadStock();
    }
    function customerChanged() {
        el('hdfpid').value = el('ddlCustomer').value;
        ObneLix.call('Getvendorstate', { ID: parseInt(el('ddlCustomer').value || '0', 10) }, function (r) {
            var p = (r.Msg || '//').split('/'); el('txtstate').value = p[0]; el('hdfstate').value = p[1] || 0; el('txtUHID').value = p[2] || '';
        });
    }
    function byUHID() {
        ObneLix.call('GetPatientByUHID', { UHID: el('txtUHID').value }, function (p) { if (p && p.PID) { el('ddlCustomer').value = p.PID; customerChanged(); } else alertify.log('No patient'); });
    }
    function newSale() { ObneLix.call('EmptyRecord', {}, function () { el('hdfSalesID').value = 0; rows = []; addRow(-1); companyChanged(); }); }
    function saveSale() {
        var o = { SalesID: parseInt(el('hdfSalesID').value || '0', 10), SalesDate: el('txtdate').value, InvoiceDate: el('txtdate').value,
            VoucherNo: el('txtvouchernumber').value, VoucherKey: parseInt(el('ddlDoctor').value || '0', 10), LedgerID: parseInt(el('ddlCustomer').value || '0', 10),
            StateID: parseInt(el('hdfstate').value || '0', 10), SubTotal: num('txtAmount'), DisPer: num('txtDisPer'), DisAmt: num('txtDisAmt'),
            GST: num('txtTotalGST'), Freight: num('txtfrieght'), Total: num('txtAmount') + num('txtTotalGST'), AdjAmt: num('txtadjamt'),
            AdjType: parseInt(el('ddladjtype').value, 10), NetAmount: num('txtNet'), CompanyID: parseInt(el('ddlCompany').value || '0', 10),
            Detail: el('txtDetails').value, IsLock: el('chcklock').checked ? 1 : 0 };
        ObneLix.call('SaveSales', { bobj: o }, function (r) { if (r.MsgID > 0) { alertify.success(r.Msg); newSale(); loadList(); } else alertify.error(r.Msg); });
    }
    function loadSale(id) {
        ObneLix.call('GetSalesByID', { SalesID: id }, function (s) {
            el('hdfSalesID').value = s.SalesID; el('ddlCompany').value = s.CompanyID; el('ddlCustomer').value = s.LedgerID; el('ddlDoctor').value = s.DoctorID;
            el('txtvouchernumber').value = s.VoucherNo; el('txtdate').value = s.SalesDate; el('txtDetails').value = s.Detail; showRows(s.SalesItemList || []);
        });
    }
    function cancelSale() {
        var id = parseInt(el('hdfSalesID').value || '0', 10);
        if (id > 0 && confirm('Cancel sale?')) ObneLix.call('CancelSales', { SalesID: id }, function (r) { alertify.log(r.Msg); newSale(); loadList(); });
    }
    function loadPres(id) {
        ObneLix.call('GetPresByID', { POID: id }, function (s) { el('hdfPOID').value = id; el('ddlCustomer').value = s.LedgerID; el('txtUHID').value = s.UHID; el('ddlDoctor').value = s.VoucherKey; showRows(s.SalesItemList || []); });
    }
    function loadList() {
        ObneLix.call('GetSalesListByDate', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblList', d, ['VoucherNo', 'SubTotal', 'NetAmount'], function (s, tr) { tr.onclick = function () { loadSale(s.SalesID); }; });
        });
        ObneLix.call('GetOrderListByDate', { FDate: el('txtOPDFDate').value, TDate: el('txtOPDTDate').value }, function (d) {
            ObneLix.table('tblPres', d, ['PatientName', 'Doctor', 'Mobile'], function (p, tr) { tr.onclick = function () { loadPres(p.ID); }; });
        });
    }
    window.addEventListener('load', function () {
        ['txtdate', 'txtPFDate', 'txtPTDate', 'txtOPDFDate', 'txtOPDTDate', 'txtUFDate', 'txtUTDate'].forEach(function (id) { el(id).value = today(); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlCustomer' }, function (l) { ObneLix.fill('ddlCustomer', l, 'PID', 'PatientName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlDoctor' }, function (l) { ObneLix.fill('ddlDoctor', l, 'ID', 'DoctorName'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlPayMode' }, function (l) { ObneLix.fill('ddlPayMode', l, 'ComboItem', 'ComboItem'); });
        ObneLix.call('BindComboBox', { BindFor: 'ddlCompany' }, function (l) { ObneLix.fill('ddlCompany', l, 'CompanyID', 'CompanyType'); newSale(); });
        loadList();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfSalesID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfstate" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfpid" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfCompany" runat="server" ClientIDMode="Static" Value="0" />
    <datalist id="lstStock"></datalist>
    Company <select id="ddlCompany" onchange="companyChanged()"></select>
    Voucher <asp:TextBox ID="txtvouchernumber" runat="server" ClientIDMode="Static" />
    Date <asp:TextBox ID="txtdate" runat="server" ClientIDMode="Static" />
    Bill No <asp:TextBox ID="txtbillno" runat="server" ClientIDMode="Static" /><br />
    UHID <asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" onchange="byUHID()" />
    Customer <select id="ddlCustomer" onchange="customerChanged()"></select>
    Doctor <select id="ddlDoctor"></select>
    State <asp:TextBox ID="txtstate" runat="server" ClientIDMode="Static" /> GSTIN <asp:TextBox ID="txtGSTIN" runat="server" ClientIDMode="Static" />
    Details <asp:TextBox ID="txtDetails" runat="server" ClientIDMode="Static" />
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
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveSale()" />
    <input type="button" value="New" onclick="newSale()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="window.print()" />
    <input id="btnDelete" runat="server" type="button" value="Cancel" onclick="cancelSale()" />
    <h3>Sales</h3>
    <asp:HiddenField ID="hdfpopSalesID" runat="server" ClientIDMode="Static" Value="0" />
    From <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" />
    <input type="button" value="Show" onclick="loadList()" />
    <asp:TextBox ID="txtUFDate" runat="server" ClientIDMode="Static" style="display:none" /><asp:TextBox ID="txtUTDate" runat="server" ClientIDMode="Static" style="display:none" />
    <table id="tblList" border="1"></table>
    <h3>Prescriptions</h3>
    <asp:HiddenField ID="hdfPOID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfOPDID" runat="server" ClientIDMode="Static" Value="0" />
    From <asp:TextBox ID="txtOPDFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtOPDTDate" runat="server" ClientIDMode="Static" />
    <table id="tblPres" border="1"></table>
</asp:Content>

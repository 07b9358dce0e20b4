<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="HSNMaster.aspx.cs" Inherits="ObneLix.Pages.Master.HSNMaster" Title="HSN Master" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function showHSN(d) {
        if (!d) return;
        el('hdfHSNid').value = d.HSNID || 0;
        el('txtHSN').value = d.HSN || '';
        el('txtSName').value = d.SName || '';
        el('txtSGST').value = d.SGST || 0;
        el('txtCGST').value = d.CGST || 0;
        el('txtIGST').value = d.IGST || 0;
        el('ddlType').value = d.HSNType || 'Goods';
        el('chckLock').checked = d.IsLock == 1;
    }
    function clearHSN() { showHSN({ HSNID: 0 }); }
    function saveHSN() {
        var o = { HSNID: parseInt(el('hdfHSNid').value || '0', 10), HSN: el('txtHSN').value, SName: el('txtSName').value,
            SGST: parseFloat(el('txtSGST').value || '0'), CGST: parseFloat(el('txtCGST').value || '0'), IGST: parseFloat(el('txtIGST').value || '0'),
            HSNType: el('ddlType').value, IsLock: el('chckLock').checked ? 1 : 0 };
        if (!o.HSN) { alertify.log('Enter HSN.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.HSNID, Code: o.HSN }, function (dup) {
            if (dup == 1) { alertify.log('HSN already exist.'); return; }
            ObneLix.call('SaveHSN', { hsnobj: o }, function (r) {
                if (r == '0' || r == '1') { alertify.success(r == '0' ? 'Save Successfully' : 'Update Successfully'); clearHSN(); loadHSN(); }
                else alertify.error('Some Error Occured');
            });
        });
    }
    function byCode() { ObneLix.call('GetHSNByCode', { Code: el('txtHSN').value }, function (d) { if (d && d.HSNID) showHSN(d); }); }
    function deleteHSN() {
        var id = parseInt(el('hdfHSNid').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearHSN(); loadHSN(); });
    }
    function printHSN() {
        ObneLix.call('Print', { ID: parseInt(el('hdfHSNid').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select HSN'); });
    }
    function loadHSN() {
        ObneLix.call('GetHSNList', {}, function (d) {
            ObneLix.table('tblHSN', d, ['HSN', 'SName', 'SGST', 'CGST', 'IGST', 'HSNType'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetHSNById', { id: item.HSNID }, showHSN); };
            });
        });
    }
    window.addEventListener('load', loadHSN);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfHSNid" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>HSN</td><td><input id="txtHSN" type="text" onchange="byCode()" /></td></tr>
        <tr><td>Description</td><td><input id="txtSName" type="text" /></td></tr>
        <tr><td>SGST %</td><td><input id="txtSGST" type="text" /></td></tr>
        <tr><td>CGST %</td><td><input id="txtCGST" type="text" /></td></tr>
        <tr><td>IGST %</td><td><input id="txtIGST" type="text" /></td></tr>
        <tr><td>Type</td><td><asp:DropDownList ID="ddlType" runat="server" ClientIDMode="Static"><asp:ListItem>Goods</asp:ListItem><asp:ListItem>Services</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chckLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveHSN()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printHSN()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteHSN()" />
    <input type="button" value="Clear" onclick="clearHSN()" />
    <table id="tblHSN"></table>
</asp:Content>

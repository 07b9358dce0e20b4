<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Vendor.aspx.cs" Inherits="ObneLix.Pages.Master.Vendor" Title="Vendor" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var venText = ['VendorCode', 'VendorName', 'Address', 'Pin', 'Mobile', 'Mobile2', 'Email', 'GSTIN', 'PANNo', 'DLNo', 'CrLimit', 'Opening', 'Discount'];
    var venSelect = { Category: 'ddlCategory', GroupID: 'ddlGroup', NatureID: 'ddlNature', StateID: 'ddlState', CityID: 'ddlCity', Type: 'ddlType', PayMode: 'ddlPayMode' };
    var venInt = { GroupID: 1, NatureID: 1, StateID: 1, CityID: 1, CrLimit: 1, Opening: 1 };
    function el(id) { return document.getElementById(id); }
    function showVendor(d) {
        if (!d) return;
        el('hdfVendorID').value = d.VendorID || 0;
        venText.forEach(function (f) { el('txt' + f).value = d[f] == null ? '' : d[f]; });
        for (var k in venSelect) el(venSelect[k]).value = d[k] || (k == 'Type' ? 'Credit' : '0');
        el('chkIsLock').checked = d.IsLock == 1;
    }
    function clearVendor() { showVendor({ VendorID: 0 }); }
    function readVendor() {
        var o = { VendorID: parseInt(el('hdfVendorID').value || '0', 10), IsLock: el('chkIsLock').checked ? 1 : 0 };
        venText.forEach(function (f) { o[f] = el('txt' + f).value; });
        for (var k in venSelect) o[k] = el(venSelect[k]).value;
        for (var n in venInt) o[n] = parseInt(o[n] || '0', 10);
        o.Discount = parseFloat(o.Discount || '0');
        return o;
    }
    function saveVendor() {
        var o = readVendor();
        if (!o.VendorCode || !o.VendorName) { alertify.log('Enter code and name.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.VendorID, Code: o.VendorCode }, function (dup) {
            if (dup == 1) { alertify.log('Code already exist.'); return; }
            ObneLix.call('SaveVendor', { venobj: o }, function (r) {
                if (r == '0' || r == '1') { alertify.success(r == '0' ? 'Save Successfully' : 'Update Successfully'); clearVendor(); loadVendors(); }
                else alertify.error('Some Error Occured');
            });
        });
    }
    function byCode() { ObneLix.call('GetVendorByCode', { Code: el('txtVendorCode').value }, function (d) { if (d && d.VendorID) showVendor(d); }); }
    function deleteVendor() {
        var id = parseInt(el('hdfVendorID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearVendor(); loadVendors(); });
    }
    function printVendor() {
        ObneLix.call('Print', { ID: parseInt(el('hdfVendorID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select vendor'); });
    }
    function loadVendors() {
        ObneLix.call('GetVendorList', {}, function (d) {
            ObneLix.table('tblVendors', d, ['VendorCode', 'VendorName', 'Mobile', 'GSTIN'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetVendorById', { id: item.VendorID }, showVendor); };
            });
        });
    }
    window.addEventListener('load', loadVendors);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfVendorID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Code</td><td><input id="txtVendorCode" type="text" onchange="byCode()" /></td>
            <td>Name</td><td><input id="txtVendorName" type="text" /></td></tr>
        <tr><td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server" ClientIDMode="Static"></asp:DropDownList></td>
            <td>Group</td><td><asp:DropDownList ID="ddlGroup" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Nature</td><td><asp:DropDownList ID="ddlNature" runat="server" ClientIDMode="Static"></asp:DropDownList></td>
            <td>Type</td><td><asp:DropDownList ID="ddlType" runat="server" ClientIDMode="Static"><asp:ListItem>Credit</asp:ListItem><asp:ListItem>Cash</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Address</td><td><input id="txtAddress" type="text" /></td><td>Pin</td><td><input id="txtPin" type="text" /></td></tr>
        <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server" ClientIDMode="Static"></asp:DropDownList></td>
            <td>City</td><td><asp:DropDownList ID="ddlCity" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Mobile</td><td><input id="txtMobile" type="text" /> <input id="txtMobile2" type="text" /></td>
            <td>Email</td><td><input id="txtEmail" type="text" /></td></tr>
        <tr><td>GSTIN</td><td><input id="txtGSTIN" type="text" /></td><td>PAN</td><td><input id="txtPANNo" type="text" /></td></tr>
        <tr><td>DL no.</td><td><input id="txtDLNo" type="text" /></td><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Credit limit</td><td><input id="txtCrLimit" type="text" /></td><td>Opening</td><td><input id="txtOpening" type="text" /></td></tr>
        <tr><td>Discount %</td><td><input id="txtDiscount" type="text" /></td><td>Lock</td><td><asp:CheckBox ID="chkIsLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveVendor()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printVendor()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteVendor()" />
    <input type="button" value="Clear" onclick="clearVendor()" />
    <table id="tblVendors"></table>
</asp:Content>

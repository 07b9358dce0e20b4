<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Company.aspx.cs" Inherits="ObneLix.Pages.Master.Company" Title="Company" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // Per numbering group (P purchase, PR purchase return, S sales, SR sales return): the controls of each field.
    var groups = { P: 'ddlPCounterType', PR: 'ddlPRCounterType', S: 'ddlSCounter', SR: 'ddlSRCounter' };
    function el(id) { return document.getElementById(id); }
    function showCompany(d) {
        if (!d) return;
        el('hdfCompanyID').value = d.CompanyID || 0;
        el('txtCompany').value = d.CompanyType || '';
        el('chkLock').checked = d.IsLock == 1;
        for (var g in groups) {
            el('txt' + g + 'Prefix').value = d[g + 'Prefix'] || '';
            el('txt' + g + 'Suffix').value = d[g + 'Suffix'] || '';
            el(groups[g]).value = d[g + 'Counter'] || 'Continue';
            el('txt' + g + 'Counter').value = d[g + 'CounterStart'] || '';
            el('txt' + g + 'Format').value = d[g + 'Format'] || '';
            el('ddl' + g + 'Custom').value = d[g + 'Custom'] || 0;
        }
    }
    function clearCompany() { showCompany({ CompanyID: 0 }); }
    function readCompany() {
        var o = { CompanyID: parseInt(el('hdfCompanyID').value || '0', 10), CompanyType: el('txtCompany').value, IsLock: el('chkLock').checked ? 1 : 0 };
        for (var g in groups) {
            o[g + 'Prefix'] = el('txt' + g + 'Prefix').value;
            o[g + 'Suffix'] = el('txt' + g + 'Suffix').value;
            o[g + 'Counter'] = el(groups[g]).value;
            o[g + 'CounterStart'] = el('txt' + g + 'Counter').value;
            o[g + 'Format'] = el('txt' + g + 'Format').value;
            o[g + 'Custom'] = el('ddl' + g + 'Custom').value;
        }
        return o;
    }
    function saveCompany() {
        var o = readCompany();
        if (!o.CompanyType) { alertify.log('Enter company.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.CompanyID, Code: o.CompanyType }, function (dup) {
            if (dup == 1) { alertify.log('Company already exist.'); return; }
            ObneLix.call('SaveCompany', { companyobj: o }, function (r) {
                if (r == '0' || r == '1') { alertify.success(r == '0' ? 'Save Successfully' : 'Update Successfully'); clearCompany(); loadCompanies(); }
                else alertify.error('Some Error Occured');
            });
        });
    }
    function byCode() { ObneLix.call('GetCompanyByCode', { Code: el('txtCompany').value }, function (d) { if (d && d.CompanyID) showCompany(d); }); }
    function deleteCompany() {
        var id = parseInt(el('hdfCompanyID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearCompany(); loadCompanies(); });
    }
    function printCompany() {
        ObneLix.call('Print', { ID: parseInt(el('hdfCompanyID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select company'); });
    }
    function loadCompanies() {
        ObneLix.call('GetCompanyList', {}, function (d) {
            ObneLix.table('tblCompanies', d, ['CompanyType', 'PPrefix', 'SPrefix'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetCompanyById', { id: item.CompanyID }, showCompany); };
            });
        });
    }
    window.addEventListener('load', loadCompanies);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfCompanyID" runat="server" ClientIDMode="Static" Value="0" />
    <p>Company <asp:TextBox ID="txtCompany" runat="server" ClientIDMode="Static" onchange="byCode()"></asp:TextBox>
       Lock <input id="chkLock" type="checkbox" /></p>
    <table>
        <tr><th></th><th>Prefix</th><th>Suffix</th><th>Counter type</th><th>Start</th><th>Format</th><th>Custom</th></tr>
        <tr><td>Purchase</td>
            <td><asp:TextBox ID="txtPPrefix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtPSuffix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlPCounterType" runat="server" ClientIDMode="Static"><asp:ListItem>Continue</asp:ListItem><asp:ListItem>Yearly</asp:ListItem></asp:DropDownList></td>
            <td><asp:TextBox ID="txtPCounter" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtPFormat" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlPCustom" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Purchase return</td>
            <td><asp:TextBox ID="txtPRPrefix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtPRSuffix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlPRCounterType" runat="server" ClientIDMode="Static"><asp:ListItem>Continue</asp:ListItem><asp:ListItem>Yearly</asp:ListItem></asp:DropDownList></td>
            <td><asp:TextBox ID="txtPRCounter" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtPRFormat" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlPRCustom" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Sales</td>
            <td><asp:TextBox ID="txtSPrefix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtSSuffix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlSCounter" runat="server" ClientIDMode="Static"><asp:ListItem>Continue</asp:ListItem><asp:ListItem>Yearly</asp:ListItem></asp:DropDownList></td>
            <td><asp:TextBox ID="txtSCounter" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtSFormat" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlSCustom" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Sales return</td>
            <td><asp:TextBox ID="txtSRPrefix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtSRSuffix" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlSRCounter" runat="server" ClientIDMode="Static"><asp:ListItem>Continue</asp:ListItem><asp:ListItem>Yearly</asp:ListItem></asp:DropDownList></td>
            <td><asp:TextBox ID="txtSRCounter" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:TextBox ID="txtSRFormat" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td><asp:DropDownList ID="ddlSRCustom" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
    </table>
    <input type="button" value="Save" onclick="saveCompany()" />
    <input type="button" value="Delete" onclick="deleteCompany()" />
    <input type="button" value="Print" onclick="printCompany()" />
    <input type="button" value="Clear" onclick="clearCompany()" />
    <table id="tblCompanies"></table>
</asp:Content>

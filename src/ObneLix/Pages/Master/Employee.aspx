<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Employee.aspx.cs" Inherits="ObneLix.Pages.Master.Employee" Title="Employee" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    var empText = { EmpCode: 'txtCode', EmpName: 'txtName', Designation: 'txtDesg', Mobile1: 'txtMobile1', Mobile2: 'txtMobile2',
        Email: 'txtEmail', Address: 'txtAddress', Charge: 'txtCharge', DOB: 'txtDOB', DOJ: 'txtDOJ' };
    function showEmployee(d) {
        if (!d) return;
        el('hdfEmpID').value = d.EmpId || 0;
        for (var k in empText) el(empText[k]).value = d[k] == null ? '' : d[k];
        el('ddlDept').value = d.DeptId || 0; el('ddlType').value = d.EmpTypeId || 0; el('ddlArea').value = d.AreaId || 0;
        el('ddlGender').value = d.Sex || ''; el('chkLock').checked = !!d.IsLock;
    }
    function clearEmployee() { showEmployee({ EmpId: 0 }); }
    function saveEmployee() {
        var o = { EmpId: parseInt(el('hdfEmpID').value || '0', 10), DeptId: parseInt(el('ddlDept').value, 10), EmpTypeId: parseInt(el('ddlType').value, 10),
            AreaId: parseInt(el('ddlArea').value, 10), Sex: el('ddlGender').value, IsLock: el('chkLock').checked,
            Initial: el('ddlInitial').options[el('ddlInitial').selectedIndex] ? el('ddlInitial').options[el('ddlInitial').selectedIndex].text : '' };
        for (var k in empText) o[k] = el(empText[k]).value;
        if (!o.EmpCode || !o.EmpName) { alertify.log('Code and name are required.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.EmpId, Code: o.EmpCode }, function (dup) {
            if (dup == '1') { alertify.log('Code already exist.'); return; }
            ObneLix.call('SaveEmployee', { obj: o }, function (r) { alertify.log(r); clearEmployee(); loadEmployees(); });
        });
    }
    function byCode() {
        ObneLix.call('GetEmployeeIDByCode', { Code: el('txtCode').value }, function (id) {
            if (id && id != '0') ObneLix.call('GetEmployeeById', { EmpID: parseInt(id, 10) }, showEmployee);
        });
    }
    function deleteEmployee() {
        var id = parseInt(el('hdfEmpID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { EmployeeID: id }, function (r) { alertify.log(r); clearEmployee(); loadEmployees(); });
    }
    function printEmployee() {
        ObneLix.call('Print', { ID: parseInt(el('hdfEmpID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select employee'); });
    }
    function loadEmployees() {
        ObneLix.call('GetEmployeeList', {}, function (d) {
            ObneLix.table('tblEmployees', d, ['EmpCode', 'EmpName', 'Designation', 'Mobile1'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetEmployeeById', { EmpID: item.EmpId }, showEmployee); };
            });
        });
    }
    window.addEventListener('load', loadEmployees);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfEmpID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDept" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" ClientIDMode="Static" onchange="byCode()" /></td></tr>
        <tr><td>Type</td><td><asp:DropDownList ID="ddlType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Name</td><td><asp:DropDownList ID="ddlInitial" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Gender</td><td><asp:DropDownList ID="ddlGender" runat="server" ClientIDMode="Static">
            <asp:ListItem Value="">--Select--</asp:ListItem><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Designation</td><td><asp:TextBox ID="txtDesg" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtMobile2" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Charge</td><td><asp:TextBox ID="txtCharge" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Area</td><td><asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>DOB (dd/MM/yyyy)</td><td><asp:TextBox ID="txtDOB" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>DOJ (dd/MM/yyyy)</td><td><asp:TextBox ID="txtDOJ" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveEmployee()" />
    <input id="btnRefresh" runat="server" type="button" value="Refresh" onclick="clearEmployee()" />
    <input id="btnSearch" runat="server" type="button" value="Search" onclick="loadEmployees()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteEmployee()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printEmployee()" />
    <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="clearEmployee(); return false;" />
    <table id="tblEmployees"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Department.aspx.cs" Inherits="ObneLix.Pages.Master.Department" Title="Department" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function loadDepartments() {
        ObneLix.call('GetDepartmentList', {}, function (d) {
            ObneLix.table('tblDepartments', d, ['DeptSNo', 'DeptCode', 'DeptName', 'Prefix', 'Suffix'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfId').value = item.DeptId;
                    document.getElementById('btnClose').click();
                };
            });
        });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upMain" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>S.No.</td><td><asp:TextBox ID="txtDeptSNo" runat="server" /></td></tr>
                <tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" /></td></tr>
                <tr><td>Department</td><td><asp:TextBox ID="txtDeptName" runat="server" /></td></tr>
                <tr><td>Main Head</td><td><asp:DropDownList ID="ddlMainHead" runat="server" /></td></tr>
                <tr><td>Account</td><td><asp:DropDownList ID="ddlAccount" runat="server" /></td></tr>
                <tr><td>Bill Series</td><td><asp:DropDownList ID="ddlBillType" runat="server" /></td></tr>
                <tr><td>Start Counter</td><td><asp:TextBox ID="txtStartCounter" runat="server" /></td></tr>
                <tr><td>Counter Type</td><td>
                    <asp:DropDownList ID="ddlCounterType" runat="server">
                        <asp:ListItem Value="0">--Select--</asp:ListItem>
                        <asp:ListItem Value="Daily">Daily</asp:ListItem>
                        <asp:ListItem Value="Monthly">Monthly</asp:ListItem>
                        <asp:ListItem Value="Yearly">Yearly</asp:ListItem>
                        <asp:ListItem Value="Continuous">Continuous</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>Shift</td><td><asp:DropDownList ID="ddlShift" runat="server" /></td></tr>
                <tr><td>Prefix</td><td><asp:TextBox ID="txtPrefix" runat="server" /></td></tr>
                <tr><td>Suffix</td><td><asp:TextBox ID="txtSuffix" runat="server" /></td></tr>
                <tr><td>Custom</td><td><asp:DropDownList ID="ddlCustom" runat="server" /></td></tr>
                <tr><td>Type</td><td>
                    <asp:RadioButton ID="rbConsultancy" runat="server" GroupName="DeptType" Text="Consultancy" Checked="true" />
                    <asp:RadioButton ID="rbProcedure" runat="server" GroupName="DeptType" Text="Procedure" />
                    <asp:RadioButton ID="rbOPDProcedure" runat="server" GroupName="DeptType" Text="OPD Procedure" /></td></tr>
                <tr><td>Header</td><td><asp:TextBox ID="txtHeader" runat="server" TextMode="MultiLine" /></td></tr>
                <tr><td>Footer</td><td><asp:TextBox ID="txtFooter" runat="server" TextMode="MultiLine" /></td></tr>
                <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" /></td></tr>
            </table>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClientClick="return false;" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnClose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnClose_Click" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <input type="button" value="List" onclick="loadDepartments()" />
    <table id="tblDepartments"></table>
</asp:Content>

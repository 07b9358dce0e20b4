<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="UserProfile.aspx.cs" Inherits="ObneLix.Pages.Master.UserProfile" Title="User Profile" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function loadUsers() {
        ObneLix.call('GetUserListByUserRole', {}, function (d) {
            ObneLix.table('tblUsers', d, ['UserName', 'LoginName', 'Role', 'Mobile'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfUserID').value = item.UserId;
                    document.getElementById('btnClose').click();
                };
            });
        });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="hdfUserID" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>User name</td><td><asp:TextBox ID="txtUserName" runat="server" /></td></tr>
                <tr><td>Login name</td><td><asp:TextBox ID="txtLoginName" runat="server" /></td></tr>
                <tr><td>Password</td><td><asp:TextBox ID="txtPassword" runat="server" /></td></tr>
                <tr><td>Confirm password</td><td><asp:TextBox ID="txtConfirmPassword" runat="server" />
                    <asp:CompareValidator ID="ComparePassword" runat="server" ControlToValidate="txtConfirmPassword" ControlToCompare="txtPassword"
                        ErrorMessage="Passwords do not match" EnableClientScript="false" Display="Dynamic" /></td></tr>
                <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile" runat="server" />
                    <asp:RegularExpressionValidator ID="REVMobile2" runat="server" ControlToValidate="txtMobile" ValidationExpression="[0-9]{0,15}"
                        ErrorMessage="Mobile: digits only" EnableClientScript="false" Display="Dynamic" /></td></tr>
                <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" />
                    <asp:RegularExpressionValidator ID="REVEmail" runat="server" ControlToValidate="txtEmail" ValidationExpression="[^@\s]+@[^@\s]+"
                        ErrorMessage="Email is not valid" EnableClientScript="false" Display="Dynamic" /></td></tr>
                <tr><td>Role</td><td><asp:DropDownList ID="ddlRole" runat="server" /></td></tr>
                <tr><td>Remark</td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
                <tr><td>Lock</td><td><asp:CheckBox ID="chkIsLock" runat="server" /></td></tr>
            </table>
            <asp:ValidationSummary ID="ValidationSummary1" runat="server" EnableClientScript="false" />
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" CausesValidation="false" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnClose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnClose_Click" CausesValidation="false" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <input type="button" value="List" onclick="loadUsers()" />
    <table id="tblUsers"></table>
</asp:Content>

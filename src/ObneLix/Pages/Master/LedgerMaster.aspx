<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="LedgerMaster.aspx.cs" Inherits="ObneLix.Pages.Master.LedgerMaster" Title="Ledger Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The code-behind has no server logic: the screen shows its controls only. --%>
    <asp:HiddenField ID="HiddenField1" runat="server" />
    <table>
        <tr><td>Code</td><td><input id="txtCode" type="text" /></td><td>Name</td><td><input id="txtName" type="text" /></td></tr>
        <tr><td>Category</td><td><asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList></td>
            <td>Group</td><td><asp:DropDownList ID="ddlGroup" runat="server"></asp:DropDownList></td></tr>
        <tr><td>Nature</td><td><asp:DropDownList ID="ddlNature" runat="server"></asp:DropDownList></td>
            <td>Type</td><td><asp:DropDownList ID="ddlType" runat="server"><asp:ListItem>Credit</asp:ListItem><asp:ListItem>Cash</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server"></asp:DropDownList></td>
            <td>City</td><td><asp:DropDownList ID="ddlCity" runat="server"></asp:DropDownList></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server"></asp:DropDownList></td>
            <td>Lock</td><td><asp:CheckBox ID="chkIsLock" runat="server" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" />
    <input id="btnPrint" runat="server" type="button" value="Print" />
    <input id="btnDelete" runat="server" type="button" value="Delete" />
</asp:Content>

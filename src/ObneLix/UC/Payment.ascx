<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Payment.ascx.cs" Inherits="ObneLix.UC.Payment" %>
<fieldset id="divPayment">
    <legend>Cheque / card details</legend>
    Ref No <asp:TextBox ID="txtRefNo" runat="server" ClientIDMode="Static" />
    Ref Date (dd/MM/yyyy) <asp:TextBox ID="txtRefDate" runat="server" ClientIDMode="Static" />
    Bank <asp:DropDownList ID="ddlBank" runat="server" ClientIDMode="Static" />
    Branch <asp:TextBox ID="txtBranch" runat="server" ClientIDMode="Static" />
    Amount <asp:TextBox ID="txtRefAmount" runat="server" ClientIDMode="Static" Text="0" />
</fieldset>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ExtaDetails.ascx.cs" Inherits="ObneLix.UC.ExtaDetails" %>
<fieldset id="divExtaDetails">
    <legend>Discount / extra</legend>
    Total <asp:TextBox ID="txtTotalAmt" runat="server" ClientIDMode="Static" Text="0" />
    Extra by <asp:DropDownList ID="ddlExtraByID" runat="server" ClientIDMode="Static" />
    Extra <asp:TextBox ID="txtExtraAmt" runat="server" ClientIDMode="Static" Text="0" />
    Discount by <asp:DropDownList ID="ddlDisByID" runat="server" ClientIDMode="Static" />
    Disc % <asp:TextBox ID="txtDisPer" runat="server" ClientIDMode="Static" Text="0" />
    Disc <asp:TextBox ID="txtDisAmt" runat="server" ClientIDMode="Static" Text="0" />
</fieldset>

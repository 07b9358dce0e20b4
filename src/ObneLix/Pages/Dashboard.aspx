<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="ObneLix.Pages.Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Dashboard</h2>
    <asp:GridView ID="gvDashboard" runat="server" AutoGenerateColumns="true"></asp:GridView>
    <h3>Collection by department</h3>
    <asp:GridView ID="gvDoughnut" runat="server" AutoGenerateColumns="true"></asp:GridView>
</asp:Content>

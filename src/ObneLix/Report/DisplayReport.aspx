<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DisplayReport.aspx.cs" Inherits="ObneLix.Report.DisplayReport" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <h2><asp:Label ID="lblTitle" runat="server"></asp:Label></h2>
        <asp:Label ID="lblMessage" runat="server"></asp:Label>
        <asp:GridView ID="gvReport" runat="server" AutoGenerateColumns="true" EnableViewState="false" CellPadding="3"></asp:GridView>
        <p><input type="button" value="Print" onclick="window.print();" /></p>
    </form>
</body>
</html>

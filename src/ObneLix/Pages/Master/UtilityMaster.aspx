<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UtilityMaster.aspx.cs" Inherits="ObneLix.Pages.Master.UtilityMaster" %>
<!DOCTYPE html>
<html>
<head>
    <title>Utility Master</title>
    <link rel="stylesheet" href="<%= ResolveUrl("~/Scripts/lib/alertify.css") %>" />
    <script src="<%= ResolveUrl("~/Scripts/lib/alertify.js") %>"></script>
</head>
<body>
    <form id="form1" runat="server">
        <%-- Imports the sheets item$ and vendor$ of an Excel file (.xls/.xlsx) as items and vendors. The code-behind's
             fields show and Panel1 are typed as this namespace's Panel page class, so they stay plain HTML here. --%>
        <div id="show">
            Excel file <asp:FileUpload ID="file" runat="server" />
            <asp:Button ID="btnsave" runat="server" Text="Upload" OnClick="btnsave_Click" />
        </div>
        <div id="Panel1"></div>
    </form>
</body>
</html>

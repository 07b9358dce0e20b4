<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="ObneLix.Default" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>ObneLix :: Login</title>
    <link id="Link1" runat="server" rel="stylesheet" href="~/Scripts/lib/alertify.css" />
    <style>#Unauthorized { display: none; } #Unauthorized:target { display: block; }</style>
</head>
<body>
    <form id="Form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server"></asp:ScriptManager>
        <div id="Unauthorized">This copy of ObneLix is not registered: the login is closed.</div>
        <div>
            <label for="txtUserID">User ID</label>
            <asp:TextBox ID="txtUserID" runat="server"></asp:TextBox>
            <label for="txtPassword">Password</label>
            <asp:TextBox ID="txtPassword" runat="server" TextMode="Password"></asp:TextBox>
            <asp:Button ID="btnLogin" runat="server" Text="Login" OnClick="btnLogin_Click" />
            <asp:Label ID="lblLoginErrorMsg" runat="server"></asp:Label>
        </div>
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Helper.aspx.cs" Inherits="ObneLix.Helper" %>
<!DOCTYPE html>
<html>
<head><title>ObneLix :: Helper</title></head>
<body>
    <%-- Shared page methods: BindStates, BindCities, CheckRoleAuthority, GetServerDateTime, GetProID. --%>
</body>
</html>

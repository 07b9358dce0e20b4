<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Test1.aspx.cs" Inherits="ObneLix.Test1" Title="Room Lookup" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function loadRooms() {
        ObneLix.call('GetRoom', {}, function (d) { document.getElementById('tblRooms').innerHTML = d || ''; });
    }
    window.addEventListener('load', loadRooms);
</script>
<style>.designfill { background: #f3c6c6; } .designfree { background: #d4efd4; } .designgrd { font-weight: bold; }</style>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfOPDID" runat="server" ClientIDMode="Static" Value="0" />
    <p>Reg. No <asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /> UHID <asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" />
        Date <asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /> Time <asp:TextBox ID="txtTime" runat="server" ClientIDMode="Static" />
        <input type="button" value="Rooms" onclick="loadRooms()" /></p>
    <table id="tblRooms" border="1"></table>
</asp:Content>

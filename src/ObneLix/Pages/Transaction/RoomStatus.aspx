<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="RoomStatus.aspx.cs" Inherits="ObneLix.Pages.Transaction.RoomStatus" Title="Room Status" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function loadRooms() {
        ObneLix.call('GetRoom', { All: parseInt(document.getElementById('ddlRoomType').value, 10) }, function (d) {
            document.getElementById('tblRooms').innerHTML = d || '';
        });
    }
    function printRooms() {
        ObneLix.call('Print', { All: parseInt(document.getElementById('ddlRoomType').value, 10) }, ObneLix.print);
    }
    window.addEventListener('load', loadRooms);
</script>
<style>.designfill { background: #f3c6c6; } .designfree { background: #d4efd4; } .designgrd { font-weight: bold; }</style>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Rooms <asp:DropDownList ID="ddlRoomType" runat="server" ClientIDMode="Static" onchange="loadRooms()" />
        <input type="button" value="Show" onclick="loadRooms()" /> <input type="button" value="Print" onclick="printRooms()" /></p>
    <table id="tblRooms" border="1"></table>
</asp:Content>

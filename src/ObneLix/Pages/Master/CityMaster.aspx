<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="CityMaster.aspx.cs" Inherits="ObneLix.Pages.Master.CityMaster" Title="City Master" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function clearCity() { el('hdfid').value = 0; el('txtCity').value = ''; el('chkLock').checked = false; }
    function loadCities() {
        ObneLix.call('GetCityListByStateID', { id: parseInt(el('ddlState').value || '0', 10) }, function (d) {
            ObneLix.table('tblCities', d, ['CityName', 'IsLock'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { el('hdfid').value = item.CityID; el('txtCity').value = item.CityName; el('chkLock').checked = item.IsLock == 1; };
            });
        });
    }
    function saveCity() {
        var o = { CityID: parseInt(el('hdfid').value || '0', 10), CityName: el('txtCity').value, StateID: parseInt(el('ddlState').value || '0', 10), IsLock: el('chkLock').checked ? 1 : 0 };
        if (o.StateID == 0 || !o.CityName) { alertify.log('Select state and enter city.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.CityID, Code: o.CityName }, function (dup) {
            if (dup == 1) { alertify.log('City already exist.'); return; }
            ObneLix.call('Save', { obj: o }, function (r) { if (r && r.MsgID > 0) alertify.success(r.Msg); else alertify.error(r ? r.Msg : 'Error'); clearCity(); loadCities(); });
        });
    }
    function deleteCity() {
        var id = parseInt(el('hdfid').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearCity(); loadCities(); });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfid" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfisdelete" runat="server" ClientIDMode="Static" />
    <asp:HiddenField ID="hdfismodify" runat="server" ClientIDMode="Static" />
    <asp:HiddenField ID="hdfissave" runat="server" ClientIDMode="Static" />
    <table>
        <tr><td>State</td><td><asp:DropDownList ID="ddlState" runat="server" ClientIDMode="Static" onchange="clearCity();loadCities()"></asp:DropDownList></td></tr>
        <tr><td>City</td><td><input id="txtCity" type="text" maxlength="100" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveCity()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteCity()" />
    <input type="button" value="Clear" onclick="clearCity()" />
    <table id="tblCities"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Settings.aspx.cs" Inherits="ObneLix.Pages.Admin.Settings" Title="Settings" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function loadForms() {
        ObneLix.call('GetFormsList', {}, function (d) { ObneLix.fill('ddlForm', d, 'FormID', 'FormName', '--Select--'); });
    }
    function loadSettings() {
        el('hdfFormID').value = el('ddlForm').value;
        ObneLix.call('GetSettingListByID', { FormID: parseInt(el('hdfFormID').value, 10), ShowAll: parseInt(el('hdfShowColumn').value, 10) }, function (d) {
            ObneLix.table('tblSettings', d, ['SettingName', 'Value', 'DefaultValue'], function (s, tr) {
                var c = tr.cells[1]; c.textContent = '';
                var b = document.createElement('input'); b.type = 'checkbox'; b.checked = s.Value; c.appendChild(b);
                var t = document.createElement('input'); t.value = s.DefaultValue; tr.cells[2].textContent = ''; tr.cells[2].appendChild(t);
                var save = function () {
                    s.Value = b.checked; s.DefaultValue = t.value;
                    ObneLix.call('SaveSetting', { obj: s }, function (r) { alertify.log(r == '0' ? 'Some Error Occured' : r); });
                };
                b.onchange = save; t.onchange = save;
            });
        });
    }
    function showAll() {
        ObneLix.call('ShowAllSetting', { pas: el('txtPass').value }, function (ok) { el('hdfShowColumn').value = ok ? 1 : 0; if (!ok) alertify.log('Wrong password'); loadSettings(); });
    }
    function makeFY() {
        if (confirm('Make the new financial year?')) ObneLix.call('MakeFY', {}, function (ok) { if (ok) alertify.success('New financial year made'); else alertify.error('Some Error Occured'); });
    }
    window.addEventListener('load', loadForms);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfShowColumn" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfFormID" runat="server" ClientIDMode="Static" Value="0" />
    Form: <select id="ddlForm" onchange="loadSettings()"></select>
    Password: <input id="txtPass" type="password" /> <input type="button" value="Show all" onclick="showAll()" />
    <input type="button" value="New financial year" onclick="makeFY()" />
    <table id="tblSettings"></table>
</asp:Content>

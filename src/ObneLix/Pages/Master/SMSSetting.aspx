<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="SMSSetting.aspx.cs" Inherits="ObneLix.Pages.Master.SMSSetting" Title="SMS Setting" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var smsText = ['SenderID', 'APIUserName', 'APIPassword', 'URL', 'URLParameter', 'SuccessCode', 'PSplit'];
    var smsCheck = { IsDefault: 'chkDefault', IsFirmName: 'chkFirm', IsLock: 'chkLock' };
    function el(id) { return document.getElementById(id); }
    function showSetting(d) {
        if (!d) return;
        el('hdfId').value = d.SMSSettingID || 0;
        smsText.forEach(function (f) { el('txt' + f).value = d[f] || ''; });
        for (var c in smsCheck) el(smsCheck[c]).checked = d[c] == 1;
    }
    function clearSetting() { showSetting({ SMSSettingID: 0 }); }
    function showPassword() { el('txtAPIPassword').type = el('chkShow').checked ? 'text' : 'password'; }
    function saveSetting() {
        var o = { SMSSettingID: parseInt(el('hdfId').value || '0', 10) };
        smsText.forEach(function (f) { o[f] = el('txt' + f).value; });
        for (var c in smsCheck) o[c] = el(smsCheck[c]).checked ? 1 : 0;
        if (!o.SenderID || !o.URL) { alertify.log('Enter sender ID and URL.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.SMSSettingID, SenderID: o.SenderID }, function (dup) {
            if (dup == 1) { alertify.log('Sender ID already exist.'); return; }
            ObneLix.call('Save', { obj: o }, function (r) { if (r && r.MsgID > 0) alertify.success(r.Msg); else alertify.error(r ? r.Msg : 'Error'); clearSetting(); loadSettings(); });
        });
    }
    function deleteSetting() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearSetting(); loadSettings(); });
    }
    function loadSettings() {
        ObneLix.call('GetList', {}, function (d) {
            ObneLix.table('tblSettings', d, ['SenderID', 'URL', 'IsDefault', 'IsLock'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetById', { id: item.SMSSettingID }, showSetting); };
            });
        });
    }
    window.addEventListener('load', loadSettings);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Sender ID</td><td><input id="txtSenderID" type="text" /></td></tr>
        <tr><td>API user</td><td><input id="txtAPIUserName" type="text" /></td></tr>
        <tr><td>API password</td><td><input id="txtAPIPassword" type="password" /> <asp:CheckBox ID="chkShow" runat="server" ClientIDMode="Static" Text="Show" onclick="showPassword()" /></td></tr>
        <tr><td>URL</td><td><input id="txtURL" type="text" size="60" /></td></tr>
        <tr><td>URL parameters</td><td><input id="txtURLParameter" type="text" size="60" /></td></tr>
        <tr><td>Success code</td><td><input id="txtSuccessCode" type="text" /></td></tr>
        <tr><td>Split</td><td><input id="txtPSplit" type="text" /></td></tr>
        <tr><td>Default sender</td><td><asp:CheckBox ID="chkDefault" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Firm name in SMS</td><td><asp:CheckBox ID="chkFirm" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveSetting()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteSetting()" />
    <input type="button" value="Clear" onclick="clearSetting()" />
    <table id="tblSettings"></table>
</asp:Content>

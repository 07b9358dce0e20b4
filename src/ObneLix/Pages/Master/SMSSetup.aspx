<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="SMSSetup.aspx.cs" Inherits="ObneLix.Pages.Master.SMSSetup" Title="SMS Setup" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function showSetup(d) {
        if (!d) return;
        el('hdfId').value = d.SMSSetupID || 0;
        if (d.SMSType) el('ddlSMSType').value = d.SMSType;
        if (d.SMSTo) el('ddlSMSTo').value = d.SMSTo;
        el('txtPrefix').value = d.Prefix || '';
        el('txtBody').value = d.Body || '';
        el('txtSuffix').value = d.Suffix || '';
        el('chkLock').checked = d.IsLock == 1;
    }
    function clearSetup() { showSetup({ SMSSetupID: 0 }); }
    function saveSetup() {
        var o = { SMSSetupID: parseInt(el('hdfId').value || '0', 10), SMSType: el('ddlSMSType').value, SMSTo: el('ddlSMSTo').value,
            Prefix: el('txtPrefix').value, Body: el('txtBody').value, Suffix: el('txtSuffix').value, IsLock: el('chkLock').checked ? 1 : 0 };
        if (!o.Body) { alertify.log('Enter the message.'); return; }
        ObneLix.call('CheckIsExist', { SMSSetupID: o.SMSSetupID, SMSType: o.SMSType, SMSTo: o.SMSTo }, function (dup) {
            if (dup) { alertify.log('This SMS type is already set up for this recipient.'); return; }
            ObneLix.call('Save', { obj: o }, function (r) { if (r && r.MsgID > 0) alertify.success(r.Msg); else alertify.error(r ? r.Msg : 'Error'); clearSetup(); loadSetups(); });
        });
    }
    function deleteSetup() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearSetup(); loadSetups(); });
    }
    function loadSetups() {
        ObneLix.call('GetList', {}, function (d) {
            ObneLix.table('tblSetups', d, ['SMSType', 'SMSTo', 'Body', 'IsLock'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetById', { id: item.SMSSetupID }, showSetup); };
            });
        });
    }
    window.addEventListener('load', loadSetups);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>SMS type</td><td><asp:DropDownList ID="ddlSMSType" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>SMS to</td><td><asp:DropDownList ID="ddlSMSTo" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Prefix</td><td><input id="txtPrefix" type="text" /></td></tr>
        <tr><td>Message</td><td><textarea id="txtBody" rows="4" cols="60"></textarea></td></tr>
        <tr><td>Suffix</td><td><input id="txtSuffix" type="text" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveSetup()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteSetup()" />
    <input type="button" value="Clear" onclick="clearSetup()" />
    <table id="tblSetups"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="EmailSetup.aspx.cs" Inherits="ObneLix.Pages.Master.EmailSetup" Title="Email Setup" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var mailText = ['EmailFor', 'ID', 'EmailID', 'Password', 'SMTP', 'Port', 'Signature', 'Designation', 'RegNo', 'Authority', 'Report', 'Header', 'Footer'];
    var mailCheck = { PrintOnEach: 'chkPrintOnEach', PrintOnLast: 'chkPrintOnLast', IsDefault: 'chkDefault', IsLock: 'chkLock' };
    function el(id) { return document.getElementById(id); }
    function showMail(d) {
        if (!d) return;
        el('hdfId').value = d.EmailSetupID || 0;
        mailText.forEach(function (f) { el('txt' + f).value = d[f] == null ? '' : d[f]; });
        if (!d.EmailFor) el('txtEmailFor').value = 'Owner';
        for (var c in mailCheck) el(mailCheck[c]).checked = d[c] == 1;
    }
    function clearMail() { showMail({ EmailSetupID: 0, ID: 0 }); }
    function showPassword() { el('txtPassword').type = el('chkShow').checked ? 'text' : 'password'; }
    function saveMail() {
        var o = { EmailSetupID: parseInt(el('hdfId').value || '0', 10), UpdateSignFile: 0 };
        mailText.forEach(function (f) { o[f] = el('txt' + f).value; });
        o.ID = parseInt(o.ID || '0', 10);
        for (var c in mailCheck) o[c] = el(mailCheck[c]).checked ? 1 : 0;
        if (!o.EmailID || !o.SMTP) { alertify.log('Enter email ID and SMTP.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.EmailSetupID, EmailFor: o.EmailFor }, function (dup) {
            if (dup == 1) { alertify.log('Setup for ' + o.EmailFor + ' already exist.'); return; }
            ObneLix.call('Save', { obj: o }, function (r) { if (r && r.MsgID > 0) alertify.success(r.Msg); else alertify.error(r ? r.Msg : 'Error'); clearMail(); loadMails(); });
        });
    }
    function deleteMail() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearMail(); loadMails(); });
    }
    function loadMails() {
        ObneLix.call('GetList', {}, function (d) {
            ObneLix.table('tblMails', d, ['EmailFor', 'ID', 'EmailID', 'SMTP', 'Port', 'IsDefault'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetById', { id: item.EmailSetupID }, showMail); };
            });
        });
    }
    window.addEventListener('load', loadMails);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Email for</td><td><select id="txtEmailFor"><option>Owner</option><option>Doctor</option><option>Centre</option></select>
            ID <input id="txtID" type="text" value="0" size="4" /></td></tr>
        <tr><td>Email ID</td><td><input id="txtEmailID" type="text" /></td></tr>
        <tr><td>Password</td><td><input id="txtPassword" type="password" /> <asp:CheckBox ID="chkShow" runat="server" ClientIDMode="Static" Text="Show" onclick="showPassword()" /></td></tr>
        <tr><td>SMTP / Port</td><td><input id="txtSMTP" type="text" /> <input id="txtPort" type="text" size="5" /></td></tr>
        <tr><td>Signature</td><td><input id="txtSignature" type="text" /></td></tr>
        <tr><td>Designation</td><td><input id="txtDesignation" type="text" /></td></tr>
        <tr><td>Reg. no.</td><td><input id="txtRegNo" type="text" /></td></tr>
        <tr><td>Authority</td><td><input id="txtAuthority" type="text" /></td></tr>
        <tr><td>Report</td><td><input id="txtReport" type="text" /></td></tr>
        <tr><td>Header</td><td><textarea id="txtHeader"></textarea></td></tr>
        <tr><td>Footer</td><td><textarea id="txtFooter"></textarea></td></tr>
        <tr><td>Print</td><td><input id="chkPrintOnEach" type="checkbox" /> on each page <input id="chkPrintOnLast" type="checkbox" /> on last page</td></tr>
        <tr><td>Default</td><td><asp:CheckBox ID="chkDefault" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveMail()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteMail()" />
    <input type="button" value="Clear" onclick="clearMail()" />
    <table id="tblMails"></table>
</asp:Content>

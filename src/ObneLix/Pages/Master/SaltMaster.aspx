<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="SaltMaster.aspx.cs" Inherits="ObneLix.Pages.Master.SaltMaster" Title="Salt Master" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var saltText = ['Salt', 'Indication', 'Dosage', 'SideEffects', 'Precautions', 'Drug', 'Remark'];
    var saltSelect = { Narcotic: 'ddlNarcotic', ScheduleH: 'ddlSchedule', ScheduleH1: 'ddlScheduleh1' };
    function el(id) { return document.getElementById(id); }
    function showSalt(d) {
        if (!d) return;
        el('hdfSaltID').value = d.SaltID || 0;
        saltText.forEach(function (f) { el('txt' + f).value = d[f] || ''; });
        for (var k in saltSelect) el(saltSelect[k]).value = d[k] || 'No';
        el('chkSaltLock').checked = !!d.IsLock;
    }
    function clearSalt() { showSalt({ SaltID: 0 }); }
    function saveSalt() {
        var o = { SaltID: parseInt(el('hdfSaltID').value || '0', 10), IsLock: el('chkSaltLock').checked };
        saltText.forEach(function (f) { o[f] = el('txt' + f).value; });
        for (var k in saltSelect) o[k] = el(saltSelect[k]).value;
        if (!o.Salt) { alertify.log('Enter salt.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.SaltID, Code: o.Salt }, function (dup) {
            if (dup == '1') { alertify.log('Salt already exist.'); return; }
            ObneLix.call('SaveSalt', { obj: o }, function (r) { if (r && r.MsgID > 0) alertify.success(r.Msg); else alertify.error(r ? r.Msg : 'Error'); clearSalt(); loadSalts(); });
        });
    }
    function byCode() { ObneLix.call('GetSaltByCode', { Code: el('txtSalt').value }, function (d) { if (d && d.SaltID) showSalt(d); }); }
    function deleteSalt() {
        var id = parseInt(el('hdfSaltID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('DeleteSalt', { SaltID: id }, function (r) { alertify.log(r); clearSalt(); loadSalts(); });
    }
    function printSalt() {
        ObneLix.call('Print', { ID: parseInt(el('hdfSaltID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select salt'); });
    }
    function loadSalts() {
        ObneLix.call('GetSaltMaster', {}, function (d) {
            ObneLix.table('tblSalts', d, ['Salt', 'Drug', 'Narcotic', 'ScheduleH', 'ScheduleH1'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetSaltById', { SaltID: item.SaltID }, showSalt); };
            });
        });
    }
    window.addEventListener('load', loadSalts);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfSaltID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Salt</td><td><input id="txtSalt" type="text" onchange="byCode()" /></td></tr>
        <tr><td>Drug</td><td><input id="txtDrug" type="text" /></td></tr>
        <tr><td>Indication</td><td><textarea id="txtIndication"></textarea></td></tr>
        <tr><td>Dosage</td><td><textarea id="txtDosage"></textarea></td></tr>
        <tr><td>Side effects</td><td><textarea id="txtSideEffects"></textarea></td></tr>
        <tr><td>Precautions</td><td><textarea id="txtPrecautions"></textarea></td></tr>
        <tr><td>Narcotic</td><td><asp:DropDownList ID="ddlNarcotic" runat="server" ClientIDMode="Static"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Schedule H</td><td><asp:DropDownList ID="ddlSchedule" runat="server" ClientIDMode="Static"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Schedule H1</td><td><asp:DropDownList ID="ddlScheduleh1" runat="server" ClientIDMode="Static"><asp:ListItem>No</asp:ListItem><asp:ListItem>Yes</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Remark</td><td><input id="txtRemark" type="text" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkSaltLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveSalt()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printSalt()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteSalt()" />
    <input type="button" value="Clear" onclick="clearSalt()" />
    <table id="tblSalts"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Compliment.aspx.cs" Inherits="ObneLix.Pages.Master.Compliment" Title="Compliment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function showComp(d) {
        if (!d) return;
        el('hdfComplimentId').value = d.ComplimentID || 0;
        el('txtCompliment').value = d.CompCategory || '';
        el('ddlType').value = d.CompType || '--Select--';
        el('txtValue').value = d.CompValue || 0;
        el('chkIsLock').checked = !!d.IsLock;
    }
    function clearComp() { showComp({ ComplimentID: 0 }); }
    function saveComp() {
        var o = { ComplimentID: parseInt(el('hdfComplimentId').value || '0', 10), CompCategory: el('txtCompliment').value,
            CompType: el('ddlType').value, CompValue: parseFloat(el('txtValue').value || '0'), IsLock: el('chkIsLock').checked };
        if (!o.CompCategory || o.CompType == '--Select--') { alertify.log('Enter compliment and type.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.ComplimentID, Compliment: o.CompCategory }, function (dup) {
            if (dup == '1') { alertify.log('Compliment already exist.'); return; }
            ObneLix.call('SaveComp', { obj: o }, function (r) { alertify.log(r); clearComp(); loadComps(); });
        });
    }
    function byName() {
        ObneLix.call('GetComplimentIDByCompliment', { Compliment: el('txtCompliment').value }, function (id) {
            if (id != '0') ObneLix.call('GetComplimentById', { ComplementID: parseInt(id, 10) }, showComp);
        });
    }
    function deleteComp() {
        var id = parseInt(el('hdfComplimentId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { ComplementID: id }, function (r) {
            alertify.log(r == 'FALSE' ? 'Compliment is in use.' : r); clearComp(); loadComps();
        });
    }
    function printComp() {
        ObneLix.call('Print', { ID: parseInt(el('hdfComplimentId').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select compliment'); });
    }
    function loadComps() {
        ObneLix.call('GetComplimentList', {}, function (d) {
            ObneLix.table('tblComps', d, ['CompCategory', 'CompType', 'CompValue'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetComplimentById', { ComplementID: item.ComplimentID }, showComp); };
            });
        });
    }
    window.addEventListener('load', loadComps);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server">
        <ContentTemplate>
            <asp:HiddenField ID="hdfComplimentId" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>Compliment</td><td><asp:TextBox ID="txtCompliment" runat="server" ClientIDMode="Static" onchange="byName()"></asp:TextBox></td></tr>
                <tr><td>Type</td><td><asp:DropDownList ID="ddlType" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
                <tr><td>Value</td><td><asp:TextBox ID="txtValue" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
                <tr><td>Lock</td><td><asp:CheckBox ID="chkIsLock" runat="server" ClientIDMode="Static" /></td></tr>
            </table>
            <input id="btnSave" runat="server" type="button" value="Save" onclick="saveComp()" />
            <input id="btnPrint" runat="server" type="button" value="Print" onclick="printComp()" />
            <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteComp()" />
            <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="clearComp();return false;" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <table id="tblComps"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="RoleAuthority.aspx.cs" Inherits="ObneLix.Pages.Admin.RoleAuthority" Title="Role Authority" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var rights = ['CanBrowse', 'CanAdd', 'CanModify', 'CanDelete', 'CanPrint'];
    function el(id) { return document.getElementById(id); }
    function roleId() { return parseInt(el('ddlRole').value || '0', 10); }
    function roleChanged() {
        ObneLix.call('SessionEmpty', { RoleID: roleId() }, function (r) { el('btnSave').value = r; loadModules(); el('tblForms').innerHTML = ''; });
    }
    function loadModules() {
        ObneLix.call('FillModuleGrid', {}, function (d) {
            ObneLix.table('tblModules', d, ['FormName'], function (m, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { el('hdfParentFormID').value = m.FormID; loadForms(); };
                rights.forEach(function (t) {
                    var b = document.createElement('input'); b.type = 'checkbox'; b.title = t + ' (all forms of the module)';
                    b.onclick = function (e) {
                        e.stopPropagation(); el('hdfParentFormID').value = m.FormID; // the rights list must be loaded before UpdateList can change it
                        ObneLix.call('FillFormGrid', { ParentFormID: m.FormID, RoleID: roleId() }, function () {
                            ObneLix.call('UpdateList', { ParentFormID: m.FormID, FormID: 0, Tag: t, TagVal: b.checked }, loadForms); });
                    };
                    tr.insertCell(-1).appendChild(b);
                });
            });
        });
    }
    function loadForms() {
        var parent = parseInt(el('hdfParentFormID').value || '0', 10);
        if (!parent || !roleId()) return;
        ObneLix.call('FillFormGrid', { ParentFormID: parent, RoleID: roleId() }, function (d) {
            ObneLix.table('tblForms', d, ['FormName'].concat(rights), function (f, tr) {
                rights.forEach(function (t, i) {
                    var c = tr.cells[i + 1]; c.textContent = '';
                    var b = document.createElement('input'); b.type = 'checkbox'; b.checked = !!f[t];
                    b.onclick = function () { ObneLix.call('UpdateList', { ParentFormID: parent, FormID: f.FormID, Tag: t, TagVal: b.checked }); };
                    c.appendChild(b);
                });
            });
        });
    }
    function saveRights() {
        if (!roleId()) { alertify.log('Select role'); return; }
        ObneLix.call('SaveData', { RoleID: roleId() }, function (r) { if (r == 1) { alertify.success('Saved'); roleChanged(); } else alertify.error('Not saved'); });
    }
    function deleteRights() {
        if (roleId() && confirm('Delete the rights of this role?')) ObneLix.call('Delete', { RoleID: roleId() }, function (r) { alertify.log(r); roleChanged(); });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    Role: <asp:DropDownList ID="ddlRole" runat="server" ClientIDMode="Static" onchange="roleChanged()" />
    <asp:HiddenField ID="hdfParentFormID" runat="server" ClientIDMode="Static" Value="0" />
    <table id="tblModules"></table>
    <table id="tblForms"></table>
    <input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="saveRights()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteRights()" />
</asp:Content>

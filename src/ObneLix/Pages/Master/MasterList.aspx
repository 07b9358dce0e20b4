<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="MasterList.aspx.cs" Inherits="ObneLix.Pages.Master.MasterList" Title="Master List" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function clearDetail() { el('hdfMasterDetailId').value = 0; el('txtValue').value = ''; el('chkLock').checked = false; }
    function loadMasters() {
        ObneLix.call('GetMasterList', {}, function (d) { ObneLix.fill('lstMain', d, 'MasterListingID', 'Field'); });
    }
    function loadDetails() {
        el('hdfMasterListId').value = el('lstMain').value;
        clearDetail();
        ObneLix.call('GetMasterDetailList', { MasterListingId: parseInt(el('lstMain').value || '0', 10) }, function (d) {
            ObneLix.fill('lstDetail', d, 'MasterDetailID', 'FieldValue');
        });
    }
    function fillDetail() {
        ObneLix.call('FillDetails', { MasterDetailID: parseInt(el('lstDetail').value || '0', 10) }, function (d) {
            if (!d) return;
            el('hdfMasterDetailId').value = d.MasterDetailID; el('txtValue').value = d.FieldValue; el('chkLock').checked = !!d.IsLock;
        });
    }
    function saveDetail() {
        var o = { MasterDetailID: parseInt(el('hdfMasterDetailId').value || '0', 10), MasterListingID: parseInt(el('hdfMasterListId').value || '0', 10),
            FieldValue: el('txtValue').value, IsLock: el('chkLock').checked };
        if (o.MasterListingID == 0 || !o.FieldValue) { alertify.log('Select a list and enter a value.'); return; }
        ObneLix.call('SaveData', { obj: o }, function (r) { if (r == 1) alertify.success('Saved'); else alertify.error('Some Error Occured'); loadDetails(); });
    }
    function deleteDetail() {
        var id = parseInt(el('hdfMasterDetailId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { MasterDetailId: id }, function (r) { alertify.log(r == 1 ? 'Delete Successfully' : 'Some Error Occured'); loadDetails(); });
    }
    window.addEventListener('load', loadMasters);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfMasterListId" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfMasterDetailId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td><asp:ListBox ID="lstMain" runat="server" ClientIDMode="Static" Rows="15" onchange="loadDetails()"></asp:ListBox></td>
            <td><asp:ListBox ID="lstDetail" runat="server" ClientIDMode="Static" Rows="15" onchange="fillDetail()"></asp:ListBox></td>
            <td>Value <input id="txtValue" type="text" /><br />
                Lock <asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /><br />
                <input id="btnSave" runat="server" type="button" value="Save" onclick="saveDetail()" />
                <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteDetail()" />
                <input type="button" value="New" onclick="clearDetail()" /></td></tr>
    </table>
</asp:Content>

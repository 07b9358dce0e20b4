<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Panel.aspx.cs" Inherits="ObneLix.Pages.Master.Panel" Title="Panel" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // Text fields: BOPanel property -> textbox.
    var panelText = { PanelCode: 'txtCode', PanelName: 'txtName', Company: 'txtCompany', Address: 'txtAddress', Phone1: 'txtPhone1',
        Phone2: 'txtPhone2', Mobile1: 'txtMobile1', Mobile2: 'txtMobile2', Fax1: 'txtFax1', Fax2: 'txtFax2', Tollfree1: 'txtTollFree1',
        Tollfree2: 'txtTollFree2', Email: 'txtEmail', HospitalID: 'txtHospitalID', RoomNo: 'txtRoomNo' };
    function el(id) { return document.getElementById(id); }
    function showPanel(d) {
        if (!d) return;
        el('hdfPanelID').value = d.PanelId || 0;
        for (var k in panelText) el(panelText[k]).value = d[k] || '';
        el('ddlTarrif').value = d.TarrifRateID || '0';
        el('RadioButton1').checked = !!d.IsMasterRateList;
        el('RadioButton2').checked = !d.IsMasterRateList;
        el('chkLock').checked = !!d.IsLock;
    }
    function clearPanel() { showPanel({ PanelId: 0 }); }
    function savePanel() {
        var o = { PanelId: parseInt(el('hdfPanelID').value || '0', 10), TarrifRateID: el('ddlTarrif').value,
            IsMasterRateList: el('RadioButton1').checked, IsLock: el('chkLock').checked };
        for (var k in panelText) o[k] = el(panelText[k]).value;
        if (!o.PanelCode || !o.PanelName) { alertify.log('Enter code and name.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.PanelId, Code: o.PanelCode }, function (dup) {
            if (dup == '1') { alertify.log('Code already exist.'); return; }
            ObneLix.call('SavePanel', { obj: o }, function (r) { alertify.log(r); clearPanel(); loadPanels(); });
        });
    }
    function byCode() {
        ObneLix.call('GetPanelIDByCode', { Code: el('txtCode').value }, function (id) {
            if (id != '0') ObneLix.call('GetPanelById', { PanelId: parseInt(id, 10) }, showPanel);
        });
    }
    function deletePanel() {
        var id = parseInt(el('hdfPanelID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { PanelId: id }, function (r) {
            alertify.log(r == 'FALSE' ? 'Panel is in use.' : r); clearPanel(); loadPanels();
        });
    }
    function printPanel() {
        ObneLix.call('Print', { ID: parseInt(el('hdfPanelID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select panel'); });
    }
    function loadPanels() {
        ObneLix.call('GetPanelList', {}, function (d) {
            var keep = el('ddlTarrif').value;
            ObneLix.fill('ddlTarrif', d, 'PanelId', 'PanelName', '--Master rate--');
            el('ddlTarrif').value = keep || '0';
            ObneLix.table('tblPanels', d, ['PanelCode', 'PanelName', 'Company', 'Mobile1'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetPanelById', { PanelId: item.PanelId }, showPanel); };
            });
        });
    }
    window.addEventListener('load', loadPanels);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfPanelID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" ClientIDMode="Static" onchange="byCode()"></asp:TextBox></td>
            <td>Name</td><td><asp:TextBox ID="txtName" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Company</td><td><asp:TextBox ID="txtCompany" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Phone</td><td><asp:TextBox ID="txtPhone1" runat="server" ClientIDMode="Static"></asp:TextBox> <asp:TextBox ID="txtPhone2" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td>Mobile</td><td><asp:TextBox ID="txtMobile1" runat="server" ClientIDMode="Static"></asp:TextBox> <asp:TextBox ID="txtMobile2" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Fax</td><td><asp:TextBox ID="txtFax1" runat="server" ClientIDMode="Static"></asp:TextBox> <asp:TextBox ID="txtFax2" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td>Toll free</td><td><asp:TextBox ID="txtTollFree1" runat="server" ClientIDMode="Static"></asp:TextBox> <asp:TextBox ID="txtTollFree2" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td>Hospital ID</td><td><asp:TextBox ID="txtHospitalID" runat="server" ClientIDMode="Static"></asp:TextBox></td></tr>
        <tr><td>Room no.</td><td><asp:TextBox ID="txtRoomNo" runat="server" ClientIDMode="Static"></asp:TextBox></td>
            <td>Tariff of</td><td><asp:DropDownList ID="ddlTarrif" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Rate list</td><td colspan="3"><asp:RadioButton ID="RadioButton1" runat="server" ClientIDMode="Static" GroupName="rate" Text="Master rate list" />
            <asp:RadioButton ID="RadioButton2" runat="server" ClientIDMode="Static" GroupName="rate" Text="Own rate list" Checked="true" /></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="savePanel()" />
    <input id="btnRefresh" runat="server" type="button" value="Refresh" onclick="clearPanel();loadPanels()" />
    <input id="btnSearch" runat="server" type="button" value="Search" onclick="byCode()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printPanel()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deletePanel()" />
    <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="clearPanel();return false;" />
    <table id="tblPanels"></table>
</asp:Content>

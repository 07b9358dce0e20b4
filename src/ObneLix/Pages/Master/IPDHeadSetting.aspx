<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="IPDHeadSetting.aspx.cs" Inherits="ObneLix.Pages.Master.IPDHeadSetting" Title="IPD Head Setting" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    var hsText = { HeadSNO: 'txtSNo', Head: 'txtHead', HeadCaption: 'txtCaption', DrSharePer: 'txtDPer', DrShareVal: 'txtDValue',
        HSharePer: 'txtHPer', HShareVal: 'txtHValue', Rate: 'txtRate', AutoTime: 'txtATime' };
    var hsSelect = { MainHead: 'ddlMainHead', HeadType: 'ddlHeadType', HeadTable: 'ddlHeadTable' };
    var hsCheck = { IsShowONBill: 'chkShow', IsShowOnWard: 'chkShowOnWard', IsAutoApply: 'chkAuto', IsLock: 'chkLock', IsMain: 'chkMain' };
    function showHead(d) {
        if (!d) return;
        el('hdfHeadSettingID').value = d.HeadSettingID || 0;
        for (var k in hsText) el(hsText[k]).value = d[k] == null ? '' : d[k];
        for (var s in hsSelect) el(hsSelect[s]).value = d[s] || '--Select--';
        for (var c in hsCheck) el(hsCheck[c]).checked = !!d[c];
    }
    function clearHead() {
        showHead({ HeadSettingID: 0 });
        ObneLix.call('GetMaxSno', {}, function (d) { el('txtSNo').value = d[0]; });
    }
    function saveHead() {
        var o = { HeadSettingID: parseInt(el('hdfHeadSettingID').value || '0', 10) };
        for (var k in hsText) o[k] = el(hsText[k]).value;
        ['HeadSNO', 'DrSharePer', 'DrShareVal', 'HSharePer', 'HShareVal', 'Rate'].forEach(function (f) { o[f] = parseFloat(o[f] || '0'); });
        for (var s in hsSelect) o[s] = el(hsSelect[s]).value;
        for (var c in hsCheck) o[c] = el(hsCheck[c]).checked;
        if (!o.Head) { alertify.log('Head is required.'); return; }
        ObneLix.call('CheckSnoexists', { ID: o.HeadSettingID, HeadSNO: String(o.HeadSNO) }, function (r) {
            if (r == 'True') { alertify.log('S.No. already exist.'); return; }
            ObneLix.call('CheckHeadAccType', { ID: o.HeadSettingID, Head: o.Head, HeadType: o.HeadType }, function (r2) {
                if (r2 == '1') { alertify.log('Head already exist.'); return; }
                var save = function () { ObneLix.call('SaveIPDHeadSetting', { obj: o }, function (m) { alertify.log(m); clearHead(); loadHeads(); }); };
                if (o.IsMain) ObneLix.call('checkMain', { ID: o.HeadSettingID, HeadTable: o.HeadTable }, function (r3) {
                    if (r3 == 'True') alertify.log('Head table already used.'); else save();
                }); else save();
            });
        });
    }
    function deleteHead() {
        var id = parseInt(el('hdfHeadSettingID').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { HeadSettingID: id }, function (r) { alertify.log(r); clearHead(); loadHeads(); });
    }
    function printHead() {
        ObneLix.call('Print', { ID: parseInt(el('hdfHeadSettingID').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select head'); });
    }
    function loadHeads() {
        ObneLix.call('GetHeadSettingList', {}, function (d) {
            ObneLix.table('tblHeads', d, ['HeadSNO', 'HeadType', 'MainHead', 'Head', 'Rate'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetHeadSettingById', { HeadSettingID: item.HeadSettingID }, showHead); };
            });
        });
    }
    window.addEventListener('load', function () { clearHead(); loadHeads(); });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfHeadSettingID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>S.No.</td><td><asp:TextBox ID="txtSNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Head Type</td><td><asp:DropDownList ID="ddlHeadType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Main Head</td><td><asp:DropDownList ID="ddlMainHead" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Head</td><td><asp:TextBox ID="txtHead" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Caption</td><td><asp:TextBox ID="txtCaption" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Head Table</td><td><asp:DropDownList ID="ddlHeadTable" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Rate</td><td><asp:TextBox ID="txtRate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Doctor share % / value</td><td><asp:TextBox ID="txtDPer" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtDValue" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Hospital share % / value</td><td><asp:TextBox ID="txtHPer" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtHValue" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Auto apply at (HH:mm)</td><td><asp:CheckBox ID="chkAuto" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtATime" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkShow" runat="server" ClientIDMode="Static" Text="Show on bill" />
            <asp:CheckBox ID="chkShowOnWard" runat="server" ClientIDMode="Static" Text="Show on ward" />
            <asp:CheckBox ID="chkMain" runat="server" ClientIDMode="Static" Text="Main" />
            <asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
    </table>
    <input type="button" value="Save" onclick="saveHead()" />
    <input type="button" value="Refresh" onclick="clearHead()" />
    <input type="button" value="Delete" onclick="deleteHead()" />
    <input type="button" value="Print" onclick="printHead()" />
    <asp:Button ID="btnCLose" runat="server" Text="Close" OnClientClick="clearHead(); return false;" />
    <table id="tblHeads"></table>
</asp:Content>

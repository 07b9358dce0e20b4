<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="InvestigationGroup.aspx.cs" Inherits="ObneLix.Pages.Master.InvestigationGroup" Title="Investigation Group" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function groupObj() {
        return {
            GroupID: parseInt(ObneLix.val('hdfGroupID') || '0', 10),
            GroupName: ObneLix.val('txtName'),
            GroupSNo: parseInt(ObneLix.val('txtSNo') || '0', 10),
            DeptID: parseInt(ObneLix.val('ddlDepartment') || '0', 10),
            GroupType: ObneLix.val('ddlGroupType'),
            SampleRequired: parseInt(ObneLix.val('ddlSampleRequired') || '0', 10),
            ResultType: ObneLix.val('ddlResultType'),
            IsLock: document.getElementById('chkLock').checked
        };
    }
    function refreshGroup() {
        ObneLix.val('hdfGroupID', '0'); ObneLix.val('txtName', ''); document.getElementById('chkLock').checked = false;
        ObneLix.call('BindComboBox', { BindFor: 'ddlDepartment' }, function (d) { ObneLix.fill('ddlDepartment', d, 'DeptId', 'DeptCode'); });
        ObneLix.call('GetMaxSno', {}, function (d) { ObneLix.val('txtSNo', d[0]); });
        document.getElementById('tblTests').innerHTML = '';
    }
    function loadGroups() {
        ObneLix.call('GetTestGroupList', {}, function (d) {
            ObneLix.table('tblGroups', d, ['GroupSNo', 'GroupName', 'ResultType', 'IsLock'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { loadGroup(item.GroupID); };
            });
        });
    }
    function loadGroup(id) {
        ObneLix.call('GetGroupById', { GroupID: id }, function (g) {
            ObneLix.val('hdfGroupID', g.GroupID); ObneLix.val('txtName', g.GroupName); ObneLix.val('txtSNo', g.GroupSNo);
            ObneLix.val('ddlDepartment', g.DeptID); ObneLix.val('ddlGroupType', g.GroupType);
            ObneLix.val('ddlSampleRequired', g.SampleRequired); ObneLix.val('ddlResultType', g.ResultType);
            document.getElementById('chkLock').checked = g.IsLock;
            document.getElementById('btnSave').style.display = g.CanModify ? '' : 'none';
            loadTests(id);
        });
    }
    function loadTests(id) {
        ObneLix.call('GetTestListByGroupId', { GroupID: id }, function (d) {
            ObneLix.table('tblTests', d, ['PrintSNo', 'TestCode', 'TestName', 'Rate']);
        });
    }
    function saveGroup() {
        var o = groupObj();
        if (o.GroupName.trim() === '') { alertify.log('Group Name is required'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.GroupID, GroupName: o.GroupName }, function (r) {
            if (r === '1') { alertify.log('Group Name already exists'); return; }
            ObneLix.call('SaveGroupTest', { obj: o }, function (m) { alertify.success(m); refreshGroup(); loadGroups(); });
        });
    }
    function deleteGroup() {
        var id = parseInt(ObneLix.val('hdfGroupID') || '0', 10);
        if (id <= 0 || !confirm('Delete?')) return;
        ObneLix.call('Delete', { GroupID: id }, function (m) {
            if (m === 'FALSE') alertify.error('Group is in use'); else { alertify.success(m); refreshGroup(); loadGroups(); }
        });
    }
    function arrangeSNo() {
        var id = parseInt(ObneLix.val('hdfGroupID') || '0', 10);
        if (id > 0) ObneLix.call('UpdateTestSNo', { GroupID: id }, function (m) { alertify.success(m); loadTests(id); });
    }
    function printGroup() {
        ObneLix.call('Print', { ID: parseInt(ObneLix.val('hdfGroupID') || '0', 10) }, function (u) { if (u !== 'Error') ObneLix.print(u); });
    }
    window.addEventListener('load', function () { ObneLix.call('GetMaxSno', {}, function (d) { ObneLix.val('txtSNo', d[0]); }); loadGroups(); });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfGroupID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>S.No.</td><td><asp:TextBox ID="txtSNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Group Name</td><td><asp:TextBox ID="txtName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Group Type</td><td>
            <asp:DropDownList ID="ddlGroupType" runat="server" ClientIDMode="Static">
                <asp:ListItem Value="Pathology">Pathology</asp:ListItem>
                <asp:ListItem Value="Radiology">Radiology</asp:ListItem>
                <asp:ListItem Value="Other">Other</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td>Sample Required</td><td>
            <asp:DropDownList ID="ddlSampleRequired" runat="server" ClientIDMode="Static">
                <asp:ListItem Value="0">No</asp:ListItem>
                <asp:ListItem Value="1">Yes</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td>Result Type</td><td>
            <asp:DropDownList ID="ddlResultType" runat="server" ClientIDMode="Static">
                <asp:ListItem Value="sa">Sample</asp:ListItem>
                <asp:ListItem Value="wr">Without Result</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td>Lock</td><td><asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <input type="button" id="btnSave" runat="server" clientidmode="Static" value="Save" onclick="saveGroup()" />
    <input type="button" id="btnRefresh" runat="server" clientidmode="Static" value="Refresh" onclick="refreshGroup()" />
    <input type="button" id="btnSearch" runat="server" clientidmode="Static" value="List" onclick="loadGroups()" />
    <input type="button" id="btnDelete" runat="server" clientidmode="Static" value="Delete" onclick="deleteGroup()" />
    <input type="button" id="btnPrint" runat="server" clientidmode="Static" value="Print" onclick="printGroup()" />
    <input type="button" id="btnArrangeTestSNo" runat="server" clientidmode="Static" value="Arrange Test S.No." onclick="arrangeSNo()" />
    <asp:Button ID="btnCLose" runat="server" ClientIDMode="Static" Text="Close" OnClientClick="return false;" style="display:none" />
    <table id="tblGroups"></table>
    <h4>Tests of the group</h4>
    <table id="tblTests"></table>
</asp:Content>

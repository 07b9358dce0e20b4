<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="InvestigationProfile.aspx.cs" Inherits="ObneLix.Pages.Master.InvestigationProfile" Title="Test Profile" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // The profile list (btnSearch); a click loads the profile through btnCLose.
    function searchtests() {
        ObneLix.call('GetProfileList', {}, function (d) {
            ObneLix.table('tblProfiles', d, ['PrintSNo', 'TestCode', 'TestName', 'GroupName', 'Rate'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfTestID').value = item.TestID;
                    document.getElementById('btnCLose').click();
                };
            });
        });
    }
    function checkCode(el) {
        ObneLix.call('CheckCodeExist', { cID: parseInt(document.getElementById('hdfTestID').value || '0', 10), Code: el.value }, function (r) {
            if (r === 1) alertify.log('Test Code is already exist.');
        });
    }
    // Test names offered while typing in the grid (AutoCompleteTestName).
    window.addEventListener('load', function () {
        ObneLix.call('AutoCompleteTestName', {}, function (d) {
            var list = document.getElementById('dlTestNames');
            JSON.parse(d || '[]').forEach(function (n) { var o = document.createElement('option'); o.value = n; list.appendChild(o); });
        });
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <datalist id="dlTestNames"></datalist>
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="hdfTestID" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>Code</td><td><asp:TextBox ID="txtcode" runat="server" onchange="checkCode(this)" /></td>
                    <td>Initial</td><td><asp:TextBox ID="txtInitial" runat="server" /></td>
                    <td>S.No.</td><td><asp:TextBox ID="txtSNo" runat="server" /></td></tr>
                <tr><td>Profile Name</td><td colspan="3"><asp:TextBox ID="txtName" runat="server" /></td>
                    <td>Rate</td><td><asp:TextBox ID="txtRate" runat="server" /></td></tr>
                <tr><td>Group</td><td><asp:DropDownList ID="ddlGroup" runat="server" /></td>
                    <td>Sample</td><td><asp:DropDownList ID="ddlSample" runat="server" /></td>
                    <td>Sample Details</td><td><asp:TextBox ID="txtSDetails" runat="server" /></td></tr>
                <tr><td>Compliment</td><td><asp:DropDownList ID="ddlCompCat" runat="server" /></td>
                    <td>Report Days</td><td><asp:TextBox ID="txtReportDays" runat="server" /></td>
                    <td colspan="2"><asp:CheckBox ID="chkIsLock" runat="server" Text="Lock" />
                        <asp:CheckBox ID="chkShowInList" runat="server" Text="Show In List" Checked="true" />
                        <asp:CheckBox ID="chkPrintSeperate" runat="server" Text="Print Separate" /></td></tr>
            </table>
            <asp:GridView ID="gvTest" runat="server" AutoGenerateColumns="false" OnRowCommand="gvTest_RowCommand" OnRowDeleting="gvTest_RowDeleting">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:TextBox ID="txtTestCode" runat="server" Text='<%# Eval("TestCode") %>' AutoPostBack="true" OnTextChanged="txtTestCode_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Test"><ItemTemplate><asp:TextBox ID="txtTestName" runat="server" list="dlTestNames" Text='<%# Eval("TestName") %>' AutoPostBack="true" OnTextChanged="txtTestName_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField><ItemTemplate>
                        <asp:ImageButton ID="imgInsert" runat="server" CommandName="Insert" AlternateText="Add" />
                        <%-- CommandArgument 0: Mono's GridView.DeleteRow reads Rows[arg] after RowCommand has rebound the shorter list --%>
                        <asp:ImageButton ID="imgDelete" runat="server" CommandName="Delete" CommandArgument="0" AlternateText="Remove" />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            <asp:Button ID="btnCLose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnCLose_Click" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <table id="tblProfiles"></table>
</asp:Content>

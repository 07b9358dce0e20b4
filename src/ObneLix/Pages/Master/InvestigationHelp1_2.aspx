<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="InvestigationHelp1_2.aspx.cs" Inherits="ObneLix.Pages.Master.InvestigationHelp12" Title="Test Help" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // The test list (btnTest); a click loads the test's items through btnCLose.
    function searchtests() {
        ObneLix.call('BindGrid', {}, function (d) {
            ObneLix.table('tblTests', d, ['TestCode', 'TestName', 'GroupName'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfTestId').value = item.TestID;
                    document.getElementById('btnCLose').click();
                };
            });
        });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="hdfTestId" runat="server" ClientIDMode="Static" Value="0" />
            <table>
                <tr><td>Test</td><td><asp:TextBox ID="txtcode" runat="server" ReadOnly="true" />
                    <asp:TextBox ID="txtName" runat="server" ReadOnly="true" />
                    <asp:Button ID="btnTest" runat="server" Text="Tests" OnClientClick="searchtests(); return false;" /></td></tr>
                <tr><td>Help Type</td><td>
                    <asp:DropDownList ID="ddlHelpType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlHelpType_SelectedIndexChanged">
                        <asp:ListItem Value="Help">Help</asp:ListItem>
                        <asp:ListItem Value="Insert">Insert</asp:ListItem>
                        <asp:ListItem Value="Comment">Comment</asp:ListItem>
                        <asp:ListItem Value="WorkSheet">WorkSheet</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>Test Item</td><td><asp:DropDownList ID="ddlTestItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTestItem_SelectedIndexChanged" /></td></tr>
                <tr><td>Help</td><td><asp:TextBox ID="txtTestHelp" runat="server" /></td></tr>
                <tr><td></td><td><asp:CheckBox ID="chkIsLock" runat="server" Text="Lock" />
                    <asp:CheckBox ID="chkIsFullLength" runat="server" Text="Full Length" /></td></tr>
                <tr><td>Detail</td><td><asp:TextBox ID="txtHelp" runat="server" TextMode="MultiLine" Rows="5" Columns="60" /></td></tr>
            </table>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
            <asp:Button ID="btnDeleteHelpType" runat="server" Text="Delete Help Type" OnClick="btnDeleteHelpType_Click" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnCLose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnCLose_Click" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="upList" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:GridView ID="gvTestHelpList" runat="server" AutoGenerateColumns="false" DataKeyNames="ID,ItemID,TestID"
                OnRowCommand="gvTestHelpList_RowCommand" OnRowDeleting="gvTestHelpList_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="SNo" HeaderText="S.No." />
                    <asp:BoundField DataField="HelpText" HeaderText="Help" />
                    <asp:BoundField DataField="HelpDetail" HeaderText="Detail" />
                    <asp:ButtonField CommandName="Select" Text="Edit" />
                    <asp:ButtonField CommandName="Delete" Text="Delete" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <table id="tblTests"></table>
</asp:Content>

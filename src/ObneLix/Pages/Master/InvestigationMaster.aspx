<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="InvestigationMaster.aspx.cs" Inherits="ObneLix.Pages.Master.InvestigationMaster" Title="Investigation Master" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    // The test list (btnSearch); a click loads the test through btnClose.
    function searchtests() {
        ObneLix.call('BindGrid', {}, function (d) {
            ObneLix.table('tblTests', d, ['PrintSNo', 'TestCode', 'TestName', 'GroupName', 'SampleName', 'Rate'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () {
                    document.getElementById('hdfTestID').value = item.TestID;
                    document.getElementById('btnClose').click();
                };
            });
        });
    }
    function checkCode(el) {
        ObneLix.call('CheckCodeExist', { ID: parseInt(document.getElementById('hdfTestID').value || '0', 10), Code: el.value }, function (r) {
            if (r === '1') alertify.log('Test Code is already exist');
        });
    }
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:HiddenField ID="hdfTestID" runat="server" ClientIDMode="Static" Value="0" />
            <asp:HiddenField ID="hdfComment" runat="server" ClientIDMode="Static" />
            <asp:HiddenField ID="hdfTestWorksheet" runat="server" ClientIDMode="Static" />
            <table>
                <tr><td>Code</td><td><asp:TextBox ID="txtCode" runat="server" onchange="checkCode(this)" /></td>
                    <td>Initial</td><td><asp:TextBox ID="txtInitial" runat="server" /></td>
                    <td>S.No.</td><td><asp:TextBox ID="txtSNo" runat="server" /></td></tr>
                <tr><td>Test Name</td><td colspan="3"><asp:TextBox ID="txtTestName" runat="server" /></td>
                    <td>Rate</td><td><asp:TextBox ID="txtRate" runat="server" /></td></tr>
                <tr><td>Group</td><td><asp:DropDownList ID="ddlGroup" runat="server" /></td>
                    <td>Sample</td><td><asp:DropDownList ID="ddlSample" runat="server" /></td>
                    <td>Sample Details</td><td><asp:TextBox ID="txtSDetails" runat="server" /></td></tr>
                <tr><td>Compliment</td><td><asp:DropDownList ID="ddlCompCat" runat="server" /></td>
                    <td>Analyzer</td><td><asp:DropDownList ID="ddlAnalyzer" runat="server" /></td>
                    <td>Report Days</td><td><asp:TextBox ID="txtReportDays" runat="server" /></td></tr>
                <tr><td>Test For</td><td>
                    <asp:DropDownList ID="ddlTestFor" runat="server">
                        <asp:ListItem Value="Both">Both</asp:ListItem>
                        <asp:ListItem Value="Male">Male</asp:ListItem>
                        <asp:ListItem Value="Female">Female</asp:ListItem>
                    </asp:DropDownList></td>
                    <td>Report Type</td><td>
                    <asp:DropDownList ID="ddlReportType" runat="server">
                        <asp:ListItem Value="Normal">Normal</asp:ListItem>
                        <asp:ListItem Value="Culture">Culture</asp:ListItem>
                        <asp:ListItem Value="Descriptive">Descriptive</asp:ListItem>
                    </asp:DropDownList></td>
                    <td>Due Days</td><td><asp:TextBox ID="txtDueDays" runat="server" /></td></tr>
                <tr><td colspan="6">
                    <asp:CheckBox ID="chkIsLock" runat="server" Text="Lock" />
                    <asp:CheckBox ID="chkHideLabel" runat="server" Text="Hide Label" />
                    <asp:CheckBox ID="chkShowInList" runat="server" Text="Show In List" />
                    <asp:CheckBox ID="chkPrintNewPage" runat="server" Text="Print New Page" />
                    <asp:CheckBox ID="chkPrintFootNote" runat="server" Text="Print Foot Note" />
                    <asp:CheckBox ID="chkIsNABL" runat="server" Text="NABL" />
                    <asp:CheckBox ID="chkOutsource" runat="server" Text="Outsource" />
                    <asp:CheckBox ID="chkBlankStructure" runat="server" Text="Blank Structure" /></td></tr>
                <tr><td>Worksheet</td><td colspan="5">
                    <textarea id="txtWorksheet" rows="2" cols="60" onchange="document.getElementById('hdfTestWorksheet').value = this.value"><%: hdfTestWorksheet.Value %></textarea></td></tr>
            </table>
            <asp:Button ID="btnAddRow" runat="server" Text="Add Row" OnClick="btnAddRow_Click" />
            <asp:Button ID="btnDeleteRow" runat="server" Text="Delete Row" OnClick="btnDeleteRow_Click" />
            <asp:Button ID="btnBold" runat="server" Text="B" OnClick="btnBold_Click" />
            <asp:Button ID="btnItalic" runat="server" Text="I" OnClick="btnItalic_Click" />
            <asp:Button ID="btnUnderline" runat="server" Text="U" OnClick="btnUnderline_Click" />
            <asp:Button ID="btnHead" runat="server" Text="Heading" OnClick="btnHead_Click" />
            <asp:Button ID="btnMethod" runat="server" Text="Method" OnClick="btnMethod_Click" />
            <asp:GridView ID="gvTestItem" runat="server" AutoGenerateColumns="false" OnRowCommand="gvTestItem_RowCommand" OnRowDeleting="gvTestItem_RowDeleting">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:ImageButton ID="imgSelect" runat="server" CommandName="Select" AlternateText="Select" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="ISN"><ItemTemplate><asp:TextBox ID="txtISN" runat="server" Width="40" Text='<%# Eval("ISN") %>' AutoPostBack="true" OnTextChanged="txtISN_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Item Name"><ItemTemplate><asp:TextBox ID="txtName" runat="server" Text='<%# Eval("ItemName") %>' Font-Bold='<%# Eval("IsBold") %>' Font-Italic='<%# Eval("IsItalic") %>' Font-Underline='<%# Eval("IsUnderLine") %>' AutoPostBack="true" OnTextChanged="txtName_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Default Result"><ItemTemplate><asp:TextBox ID="txtDefaultResult" runat="server" Text='<%# Eval("DefaultResult") %>' AutoPostBack="true" OnTextChanged="txtDefaultResult_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Unit"><ItemTemplate><asp:TextBox ID="txtUnit" runat="server" Width="60" Text='<%# Eval("Unit") %>' AutoPostBack="true" OnTextChanged="txtUnit_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Normal Range"><ItemTemplate><asp:TextBox ID="txtNRange" runat="server" Text='<%# Eval("NormalRange") %>' AutoPostBack="true" OnTextChanged="txtNRange_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Male"><ItemTemplate><asp:TextBox ID="txtMale" runat="server" Width="60" Text='<%# Eval("NormalMale") %>' AutoPostBack="true" OnTextChanged="txtMale_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Female"><ItemTemplate><asp:TextBox ID="txtFemale" runat="server" Width="60" Text='<%# Eval("NormalFemale") %>' AutoPostBack="true" OnTextChanged="txtFemale_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Day"><ItemTemplate><asp:TextBox ID="txtDay" runat="server" Width="60" Text='<%# Eval("NormalDay") %>' AutoPostBack="true" OnTextChanged="txtDay_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Month"><ItemTemplate><asp:TextBox ID="txtMonth" runat="server" Width="60" Text='<%# Eval("NormalQuater") %>' AutoPostBack="true" OnTextChanged="txtMonth_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="1 Year"><ItemTemplate><asp:TextBox ID="txt1Year" runat="server" Width="60" Text='<%# Eval("Normal1") %>' AutoPostBack="true" OnTextChanged="txt1Year_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="6 Year"><ItemTemplate><asp:TextBox ID="txt6Year" runat="server" Width="60" Text='<%# Eval("Normal6") %>' AutoPostBack="true" OnTextChanged="txt6Year_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="12 Year"><ItemTemplate><asp:TextBox ID="txt12Year" runat="server" Width="60" Text='<%# Eval("Normal12") %>' AutoPostBack="true" OnTextChanged="txt12Year_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Format"><ItemTemplate><asp:TextBox ID="txtFormat" runat="server" Width="60" Text='<%# Eval("FormatResult") %>' AutoPostBack="true" OnTextChanged="txtFormat_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Alarm Range"><ItemTemplate><asp:TextBox ID="txtARange" runat="server" Width="60" Text='<%# Eval("AlarmRange") %>' AutoPostBack="true" OnTextChanged="txtARange_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="Formula"><ItemTemplate><asp:TextBox ID="txtFormula" runat="server" Width="60" Text='<%# Eval("Formula") %>' AutoPostBack="true" OnTextChanged="txtFormula_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="INT Code"><ItemTemplate><asp:TextBox ID="txtINTCodee" runat="server" Width="60" Text='<%# Eval("INTCode") %>' AutoPostBack="true" OnTextChanged="txtINTCodee_TextChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:TemplateField HeaderText="B/I/U/H/M"><ItemTemplate>
                        <asp:TextBox ID="txtIsBold" runat="server" Width="12" ReadOnly="true" Text='<%# (bool)Eval("IsBold") ? "1" : "0" %>' />
                        <asp:TextBox ID="txtIsItalic" runat="server" Width="12" ReadOnly="true" Text='<%# (bool)Eval("IsItalic") ? "1" : "0" %>' />
                        <asp:TextBox ID="txtIsUnderLine" runat="server" Width="12" ReadOnly="true" Text='<%# (bool)Eval("IsUnderLine") ? "1" : "0" %>' />
                        <asp:TextBox ID="txtIsHeading" runat="server" Width="12" ReadOnly="true" Text='<%# (bool)Eval("IsHeading") ? "1" : "0" %>' />
                        <asp:TextBox ID="txtIsMethod" runat="server" Width="12" ReadOnly="true" Text='<%# (bool)Eval("IsMethod") ? "1" : "0" %>' />
                    </ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete?');" />
            <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            <asp:Button ID="btnClose" runat="server" ClientIDMode="Static" Text="Load" OnClick="btnClose_Click" style="display:none" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <table id="tblTests"></table>
</asp:Content>

<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OPDSearch.ascx.cs" Inherits="ObneLix.UC.OPDSearch" %>
<fieldset id="divOPDSearch">
    <legend>OPD search</legend>
    From <asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" />
    To <asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" />
    <asp:CheckBox ID="chkISAllPOP" runat="server" ClientIDMode="Static" Text="All" /><br />
    OPD No <asp:TextBox ID="txtOPDNoPOP" runat="server" ClientIDMode="Static" />
    UHID <asp:TextBox ID="txtUHIDPOP" runat="server" ClientIDMode="Static" />
    Patient <asp:TextBox ID="txtPatientPOP" runat="server" ClientIDMode="Static" />
    Age <asp:TextBox ID="txtAgeYPOP" runat="server" ClientIDMode="Static" size="3" /><asp:TextBox ID="txtAgeMPOP" runat="server" ClientIDMode="Static" size="3" /><asp:TextBox ID="txtAgeDPOP" runat="server" ClientIDMode="Static" size="3" />
    Sex <asp:DropDownList ID="ddlSexPOP" runat="server" ClientIDMode="Static"><asp:ListItem Value="">--Select--</asp:ListItem><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList>
    Consultant <asp:TextBox ID="txtConsultantPOP" runat="server" ClientIDMode="Static" />
    Disease <asp:TextBox ID="txtDiseasePOP" runat="server" ClientIDMode="Static" />
    Mobile <asp:TextBox ID="txtMobilePOP" runat="server" ClientIDMode="Static" />
    Address <asp:TextBox ID="txtAddressPOP" runat="server" ClientIDMode="Static" />
</fieldset>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="MIS.aspx.cs" Inherits="ObneLix.Report.MIS" Title="MIS" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="pnlmain" runat="server">
                From (dd/MM/yyyy) <asp:TextBox ID="txtStartDate" runat="server"></asp:TextBox>
                To <asp:TextBox ID="txtEndDate" runat="server"></asp:TextBox>
                <br />
                Search by <asp:Label ID="lblSrchBy" runat="server"></asp:Label>
                <asp:TextBox ID="txtSearchBy" runat="server"></asp:TextBox>
                <asp:RadioButtonList ID="rbSearchType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
                    <asp:ListItem Value="0">&lt;</asp:ListItem>
                    <asp:ListItem Value="1">&gt;</asp:ListItem>
                    <asp:ListItem Value="2">=</asp:ListItem>
                    <asp:ListItem Value="3">&lt;&gt;</asp:ListItem>
                </asp:RadioButtonList>
                <br />
                <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
                <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
                <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdatePanel ID="upList" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <asp:Panel ID="Panel1" runat="server">
                <xg:XGridView ID="grdview" runat="server" AutoGenerateColumns="true" OnCellClicked="grdview_CellClicked"></xg:XGridView>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Workload.aspx.cs" Inherits="ObneLix.Pages.Transaction.Workload" Title="Workload" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updPnlMain" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <p>From <asp:TextBox ID="txtDateFrom" runat="server" /> To <asp:TextBox ID="txtDateTo" runat="server" />
               Reg No <asp:TextBox ID="txtRegNo" runat="server" /> Patient <asp:TextBox ID="txtPatient" runat="server" />
               Test <asp:TextBox ID="txtTestCode" runat="server" /></p>
            <p><asp:CheckBox ID="chkIsSMS" runat="server" Text="SMS" /> <asp:CheckBox ID="chkIsEmail" runat="server" Text="Email" />
               <asp:CheckBox ID="chkIsPost" runat="server" Text="Post" /> <asp:CheckBox ID="chkIsInsta" runat="server" Text="Insta" />
               <asp:CheckBox ID="chkIsReport" runat="server" Text="Report" />
               <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
               <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
               <asp:Button ID="btnValidate" runat="server" Text="Validate" /></p>
            <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="BookingID" OnRowCommand="gvList_RowCommand">
                <Columns>
                    <asp:BoundField DataField="BookingID" HeaderText="ID" />
                    <asp:BoundField DataField="BookingDate" HeaderText="Date" />
                    <asp:BoundField DataField="RegNo" HeaderText="Reg No" />
                    <asp:BoundField DataField="PatientName" HeaderText="Patient" />
                    <asp:BoundField DataField="DoctorName" HeaderText="Doctor" />
                    <asp:BoundField DataField="TestList" HeaderText="Tests" />
                    <asp:BoundField DataField="TestGroup" HeaderText="Groups" HtmlEncode="false" />
                    <asp:BoundField DataField="Validated" HeaderText="Validated" />
                    <asp:ButtonField CommandName="Select" Text="Result" />
                    <asp:ButtonField CommandName="Print" Text="Print" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>

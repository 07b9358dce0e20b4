<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Test.aspx.cs" Inherits="ObneLix.Test" Title="Test" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" />
    <asp:CheckBox ID="chkPrintName" runat="server" Text="Print Name" /><br />
    Designation <asp:DropDownList ID="ddlDesignation" runat="server"></asp:DropDownList>
    Speciality <asp:DropDownList ID="ddlSpeciality" runat="server"></asp:DropDownList>
    Religion <asp:DropDownList ID="ddlReligion" runat="server"></asp:DropDownList>
    Doctor Type <asp:DropDownList ID="ddlDoctorType" runat="server"></asp:DropDownList>
    Area <asp:DropDownList ID="ddlArea" runat="server"></asp:DropDownList><br />
    Address <asp:TextBox ID="txtAddress" runat="server"></asp:TextBox><br />
    <asp:CheckBox ID="chkBookingSMS" runat="server" Text="Booking SMS" />
    <asp:CheckBox ID="chkResultSMS" runat="server" Text="Result SMS" />
    <asp:CheckBox ID="chkDayReminder" runat="server" Text="Day Reminder" />
    <asp:CheckBox ID="chkBirthday" runat="server" Text="Birthday" />
    <asp:CheckBox ID="chkAnniversary" runat="server" Text="Anniversary" />
    <asp:CheckBox ID="chkRateList" runat="server" Text="Rate List" />
    <asp:CheckBox ID="chkHOD" runat="server" Text="HOD" />
    <asp:CheckBox ID="chkLock" runat="server" Text="Lock" /><br />
    <input type="button" id="btnSave" runat="server" value="Save" />
    <input type="button" id="btnPrint" runat="server" value="Print" />
    <input type="button" id="btnDelete" runat="server" value="Delete" />
</asp:Content>

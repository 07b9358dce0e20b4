<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PatientPayment.aspx.cs" Inherits="ObneLix.Pages.Transaction.PatientPayment" Title="PatientPayment" %>
<!DOCTYPE html>
<html><head><title>Patient Payment</title>
<link rel="stylesheet" href="<%= ResolveUrl("~/Scripts/lib/alertify.css") %>" />
<script src="<%= ResolveUrl("~/Scripts/lib/alertify.js") %>"></script>
<script src="<%= ResolveUrl("~/Scripts/obnelix.js") %>"></script>
<script>
function btnSave_click() { alertify.log("Patient payment is taken on the OPD screen."); } function btnPrint_click() { window.print(); } function btnDelete_click() { }

</script></head>
<body><form id="form1" runat="server">
    <table>
        <tr><td>OPD no</td><td><asp:TextBox ID="txtOPDNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtPatientID" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Disease</td><td><asp:DropDownList ID="ddlDisease" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Consultant</td><td><asp:TextBox ID="txtConsultant" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Fee type</td><td><asp:DropDownList ID="ddlFeeType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Charges</td><td><asp:TextBox ID="txtCharges" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Paid</td><td><asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Balance</td><td><asp:TextBox ID="txtBalance" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="CheckBox1" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="btnSave_click()" /></td></tr>
        <tr><td></td><td><input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="btnPrint_click()" /></td></tr>
        <tr><td></td><td><input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="btnDelete_click()" /></td></tr>
    </table>
</form></body></html>

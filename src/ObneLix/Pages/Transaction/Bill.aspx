<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Bill.aspx.cs" Inherits="ObneLix.Pages.Transaction.Bill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Bill</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>Date / time</td><td><asp:TextBox ID="txtDate" runat="server" /> <asp:TextBox ID="txtTime" runat="server" /></td>
                <td>Bill No</td><td><asp:TextBox ID="txtBillNo" runat="server" /> <asp:DropDownList ID="ddlBill" runat="server" /> <asp:DropDownList ID="ddlType" runat="server" /></td></tr>
            <tr><td>Admission</td><td><asp:TextBox ID="txtDOA" runat="server" /> <asp:TextBox ID="txtDOAtime" runat="server" /></td>
                <td>Discharge</td><td><asp:TextBox ID="txtDOD" runat="server" /> <asp:TextBox ID="txtDODtime" runat="server" /></td></tr>
            <tr><td>IPD No</td><td><asp:TextBox ID="txtIPDNo" runat="server" /></td><td>UHID</td><td><asp:TextBox ID="txtPRN" runat="server" /> <asp:DropDownList ID="ddlPRN" runat="server" /></td></tr>
            <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" /></td><td>Age / sex</td><td><asp:TextBox ID="txtPAgeSex" runat="server" /></td></tr>
            <tr><td>Consultant</td><td><asp:TextBox ID="txtConsultant" runat="server" /></td><td>Room</td><td><asp:TextBox ID="txtRoom" runat="server" /></td></tr>
            <tr><td>Guardian</td><td><asp:TextBox ID="txtGaurdian" runat="server" /></td><td>Status</td><td><asp:TextBox ID="txtStatus" runat="server" /></td></tr>
            <tr><td>TPA</td><td><asp:TextBox ID="txtTPA" runat="server" /></td><td>File No</td><td><asp:TextBox ID="txtFileNo" runat="server" /></td></tr>
            <tr><td>Total</td><td><asp:TextBox ID="txtTotalAmount" runat="server" /></td><td>Discount % / Rs</td><td><asp:TextBox ID="txtPDiscount" runat="server" /> <asp:TextBox ID="txtDiscountRs" runat="server" /></td></tr>
            <tr><td>Extra</td><td><asp:TextBox ID="txtExtra" runat="server" /></td><td>Net</td><td><asp:TextBox ID="txtNetAmount" runat="server" /></td></tr>
            <tr><td>Advance</td><td><asp:TextBox ID="txtAvance" runat="server" /></td><td>Refund</td><td><asp:TextBox ID="txtRefund" runat="server" /></td></tr>
            <tr><td>Payable</td><td><asp:TextBox ID="txtPayable" runat="server" /></td><td></td><td></td></tr>
        </table>
        <input id="btnPayment" runat="server" type="button" value="Payment" />
        <input id="btnCancelBill" runat="server" type="button" value="Cancel bill" />
        <input id="btnSave" runat="server" type="button" value="Save" />
        <input id="btnPrint" runat="server" type="button" value="Print" />
        <input id="btnDelete" runat="server" type="button" value="Delete" />
    </form>
</body>
</html>

<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PatientDischarge.aspx.cs" Inherits="ObneLix.Pages.Transaction.PatientDischarge" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Patient Discharge</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>Reg. date</td><td><asp:TextBox ID="txtRegDate" runat="server" /></td><td>IP No</td><td><asp:TextBox ID="txtIPNo" runat="server" /></td></tr>
            <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" /></td><td>Consultant</td><td><asp:TextBox ID="txtConsultant" runat="server" /></td></tr>
            <tr><td>Admission date</td><td><asp:TextBox ID="ttDOA" runat="server" /></td><td>Time</td><td><asp:TextBox ID="txtTOA" runat="server" /></td></tr>
            <tr><td>Discharge date</td><td><asp:TextBox ID="txtDOD" runat="server" /></td><td>Time</td><td><asp:TextBox ID="txtTOD" runat="server" /></td></tr>
            <tr><td>Status</td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td><td>Remark</td><td><asp:TextBox ID="Remark" runat="server" /></td></tr>
        </table>
        <input id="btnSave" runat="server" type="button" value="Save" />
        <input id="btnPrint" runat="server" type="button" value="Print" />
        <input id="btnDelete" runat="server" type="button" value="Delete" />
    </form>
</body>
</html>

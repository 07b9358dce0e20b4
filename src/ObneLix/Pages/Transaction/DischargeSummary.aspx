<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DischargeSummary.aspx.cs" Inherits="ObneLix.Pages.Transaction.DischargeSummary" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Discharge Summary</title></head>
<body>
    <form id="form1" runat="server">
        <table>
            <tr><td>Date / time</td><td><asp:TextBox ID="txtDate" runat="server" /> <asp:TextBox ID="txtTime" runat="server" /></td>
                <td>Discharge No</td><td><asp:TextBox ID="txtDischargeNo" runat="server" /> <asp:DropDownList ID="ddlDischarge" runat="server" /></td></tr>
            <tr><td>IPD No</td><td><asp:TextBox ID="txtIPDNo" runat="server" /></td><td>UHID</td><td><asp:TextBox ID="txtPRN" runat="server" /></td></tr>
            <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" /></td><td>Age / sex</td><td><asp:TextBox ID="txtPAgeSex" runat="server" /></td></tr>
            <tr><td>Guardian</td><td><asp:DropDownList ID="ddlGInitial" runat="server" /> <asp:TextBox ID="txtGaurdian" runat="server" /></td>
                <td>Consultant</td><td><asp:DropDownList ID="ddlConsultant" runat="server" /> <asp:TextBox ID="txtConsultant" runat="server" /></td></tr>
            <tr><td>Address</td><td colspan="3"><asp:TextBox ID="txtAddress" runat="server" /></td></tr>
            <tr><td>Admission</td><td><asp:TextBox ID="ttDOA" runat="server" /> <asp:TextBox ID="txtTOA" runat="server" /></td>
                <td>Discharge</td><td><asp:TextBox ID="txtDOD" runat="server" /> <asp:TextBox ID="txtTOD" runat="server" /></td></tr>
        </table>
        <asp:Panel ID="Inv" runat="server">Investigations <asp:TextBox ID="txtInvestigations" runat="server" TextMode="MultiLine" /></asp:Panel>
        <p>Treatment / advice <asp:TextBox ID="txtTreatmentAdvise" runat="server" TextMode="MultiLine" /></p>
        <asp:Panel ID="Panel1" runat="server">Recommendation <asp:TextBox ID="txtRecommendation" runat="server" TextMode="MultiLine" />
            <input id="btnAddProduct" runat="server" type="button" value="Add" /></asp:Panel>
        <p>Discharge diagnosis <asp:TextBox ID="txtDischargeDiagnose" runat="server" TextMode="MultiLine" /> <input id="btnAddNote" runat="server" type="button" value="Add note" /></p>
        <asp:Panel ID="DiagnoseConditionn" runat="server">Condition <asp:TextBox ID="txtDiagnoseCondition" runat="server" TextMode="MultiLine" /></asp:Panel>
        <p>Chief complaints <asp:TextBox ID="txtChiefComplaints" runat="server" TextMode="MultiLine" /></p>
        <p>ICD code <asp:TextBox ID="txtICDCode" runat="server" /> Next visit <asp:TextBox ID="txtNextVisit" runat="server" /></p>
        <input id="btnSave" runat="server" type="button" value="Save" />
        <input id="btnPrint" runat="server" type="button" value="Print" />
        <input id="btnDelete" runat="server" type="button" value="Delete" />
    </form>
</body>
</html>

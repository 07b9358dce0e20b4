<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="PatientRegistration.aspx.cs" Inherits="ObneLix.Pages.Transaction.PatientRegistration" Title="Patient Registration" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    var combos = { ddlPInitial: ['ddlInitial', 'InitialName', 'InitialName'], ddlGaurdian1: ['ddlGaurdian1', 'InitialName', 'InitialName'],
        ddlGaurdian2: ['ddlGaurdian2', 'InitialName', 'InitialName'], ddlPanel: ['ddlPanel', 'PanelId', 'PanelName'],
        ddlState: ['ddlState', 'StateID', 'StateName'], ddlCity: ['ddlCity', 'CityID', 'CityName'],
        ddlReligion: ['ddlReligion', 'MasterDetailID', 'FieldValue'], ddlRegType: ['ddlRegType', 'ComboItem', 'ComboItem'],
        ddlArea: ['ddlArea', 'MasterDetailID', 'FieldValue'] };
    var fields = { PInitial: 'ddlPInitial', PatientName: 'txtPatientName', Sex: 'ddlSex', RegType: 'ddlRegType', AgeY: 'txtYear',
        AgeM: 'txtMonth', AgeD: 'txtDay', DOB: 'txtDOB', Mobile1: 'txtMobile1', Mobile2: 'txtMobile2', Address: 'txtAddress',
        StateID: 'ddlState', CityID: 'ddlCity', AreaID: 'ddlArea', EmailID: 'txtEmailID', PanelID: 'ddlPanel', FileNo: 'txtFileNo',
        G1Initial: 'ddlGaurdian1', G1Name: 'txtGaurdian1', G2Initial: 'ddlGaurdian2', G2Name: 'txtGaurdian2',
        Occupation: 'txtOccupation', ReligionId: 'ddlReligion', Dated: 'txtDate', RTime: 'txtTime', PRN: 'txtPatientID' };
    function loadCombos() {
        Object.keys(combos).forEach(function (id) {
            var c = combos[id];
            ObneLix.call('BindComboBox', { BindFor: c[0] }, function (d) {
                ObneLix.fill(id, d, c[1], c[2]);
                if (id == 'ddlPInitial' || id.indexOf('ddlGaurdian') == 0) el(id).options[0].value = '';
            });
        });
    }
    function readPatient() {
        var o = { PID: parseInt(el('hdfId').value || '0', 10), IsLock: el('ChkLock').checked };
        for (var k in fields) o[k] = el(fields[k]).value;
        o.StateID = parseInt(o.StateID || '0', 10); o.CityID = parseInt(o.CityID || '0', 10);
        return o;
    }
    function showPatient(p) {
        if (!p) return;
        el('hdfId').value = p.PID;
        for (var k in fields) el(fields[k]).value = p[k] == null ? '' : p[k];
        el('ChkLock').checked = !!p.IsLock;
    }
    function clearPatient() {
        el('hdfId').value = 0;
        ['txtPatientName', 'txtYear', 'txtMonth', 'txtDay', 'txtDOB', 'txtMobile1', 'txtMobile2', 'txtAddress', 'txtEmailID',
            'txtFileNo', 'txtGaurdian1', 'txtGaurdian2', 'txtOccupation'].forEach(function (id) { el(id).value = ''; });
        ObneLix.call('GetMaxPRNNo', { Dated: el('txtDate').value }, function (d) { el('txtPatientID').value = d; });
    }
    function savePatient() {
        var o = readPatient();
        if (!o.PatientName) { alertify.log('Enter patient name'); return; }
        if (!o.DOB) { alertify.log('Enter date of birth'); return; }
        ObneLix.call('SaveDetails', { obj: o }, function (r) {
            if (r == 'Save Successfully' || r == 'Update Successfully') { alertify.success(r); clearPatient(); loadPatients(); }
            else alertify.error(r);
        });
    }
    function deletePatient() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearPatient(); loadPatients(); });
    }
    function loadPatients() {
        ObneLix.call('GetPatientList', { FDate: el('txtPFDate').value, TDate: el('txtPTDate').value }, function (d) {
            ObneLix.table('tblPatients', d, ['PRN', 'PatientName', 'Sex', 'AgeY', 'Mobile1', 'Address'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetPatientById', { id: item.PID }, showPatient); };
            });
        });
    }
    window.addEventListener('load', function () {
        el('txtPFDate').value = el('txtPTDate').value = el('txtDate').value;
        loadCombos(); loadPatients();
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updatePanelMain" runat="server"><ContentTemplate>
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Date / Time</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtTime" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtPatientID" runat="server" ClientIDMode="Static" ReadOnly="true" /></td></tr>
        <tr><td>Name</td><td><asp:DropDownList ID="ddlPInitial" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Sex</td><td><asp:DropDownList ID="ddlSex" runat="server" ClientIDMode="Static"><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem><asp:ListItem>Other</asp:ListItem></asp:DropDownList>
            Reg. type <asp:DropDownList ID="ddlRegType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age (Y M D)</td><td><asp:TextBox ID="txtYear" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtMonth" runat="server" ClientIDMode="Static" size="3" /> <asp:TextBox ID="txtDay" runat="server" ClientIDMode="Static" size="3" />
            DOB (dd/MM/yyyy) <asp:TextBox ID="txtDOB" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtMobile2" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>State / City / Area</td><td><asp:DropDownList ID="ddlState" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlCity" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmailID" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Panel / File No</td><td><asp:DropDownList ID="ddlPanel" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtFileNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Guardian 1</td><td><asp:DropDownList ID="ddlGaurdian1" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGaurdian1" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Guardian 2</td><td><asp:DropDownList ID="ddlGaurdian2" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtGaurdian2" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Occupation / Religion</td><td><asp:TextBox ID="txtOccupation" runat="server" ClientIDMode="Static" /> <asp:DropDownList ID="ddlReligion" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="ChkLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="savePatient()" />
            <input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="window.print()" />
            <input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="deletePatient()" />
            <input type="button" value="New" onclick="clearPatient()" /></td></tr>
    </table>
    </ContentTemplate></asp:UpdatePanel>
    <p>From <asp:TextBox ID="txtPFDate" runat="server" ClientIDMode="Static" /> To <asp:TextBox ID="txtPTDate" runat="server" ClientIDMode="Static" />
        <input type="button" value="Show" onclick="loadPatients()" /></p>
    <table id="tblPatients" border="1"></table>
</asp:Content>

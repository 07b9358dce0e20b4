<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Doctor.aspx.cs" Inherits="ObneLix.Pages.Master.Doctor" Title="Doctor" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    var docText = ['DoctorCode', 'DoctorInitial', 'DoctorName', 'PrintName', 'Degree', 'Compliment', 'Address', 'Address1', 'Email',
        'Mobile1', 'Mobile2', 'Phone1', 'Phone2', 'BookingSMS', 'ResultSMS', 'DayReminder', 'Birthday', 'Anniversary', 'UserId', 'Password'];
    var docSelect = { DesignationId: 'ddlDesignation', SpecialityId: 'ddlSpeciality', ReligionId: 'ddlReligion', DoctorTypeId: 'ddlDoctorType', AreaId: 'ddlArea' };
    var docCheck = { IsPrintName: 'chkPrintName', IsBookingSMS: 'chkBookingSMS', IsResultSMS: 'chkResultSMS', IsDayReminder: 'chkDayReminder',
        IsBirthday: 'chkBirthday', IsAnniversary: 'chkAnniversary', IsRateList: 'chkRateList', IsHOD: 'chkHOD', IsLock: 'chkLock' };
    function el(id) { return document.getElementById(id); }
    function showDoctor(d) {
        if (!d) return;
        el('hdfId').value = d.ID || 0;
        docText.forEach(function (f) { el('txt' + f).value = d[f] == null ? '' : d[f]; });
        for (var k in docSelect) el(docSelect[k]).value = d[k] || 0;
        for (var c in docCheck) el(docCheck[c]).checked = !!d[c];
    }
    function clearDoctor() { showDoctor({ ID: 0 }); }
    function readDoctor() {
        var o = { ID: parseInt(el('hdfId').value || '0', 10) };
        docText.forEach(function (f) { o[f] = el('txt' + f).value; });
        for (var k in docSelect) o[k] = parseInt(el(docSelect[k]).value || '0', 10);
        for (var c in docCheck) o[c] = el(docCheck[c]).checked;
        return o;
    }
    function saveDoctor() {
        var o = readDoctor();
        if (!o.DoctorCode || !o.DoctorName) { alertify.log('Code and name are required.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.ID, Code: o.DoctorCode }, function (dup) {
            if (dup == 1) { alertify.log('Code already exist.'); return; }
            ObneLix.call('SaveDoctor', { docobj: o }, function (r) {
                if (r == '0' || r == '1') { alertify.success('Record saved'); clearDoctor(); loadDoctors(); }
                else alertify.error(r == '2' ? 'Some Error Occured' : r);
            });
        });
    }
    function byCode() {
        ObneLix.call('GetDoctorByCode', { Code: el('txtDoctorCode').value }, function (d) { if (d && d.ID) showDoctor(d); });
    }
    function deleteDoctor() {
        var id = parseInt(el('hdfId').value || '0', 10);
        if (id > 0 && confirm('Delete?')) ObneLix.call('Delete', { Id: id }, function (r) { alertify.log(r); clearDoctor(); loadDoctors(); });
    }
    function printDoctor() {
        ObneLix.call('Print', { ID: parseInt(el('hdfId').value || '0', 10) }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select doctor'); });
    }
    function loadDoctors() {
        ObneLix.call('GetDoctorList', {}, function (d) {
            ObneLix.table('tblDoctors', d, ['DoctorCode', 'DoctorName', 'Mobile1', 'Phone1'], function (item, tr) {
                tr.style.cursor = 'pointer';
                tr.onclick = function () { ObneLix.call('GetDoctorById', { id: item.ID }, showDoctor); };
            });
        });
    }
    window.addEventListener('load', loadDoctors);
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfId" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Code</td><td><input id="txtDoctorCode" type="text" onchange="byCode()" /></td></tr>
        <tr><td>Initial / Name</td><td><input id="txtDoctorInitial" type="text" size="5" /> <input id="txtDoctorName" type="text" /></td></tr>
        <tr><td>Print Name</td><td><input id="txtPrintName" type="text" /> <asp:CheckBox ID="chkPrintName" runat="server" ClientIDMode="Static" Text="Print" /></td></tr>
        <tr><td>Degree</td><td><input id="txtDegree" type="text" /></td></tr>
        <tr><td>Designation</td><td><asp:DropDownList ID="ddlDesignation" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Speciality</td><td><asp:DropDownList ID="ddlSpeciality" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Religion</td><td><asp:DropDownList ID="ddlReligion" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Compliment</td><td><input id="txtCompliment" type="text" /></td></tr>
        <tr><td>Doctor Type</td><td><asp:DropDownList ID="ddlDoctorType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Area</td><td><asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Address</td><td><input id="txtAddress" type="text" /> <input id="txtAddress1" type="text" /></td></tr>
        <tr><td>Email</td><td><input id="txtEmail" type="text" /></td></tr>
        <tr><td>Mobile</td><td><input id="txtMobile1" type="text" /> <input id="txtMobile2" type="text" /></td></tr>
        <tr><td>Phone</td><td><input id="txtPhone1" type="text" /> <input id="txtPhone2" type="text" /></td></tr>
        <tr><td>Booking SMS</td><td><input id="txtBookingSMS" type="text" /> <asp:CheckBox ID="chkBookingSMS" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Result SMS</td><td><input id="txtResultSMS" type="text" /> <asp:CheckBox ID="chkResultSMS" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Day Reminder</td><td><input id="txtDayReminder" type="text" /> <asp:CheckBox ID="chkDayReminder" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Birthday (dd-MM-yyyy)</td><td><input id="txtBirthday" type="text" /> <asp:CheckBox ID="chkBirthday" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Anniversary (dd-MM-yyyy)</td><td><input id="txtAnniversary" type="text" /> <asp:CheckBox ID="chkAnniversary" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>User ID / Password</td><td><input id="txtUserId" type="text" /> <input id="txtPassword" type="password" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkRateList" runat="server" ClientIDMode="Static" Text="Rate List" />
            <asp:CheckBox ID="chkHOD" runat="server" ClientIDMode="Static" Text="HOD" />
            <asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveDoctor()" />
    <input type="button" value="Refresh" onclick="clearDoctor()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printDoctor()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteDoctor()" />
    <table id="tblDoctors"></table>
</asp:Content>

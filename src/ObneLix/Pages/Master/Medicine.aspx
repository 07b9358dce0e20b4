<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="Medicine.aspx.cs" Inherits="ObneLix.Pages.Master.Medicine" Title="Medicine" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseInt(el(id).value || '0', 10) || 0; }
    function showMed(m) {
        if (!m) return;
        el('hdfMedID').value = m.MedID || 0;
        ['MedCode', 'MedName', 'GenricName', 'DosageRemark', 'Days'].forEach(function (f) { el('txt' + f).value = m[f] == null ? '' : m[f]; });
        el('ddlSalt').value = m.SaltID || 0; el('ddlType').value = m.MedType || 0; el('ddlCompany').value = m.CompanyID || 0;
        el('ddlDosage').value = m.Dosage || '';
        el('RadioButton1').checked = !m.IsExternal; el('RadioButton2').checked = !!m.IsExternal;
        el('chkLock').checked = !!m.IsLock;
    }
    function clearMed() { showMed({ MedID: 0, Days: 0 }); }
    function saveMed() {
        var o = { MedID: num('hdfMedID'), MedCode: el('txtMedCode').value, MedName: el('txtMedName').value, GenricName: el('txtGenricName').value,
            SaltID: num('ddlSalt'), MedType: el('ddlType').value, Dosage: el('ddlDosage').value, DosageRemark: el('txtDosageRemark').value,
            Days: num('txtDays'), CompanyID: num('ddlCompany'), IsExternal: el('RadioButton2').checked, IsLock: el('chkLock').checked };
        if (!o.MedCode || !o.MedName) { alertify.log('Code and name are required.'); return; }
        ObneLix.call('CheckCodeExist', { ID: o.MedID, Code: o.MedCode }, function (dup) {
            if (dup == '1') { alertify.log('Code already exist.'); return; }
            ObneLix.call('SaveMedicine', { obj: o }, function (r) { alertify.success(r); clearMed(); loadMeds(); });
        });
    }
    function medByCode() {
        ObneLix.call('GetMedicineIDByCode', { Code: el('txtMedCode').value }, function (id) {
            if (id && id != '0') ObneLix.call('GetMedicineById', { MedID: parseInt(id, 10) }, showMed);
        });
    }
    function deleteMed() {
        if (num('hdfMedID') > 0 && confirm('Delete?')) ObneLix.call('DeleteMed', { MedID: num('hdfMedID') }, function (r) { alertify.log(r); clearMed(); loadMeds(); });
    }
    function printMed() { ObneLix.call('Print', { ID: num('hdfMedID') }, function (r) { if (r && r != 'Error') ObneLix.print(r); else alertify.log('Select medicine'); }); }
    function loadMeds() {
        ObneLix.call('GetMedicineList', {}, function (d) {
            ObneLix.table('tblMed', d, ['MedCode', 'MedName', 'SaltName', 'CName'], function (m, tr) {
                tr.onclick = function () { ObneLix.call('GetMedicineById', { MedID: m.MedID }, showMed); };
            });
        });
    }
    function saveSalt() {
        var o = { SaltID: num('hdfSaltID'), SaltName: el('txtSaltName').value, IsLock: el('chkSaltLock').checked };
        if (!o.SaltName) { alertify.log('Salt is required.'); return; }
        ObneLix.call('CheckSaltExist', { ID: o.SaltID, Salt: o.SaltName }, function (dup) {
            if (dup == '1') { alertify.log('Salt already exist.'); return; }
            ObneLix.call('SaveSalt', { obj: o }, function (r) { alertify.log(r.Msg); el('hdfSaltID').value = 0; el('txtSaltName').value = ''; loadSalts(); });
        });
    }
    function deleteSalt() {
        if (num('hdfSaltID') > 0) ObneLix.call('DeleteSalt', { SaltID: num('hdfSaltID') }, function (r) { alertify.log(r); el('hdfSaltID').value = 0; loadSalts(); });
    }
    function loadSalts() {
        ObneLix.call('GetSaltMaster', {}, function (d) {
            ObneLix.table('tblSalt', d, ['SaltName'], function (s, tr) {
                tr.onclick = function () { ObneLix.call('GetSaltById', { SaltID: s.SaltID }, function (x) { el('hdfSaltID').value = x.SaltID; el('txtSaltName').value = x.SaltName; }); };
            });
            ObneLix.call('BindComboBox', { BindFor: 'ddlSalt' }, function (l) { var v = el('ddlSalt').value; ObneLix.fill('ddlSalt', l, 'SaltID', 'SaltName'); el('ddlSalt').value = v; });
        });
    }
    window.addEventListener('load', function () { loadMeds(); loadSalts(); });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfMedID" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Code</td><td><input id="txtMedCode" type="text" onchange="medByCode()" /></td></tr>
        <tr><td>Name</td><td><input id="txtMedName" type="text" /></td></tr>
        <tr><td>Generic Name</td><td><input id="txtGenricName" type="text" /></td></tr>
        <tr><td>Salt</td><td><asp:DropDownList ID="ddlSalt" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Type</td><td><asp:DropDownList ID="ddlType" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Dosage</td><td><asp:DropDownList ID="ddlDosage" runat="server" ClientIDMode="Static">
            <asp:ListItem Value="">--Select--</asp:ListItem><asp:ListItem>1-0-1</asp:ListItem><asp:ListItem>1-1-1</asp:ListItem>
            <asp:ListItem>0-0-1</asp:ListItem><asp:ListItem>1-0-0</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Dosage Remark</td><td><input id="txtDosageRemark" type="text" /></td></tr>
        <tr><td>Days</td><td><input id="txtDays" type="text" value="0" /></td></tr>
        <tr><td>Company</td><td><asp:DropDownList ID="ddlCompany" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><asp:RadioButton ID="RadioButton1" runat="server" ClientIDMode="Static" GroupName="ext" Text="Internal" Checked="true" />
            <asp:RadioButton ID="RadioButton2" runat="server" ClientIDMode="Static" GroupName="ext" Text="External" />
            <asp:CheckBox ID="chkLock" runat="server" ClientIDMode="Static" Text="Lock" /></td></tr>
    </table>
    <input id="btnSave" runat="server" type="button" value="Save" onclick="saveMed()" />
    <input type="button" value="Refresh" onclick="clearMed()" />
    <input id="btnPrint" runat="server" type="button" value="Print" onclick="printMed()" />
    <input id="btnDelete" runat="server" type="button" value="Delete" onclick="deleteMed()" />
    <table id="tblMed" border="1"></table>
    <h3>Salts</h3>
    <asp:HiddenField ID="hdfSaltID" runat="server" ClientIDMode="Static" Value="0" />
    Salt <input id="txtSaltName" type="text" /> <asp:CheckBox ID="chkSaltLock" runat="server" ClientIDMode="Static" Text="Lock" />
    <input id="btnSaveSalt" runat="server" type="button" value="Save Salt" onclick="saveSalt()" />
    <input id="btnDeleteSalt" runat="server" type="button" value="Delete Salt" onclick="deleteSalt()" />
    <table id="tblSalt" border="1"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="MedicineBilling.aspx.cs" Inherits="ObneLix.Pages.Transaction.MedicineBilling" Title="Pharmacy Billing" %>
<%@ Register Src="~/UC/Payment.ascx" TagPrefix="uc" TagName="Payment" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function int(id) { return parseInt(el(id).value || '0', 10) || 0; }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    var rows = [];
    function grid(d) {
        if (d && d.TestID) rows.push(d); else if (typeof d === 'string') alertify.error(d);
        ObneLix.table('tblItems', rows, ['TestCode', 'TestName', 'BatchNo', 'ExpiryDate', 'TestRate', 'Qty', 'TestAmount'], function (item, tr) {
            var i = rows.indexOf(item), td = tr.insertCell(-1);
            td.innerHTML = 'Qty <input size="3" value="' + item.Qty + '" /> Batch <input size="6" /> Expiry (Month/yyyy) <input size="8" /> <input type="button" value="Remove" />';
            var inp = td.getElementsByTagName('input');
            inp[0].onchange = function () { ObneLix.call('ModifyTestDetails', { ColName: 'Qty', ColValue: inp[0].value, RowIndex: i }, function () { item.Qty = +inp[0].value; item.TestAmount = item.Qty * item.TestRate; grid(); }); };
            inp[1].onchange = function () { ObneLix.call('ModifyTestDetails', { ColName: 'BatchNo', ColValue: inp[1].value, RowIndex: i }, function (v) { item.BatchNo = v; }); };
            inp[2].onchange = function () { ObneLix.call('ModifyTestDetails', { ColName: 'ExpiryDate', ColValue: inp[2].value, RowIndex: i }, function (v) { item.ExpiryDate = v; }); };
            inp[3].onclick = function () { ObneLix.call('DeleteRow', { RowIndex: i }, function (r) { if (r == '1') { rows.splice(i, 1); grid(); } }); };
        });
        var t = 0; rows.forEach(function (x) { t += x.TestAmount; });
        el('txtAmount').value = t; el('txtNet').value = t - num('txtDisAmt') + num('txtExtraAmt'); el('txtBalance').value = num('txtNet') - num('txtPaid');
    }
    function addTest() {
        ObneLix.call('GetTestDetail', { ColName: el('selTestBy').value, ColValue: el('txtTest').value, RowIndex: rows.length, DeptID: int('ddlDepartment'),
            BillTypeID: int('ddlBillType'), OPDProcedureID: int('hdfOPDProcedureID') }, grid);
    }
    function billTypeChanged() { ObneLix.call('BindDepartment', { BillTypeID: int('ddlBillType') }, function (d) { ObneLix.fill('ddlDepartment', d, 'DeptId', 'DeptName'); }); }
    function deptChanged() {
        ObneLix.call('TestListByDeptID', { DeptID: int('ddlDepartment'), BillTypeID: int('ddlBillType') }, function (d) {
            el('lstTests').innerHTML = (d || []).map(function (n) { return '<option value="' + n + '">'; }).join('');
        });
    }
    function uhidChanged() {
        ObneLix.call('GetPatientByUHID', { UHID: el('txtUHID').value }, function (p) {
            if (!p || !p.PID) return;
            el('hdfPID').value = p.PID; el('txtPatientName').value = p.PatientName; el('txtMobile').value = p.Mobile1; el('txtYear').value = p.AgeY;
        });
    }
    function doctorChanged() { ObneLix.call('GetPType', { DoctorID: int('ddlDoctor') }, function (t) { el('ddlPType').value = t; }); }
    function btnSave_click() {
        var b = { MedicineID: int('hdfOPDProcedureID'), MedicineDate: el('txtDate').value, BillTypeID: int('ddlBillType'), RegNo: int('txtRegNo'),
            Barcode: int('txtBarcode'), MedicineAgeY: int('txtYear'), MedicineAgeM: int('txtMonth'), MedicineAgeD: int('txtDay'),
            MedicineType: el('ddlOPDProcedure').value, DoctorID: int('ddlDoctor'), PatientType: el('ddlPType').value,
            SampleID: int('ddlSample'), SampleFrom: el('txtSampleFrom').value, PanelID: int('ddlPanel'), FileNo: el('txtFileNo').value,
            MedicineAmount: num('txtAmount'), DisByID: int('ddlDiscBy'), DisPer: num('txtDisPer'), DisAmt: num('txtDisAmt'), ExtraByID: int('ddlExtraBy'),
            ExtraAmt: num('txtExtraAmt'), IsPaid: num('txtPaid') > 0, Paymode: el('ddlPayMode').value, RegType: int('ddlEntryType'), RegID: int('hdfRegID'),
            IsSMS: el('chkIsSMS').checked, IsEmail: el('chkIsEmail').checked, IsPost: el('chkIsPost').checked, IsInsta: el('chkIsInsta').checked,
            IsPrint: el('chkIsPrint').checked, TestList: '', Remark: '', RecordNo: '' };
        var p = { PID: int('hdfPID'), PRN: el('txtUHID').value, Dated: el('txtDate').value, PInitial: el('ddlPInitial').options[el('ddlPInitial').selectedIndex].text,
            PatientName: el('txtPatientName').value, Sex: el('ddlSex').value, RegType: 'Pharmacy', AgeY: el('txtYear').value, AgeM: el('txtMonth').value,
            AgeD: el('txtDay').value, DOB: el('hdfDOB').value.length == 10 ? el('hdfDOB').value : el('txtDate').value, Mobile1: el('txtMobile').value, Mobile2: '',
            Address: el('txtAddress').value, AreaID: el('ddlArea').value, EmailID: el('txtEmail').value, PanelID: el('ddlPanel').value, FileNo: el('txtFileNo').value };
        var r = { ReceiptID: int('hdfReceiptID'), Payable: num('txtNet'), Paid: num('txtPaid'), Balance: num('txtBalance'), PayMode: el('ddlPayMode').value,
            RefNo: el('txtRefNo').value, RefDate: el('txtRefDate').value, RefAmount: num('txtRefAmount'), BankId: int('ddlBank'), Branch: el('txtBranch').value };
        ObneLix.call('SaveMedicineBilling', { bobj: b, pobj: p, robj: r }, function (m) {
            if (m.MsgID > 0) {
                alertify.success(m.Msg);
                if (el('chkReceipt').checked) ObneLix.call('PrintOPDProcedureReceipt', { ID: m.MsgID }, ObneLix.print);
                load(m.MsgID);
            } else alertify.error(m.Msg);
        });
    }
    function load(id) {
        if (!id) { alertify.error('Not found'); return; }
        ObneLix.call('GetOPDProcedureByID', { MedicineBillingID: id }, function (o) {
            var b = o.MedicineBilling, p = o.Patient;
            el('hdfOPDProcedureID').value = b.MedicineID; el('hdfPID').value = p.PID; el('txtUHID').value = p.PRN; el('txtPatientName').value = p.PatientName;
            el('txtRegNo').value = b.RegNo; el('txtBarcode').value = b.Barcode; el('lblBarcode').textContent = b.Barcode; el('txtDate').value = b.MedicineDate;
            el('txtMobile').value = p.Mobile1; el('ddlBillType').value = b.BillTypeID;
            el('txtPaid').value = o.Receipt ? o.Receipt.Paid : 0; el('hdfReceiptID').value = o.Receipt ? o.Receipt.ReceiptID : 0;
            ['MedicineType:ddlOPDProcedure', 'DoctorID:ddlDoctor', 'PatientType:ddlPType', 'SampleID:ddlSample', 'SampleFrom:txtSampleFrom', 'PanelID:ddlPanel', 'FileNo:txtFileNo', 'DisByID:ddlDiscBy', 'DisPer:txtDisPer',
             'DisAmt:txtDisAmt', 'ExtraByID:ddlExtraBy', 'ExtraAmt:txtExtraAmt', 'Paymode:ddlPayMode', 'RegID:hdfRegID', 'RegType:ddlEntryType'].forEach(function (m) { m = m.split(':'); el(m[1]).value = b[m[0]]; });
            ['IsSMS', 'IsEmail', 'IsPost', 'IsInsta', 'IsPrint'].forEach(function (c) { el('chk' + c).checked = b[c]; });
            el('ddlSex').value = p.Sex; el('txtAddress').value = p.Address; el('txtEmail').value = p.EmailID; el('ddlArea').value = p.AreaID; el('hdfDOB').value = p.DOB;
            el('txtYear').value = p.AgeY; el('txtMonth').value = p.AgeM; el('txtDay').value = p.AgeD;
            Array.prototype.forEach.call(el('ddlPInitial').options, function (op, k) { if (op.text == p.PInitial) el('ddlPInitial').selectedIndex = k; });
            rows = o.MedicineBillingItem || []; grid();
        });
    }
    function search() {
        if (el('selSearchBy').value == 'Barcode') ObneLix.call('GetOPDProcedureIDByBarcode', { Barcode: int('txtSearchNo'), OPDProcedureDate: el('txtDate').value }, load);
        else ObneLix.call('GetOPDProcedureIDByRegNo', { RegNo: int('txtSearchNo'), OPDProcedureDate: el('txtDate').value }, load);
    }
    function billList() {
        ObneLix.call('GetOPDProcedureListByDate', { FDate: el('txtFrom').value, TDate: el('txtTo').value }, function (d) {
            ObneLix.table('tblList', d, ['MedicineDate', 'RegNo', 'Barcode', 'Patient', 'Doctor', 'MedicineAmount', 'TestList'],
                function (item, tr) { tr.onclick = function () { load(item.MedicineID); }; });
        });
    }
    function btnCancelOPDProcedure_click() { if (int('hdfOPDProcedureID') > 0) ObneLix.call('CancelOPDProcedure', { OPDProcedureID: int('hdfOPDProcedureID'), Remark: el('txtCancelRemark').value }, alertify.log); }
    function btnDelete_click() { btnCancelOPDProcedure_click(); }
    function btnPrint_click() { ObneLix.call(el('chkDeptSlip').checked ? 'PrintOPDProcedureDeptSlip' : 'PrintOPDProcedureReceipt', { ID: int('hdfOPDProcedureID') }, ObneLix.print); }
    function Button1_click() { ObneLix.call('EmptyRecord', {}, function () { location.reload(); }); }
    function opdList() {
        var f = el('ddlEntryType').value == '1' ? 'GetIPDListByDate' : 'GetMedicineListByDate';
        ObneLix.call(f, { FDate: el('txtIFDate').value, TDate: el('txtITDate').value }, function (d) { ObneLix.table('tblRegs', d, f == 'GetIPDListByDate' ? ['IPDID', 'IPDNo', 'PatientName'] : ['OPDID', 'OPDNo', 'PRN', 'Patient']); });
    }
    function uhidList() { ObneLix.call('GetUHIDListByDate', { FDate: el('txtUFDate').value, TDate: el('txtUTDate').value }, function (d) { ObneLix.table('tblRegs', d, ['PRN', 'Patient', 'MobileNo']); }); }
    window.addEventListener('load', function () {
        ['txtFDate', 'txtTDate', 'txtFrom', 'txtTo', 'txtUFDate', 'txtUTDate', 'txtIFDate', 'txtITDate'].forEach(function (id) { el(id).value = el('txtDate').value; });
        el('ddlBillType').onchange = billTypeChanged; el('ddlDepartment').onchange = deptChanged; el('txtUHID').onchange = uhidChanged; el('ddlDoctor').onchange = doctorChanged;
        ['txtDisAmt', 'txtExtraAmt', 'txtPaid'].forEach(function (id) { el(id).onchange = function () { grid(); }; });
    });
</script>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfRegID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfOPDProcedureID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfReceiptID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfDOB" runat="server" ClientIDMode="Static" Value="0" />
    <table>
        <tr><td>Bill series</td><td><asp:DropDownList ID="ddlBillType" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Reg. no</td><td><asp:TextBox ID="txtRegNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Date</td><td><asp:TextBox ID="txtDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID</td><td><asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Entry type</td><td><asp:DropDownList ID="ddlEntryType" runat="server" ClientIDMode="Static"><asp:ListItem Value="0">General</asp:ListItem><asp:ListItem Value="1">IPD</asp:ListItem><asp:ListItem Value="2">OPD</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Search no</td><td><asp:TextBox ID="txtSearchNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Title</td><td><asp:DropDownList ID="ddlPInitial" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtPatientName" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Type</td><td><asp:DropDownList ID="ddlOPDProcedure" runat="server" ClientIDMode="Static"><asp:ListItem>Normal</asp:ListItem><asp:ListItem>Urgent</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Age (years)</td><td><asp:TextBox ID="txtYear" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age (months)</td><td><asp:TextBox ID="txtMonth" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Age (days)</td><td><asp:TextBox ID="txtDay" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Sex</td><td><asp:DropDownList ID="ddlSex" runat="server" ClientIDMode="Static"><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList></td></tr>
        <tr><td>Doctor</td><td><asp:DropDownList ID="ddlDoctor" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Patient type</td><td><asp:DropDownList ID="ddlPType" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Mobile</td><td><asp:TextBox ID="txtMobile" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtEmail" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Area</td><td><asp:DropDownList ID="ddlArea" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Address</td><td><asp:TextBox ID="txtAddress" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Sample</td><td><asp:DropDownList ID="ddlSample" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Sample from</td><td><asp:TextBox ID="txtSampleFrom" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Panel</td><td><asp:DropDownList ID="ddlPanel" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>File no</td><td><asp:TextBox ID="txtFileNo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Department</td><td><asp:DropDownList ID="ddlDepartment" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Barcode</td><td><asp:TextBox ID="txtBarcode" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Amount</td><td><asp:TextBox ID="txtAmount" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Extra by</td><td><asp:DropDownList ID="ddlExtraBy" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Extra amount</td><td><asp:TextBox ID="txtExtraAmt" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Discount by</td><td><asp:DropDownList ID="ddlDiscBy" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Discount %</td><td><asp:TextBox ID="txtDisPer" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Discount amount</td><td><asp:TextBox ID="txtDisAmt" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Net</td><td><asp:TextBox ID="txtNet" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Balance</td><td><asp:TextBox ID="txtBalance" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Pay mode</td><td><asp:DropDownList ID="ddlPayMode" runat="server" ClientIDMode="Static"></asp:DropDownList></td></tr>
        <tr><td>Paid</td><td><asp:TextBox ID="txtPaid" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save" onclick="btnSave_click()" /></td></tr>
        <tr><td></td><td><input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Print" onclick="btnPrint_click()" /></td></tr>
        <tr><td></td><td><input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete" onclick="btnDelete_click()" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkMoveAllColumns" runat="server" ClientIDMode="Static" Text="Move all columns" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkReceipt" runat="server" ClientIDMode="Static" Text="Receipt" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkDeptSlip" runat="server" ClientIDMode="Static" Text="Dept. slip" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsSMS" runat="server" ClientIDMode="Static" Text="SMS" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsEmail" runat="server" ClientIDMode="Static" Text="Email" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsPost" runat="server" ClientIDMode="Static" Text="Post" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsInsta" runat="server" ClientIDMode="Static" Text="Insta" /></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chkIsPrint" runat="server" ClientIDMode="Static" Text="Print" /></td></tr>
        <tr><td></td><td><span id="lblBarcode" runat="server" clientidmode="Static"></span></td></tr>
        <tr><td></td><td><uc:Payment ID="paymentuc1" runat="server" /></td></tr>
        <tr><td></td><td><input id="Button1" runat="server" clientidmode="Static" type="button" value="New" onclick="Button1_click()" /></td></tr>
        <tr><td>From</td><td><asp:TextBox ID="txtFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>To</td><td><asp:TextBox ID="txtTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Bills from</td><td><asp:TextBox ID="txtFrom" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Bills to</td><td><asp:TextBox ID="txtTo" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>Cancel remark</td><td><asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td></td><td><input id="btnCancelOPDProcedure" runat="server" clientidmode="Static" type="button" value="Cancel bill" onclick="btnCancelOPDProcedure_click()" /></td></tr>
        <tr><td>UHID from</td><td><asp:TextBox ID="txtUFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>UHID to</td><td><asp:TextBox ID="txtUTDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>OPD/IPD from</td><td><asp:TextBox ID="txtIFDate" runat="server" ClientIDMode="Static" /></td></tr>
        <tr><td>OPD/IPD to</td><td><asp:TextBox ID="txtITDate" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <p>Item by <select id="selTestBy"><option>TestCode</option><option>TestName</option></select>
       <input id="txtTest" type="text" list="lstTests" /><datalist id="lstTests"></datalist> <input type="button" value="Add" onclick="addTest()" />
       Search by <select id="selSearchBy"><option>RegNo</option><option>Barcode</option></select>
       <input type="button" value="Find" onclick="search()" /> <input type="button" value="List" onclick="billList()" />
       <input type="button" value="OPD/IPD list" onclick="opdList()" /> <input type="button" value="UHID list" onclick="uhidList()" /></p>
    <table id="tblItems" border="1"></table>
    <table id="tblList" border="1"></table>
    <table id="tblRegs" border="1"></table>
</asp:Content>

<%@ Page Language="C#" MasterPageFile="~/MasterPages/MasterPageMain.master" AutoEventWireup="true" CodeBehind="IPDBill.aspx.cs" Inherits="ObneLix.Pages.Transaction.IPDBill" Title="IPD Bill" %>
<asp:Content ContentPlaceHolderID="head" runat="server">
<script>
    function el(id) { return document.getElementById(id); }
    function num(id) { return parseFloat(el(id).value || '0') || 0; }
    function int(id) { return parseInt(el(id).value || '0', 10) || 0; }
    function selText(id) { var s = el(id); return s.selectedIndex >= 0 ? s.options[s.selectedIndex].text : ''; }
    function today() { var d = new Date(); return ('0' + d.getDate()).slice(-2) + '/' + ('0' + (d.getMonth() + 1)).slice(-2) + '/' + d.getFullYear(); }
    var head = null;
    function loadActive() {
        ObneLix.call('GetActiveIPDList', {}, function (d) {
            ObneLix.table('tblActive', d, ['IPDNo', 'IPDDate', 'PRN', 'Patient', 'Room', 'DoctorName'], function (item, tr) {
                tr.style.cursor = 'pointer'; tr.onclick = function () { selectIPD(item.IPDID); };
            });
        });
    }
    function findIPD() {
        ObneLix.call('GetIPDIDByIPDNo', { IPDNo: el('txtIPDNo').value, IPDDate: el('txtIPDDate').value }, function (r) {
            if (r && r.MsgID > 0) selectIPD(r.MsgID); else alertify.log('No such IPD');
        });
    }
    function selectIPD(id) {
        ObneLix.call('GetIPDDetailsByID', { ID: id }, function (json) {
            var i = JSON.parse(json || '[]')[0];
            if (!i) return;
            el('hdfIPDID').value = i.IPDID; el('hdfBillTypeID').value = i.BillTypeID; el('hdfPanelID').value = i.PanelID; el('hdfWardID').value = i.WardID;
            el('hdfBillID').value = i.BillID; el('txtIPDNo').value = i.IPDNo; el('txtUHID').value = i.PRN; el('txtPatient').value = i.PatientName;
            el('txtAgeSex').value = i.AgeSex; el('txtPanel').value = i.Panel; el('txtFileNo').value = i.FileNumber; el('txtIPDDate').value = i.IPDDate;
            el('txtIPDTime').value = i.IPDTime; el('txtPType').value = i.PatientType; el('txtAdmitRoom').value = i.Room; el('txtDoctor').value = i.DoctorName;
            loadCharges(); loadAmounts(); loadReceipts();
            if (parseInt(i.BillID, 10) > 0) ObneLix.call('GetBillByID', { BillID: parseInt(i.BillID, 10), IDName: 'BillID' }, showBill);
        });
    }
    function headChanged() {
        ObneLix.call('GetHeadDetailByID', { HeadID: int('ddlHead'), WardID: int('hdfWardID') }, function (h) {
            head = h; el('hdfHeadDetailID').value = 0; el('txtHeadCaption').value = h ? h.HeadCaption : '';
            el('txtRate').value = h ? h.Rate : 0; el('chkShowOnBill').checked = h ? h.IsShowONBill : true; calc();
            var t = h ? h.HeadTable.replace(/^tb/, '') : '';
            if (t == 'Doctor' || t == 'Room') ObneLix.call('GetObjectList', { tbName: t }, function (html) {
                el('tblPick').innerHTML = html;
                Array.prototype.forEach.call(el('tblPick').querySelectorAll('a.lnkeditlist'), function (a) {
                    a.onclick = function () {
                        el('hdfHeadDetailID').value = a.getAttribute('data-id'); el('txtHeadCaption').value = a.getAttribute('data-text');
                        ObneLix.call('GetRate', { ID: int('hdfHeadDetailID'), tablename: t, IsShowOnWard: h.IsShowOnWard, WardID: int('hdfWardID'), HeadID: h.HeadSettingID },
                            function (rate) { el('txtRate').value = rate; calc(); });
                        el('tblPick').innerHTML = '';
                    };
                });
            });
        });
    }
    function calc() {
        el('txtAmount').value = num('txtRate') * (int('txtQty') || 1);
        if (num('txtDisPer') > 0) el('txtDisAmt').value = (num('txtAmount') * num('txtDisPer') / 100).toFixed(2);
        el('txtNetAmount').value = num('txtAmount') - num('txtDisAmt');
    }
    function saveCharge() {
        if (!int('hdfIPDID')) { alertify.log('Select the IPD'); return; }
        if (!int('ddlHead')) { alertify.log('Select the head'); return; }
        calc();
        var c = { PCID: int('hdfPCID'), HeadID: int('ddlHead'), Head: selText('ddlHead'), HeadDetailID: int('hdfHeadDetailID'), HeadDetail: el('txtHeadCaption').value,
            HeadTable: head ? head.HeadTable : '', Dated: el('txtChargeDate').value || today(), Timed: el('txtChargeTime').value, IPDID: int('hdfIPDID'),
            BillTypeID: int('hdfBillTypeID'), PanelID: int('hdfPanelID'), Rate: num('txtRate'), Qty: int('txtQty') || 1, Amt: num('txtAmount'),
            DisByID: int('ddlDisBy'), DisPer: num('txtDisPer'), DisAmt: num('txtDisAmt'), NetPay: num('txtNetAmount'), ShowOnBill: el('chkShowOnBill').checked,
            BillID: int('hdfBillID') };
        ObneLix.call('SavePatientCharges', { bobj: c }, function (r) {
            if (r && r.MsgID > 0) { alertify.success(r.Msg); el('hdfPCID').value = 0; loadCharges(); loadAmounts(); } else alertify.error(r ? r.Msg : 'Error');
        });
    }
    function loadCharges() {
        var view = el('rbSummary').checked ? 'Summary' : 'Detail';
        ObneLix.call('GetPatientChargeList', { IPDID: int('hdfIPDID'), ViewType: view }, function (d) {
            ObneLix.table('tblCharges', d, view == 'Summary' ? ['Head', 'HeadDetail', 'Rate', 'Qty', 'Amt', 'DisAmt', 'NetPay']
                : (el('chkWithDate').checked ? ['Dated', 'Timed', 'Head', 'HeadDetail', 'Rate', 'Qty', 'Amt', 'DisAmt', 'NetPay'] : ['Head', 'HeadDetail', 'Rate', 'Qty', 'Amt', 'DisAmt', 'NetPay']),
                function (item, tr) {
                    if (view == 'Summary') return;
                    tr.style.cursor = 'pointer'; tr.onclick = function () { ObneLix.call('GetPatientChargeByID', { PCID: item.PCID }, showCharge); };
                });
        });
    }
    function showCharge(c) {
        if (!c) return;
        el('hdfPCID').value = c.PCID; el('ddlHead').value = c.HeadID; el('hdfHeadDetailID').value = c.HeadDetailID; el('txtHeadCaption').value = c.HeadDetail;
        el('txtChargeDate').value = c.Dated; el('txtChargeTime').value = c.Timed; el('txtRate').value = c.Rate; el('txtQty').value = c.Qty;
        el('txtAmount').value = c.Amt; el('txtDisAmt').value = c.DisAmt; el('txtNetAmount').value = c.NetPay; el('chkShowOnBill').checked = c.ShowOnBill;
        head = { HeadTable: c.HeadTable };
    }
    function deleteCharge() {
        if (int('hdfPCID') > 0) ObneLix.call('DeletePatientCharges', { PCID: int('hdfPCID'), BillID: int('hdfBillID'), IPDID: int('hdfIPDID') },
            function (r) { alertify.log(r); el('hdfPCID').value = 0; loadCharges(); loadAmounts(); });
    }
    function loadAmounts() {
        ObneLix.call('GetAmountDetails', { IPDID: int('hdfIPDID') }, function (json) {
            var a = JSON.parse(json || '[]')[0]; if (!a) return;
            el('txtTAmount').value = a.TotalAmount; el('txtAdvanceAmt').value = a.AdvAmount; el('txtRefundAmt').value = a.RefundedAmount; billCalc();
        });
    }
    function loadReceipts() {
        ObneLix.call('GetRefundReceiptListByID', { IPDID: int('hdfIPDID') }, function (d) {
            ObneLix.table('tblReceipts', (d.ReceiptList || []).concat(d.RefundList || []), ['Type', 'RefNo', 'Dated', 'Paymode', 'Amount']);
        });
    }
    function billCalc() {
        if (num('txtDiscPer') > 0) el('txtDiscAmt').value = (num('txtTAmount') * num('txtDiscPer') / 100).toFixed(2);
        el('txtNetAmt').value = num('txtTAmount') - num('txtDiscAmt') + num('txtExtra');
        el('txtFinalAmt').value = num('txtNetAmt') - num('txtAdvanceAmt') + num('txtRefundAmt');
    }
    function saveBill() {
        if (!int('hdfIPDID')) { alertify.log('Select the IPD'); return; }
        billCalc();
        var b = { BillID: int('hdfBillID'), BillTypeID: int('hdfBillTypeID'), BillNo: el('txtBillNo').value, BillKey: 0, EntryMode: '1',
            BillDate: el('txtBillDate').value || today(), BillTime: el('txtBillTime').value, RefID: int('hdfIPDID'), PanelID: int('hdfPanelID'),
            TotalAmount: num('txtTAmount'), DisByID: int('ddlDiscBy'), DisPer: num('txtDiscPer'), DisAmt: num('txtDiscAmt'), ExtraByID: int('ddlExtraBy'),
            ExtraAmt: num('txtExtra'), NetAmount: num('txtNetAmt'), DiscountedAmt: num('txtTAmount') - num('txtDiscAmt'), AdvAmount: num('txtAdvanceAmt'),
            RefundedAmount: num('txtRefundAmt'), FinalAmount: num('txtFinalAmt'), DOD: el('txtDischargeDate').value, TOD: el('txtDischargeTime').value,
            DischargeStatus: int('ddlStatus') ? selText('ddlStatus') : '' };
        ObneLix.call('SaveIPDBill', { bobj: b }, function (r) {
            if (r && r.MsgID > 0) { alertify.success(r.Msg); el('hdfBillID').value = r.MsgID; loadActive(); loadBills(); } else alertify.error(r ? r.Msg : 'Error');
        });
    }
    function showBill(o) {
        if (!o || !o.BOIPDBill) return;
        var b = o.BOIPDBill;
        el('hdfBillID').value = b.BillID; el('txtBillNo').value = b.BillNo; el('txtBillDate').value = b.BillDate; el('txtBillTime').value = b.BillTime;
        el('txtTAmount').value = b.TotalAmount; el('txtDiscPer').value = b.DisPer; el('txtDiscAmt').value = b.DisAmt; el('txtExtra').value = b.ExtraAmt;
        el('txtNetAmt').value = b.NetAmount; el('txtAdvanceAmt').value = b.AdvAmount; el('txtRefundAmt').value = b.RefundedAmount; el('txtFinalAmt').value = b.FinalAmount;
        el('txtDischargeDate').value = b.DOD; el('txtDischargeTime').value = b.TOD;
        el('hdfBillTypeID').value = b.BillTypeID; el('ddlDiscBy').value = b.DisByID; el('ddlExtraBy').value = b.ExtraByID;
        Array.prototype.forEach.call(el('ddlStatus').options, function (o, k) { if (o.text == b.DischargeStatus) el('ddlStatus').selectedIndex = k; });
        if (o.BOIPD) { el('hdfIPDID').value = o.BOIPD.IPDID; el('txtIPDNo').value = o.BOIPD.IPDNo; el('txtPatient').value = o.BOIPD.Patient; el('txtUHID').value = o.BOIPD.PRN; }
    }
    function loadBills() {
        ObneLix.call('GetBillList', { FromDate: el('txtFrom').value, ToDate: el('txtTo').value }, function (d) {
            ObneLix.table('tblBills', d, ['BillNo', 'BillDate', 'IPDNo', 'Patient', 'AgeSex', 'DoctorName', 'Room'], function (item, tr) {
                tr.style.cursor = 'pointer'; tr.onclick = function () { ObneLix.call('GetBillByID', { BillID: item.BillID, IDName: 'BillID' }, showBill); };
            });
        });
    }
    function findBill() {
        ObneLix.call('GetBillIDByBillNo', { BillNo: el('txtBillNo').value, BillDate: el('txtBillDate').value }, function (id) {
            if (parseInt(id, 10) > 0) ObneLix.call('GetBillByID', { BillID: parseInt(id, 10), IDName: 'BillID' }, showBill);
        });
    }
    function cancelBill() {
        if (int('hdfBillID') > 0) ObneLix.call('CancelBill', { BillID: int('hdfBillID'), Remark: el('txtCancelRemark').value },
            function (r) { alertify.log(r); el('hdfBillID').value = 0; loadActive(); loadBills(); });
    }
    function roomFor() { return el('rbNewRoom').checked ? 'NEW' : (el('rbAdmitRoom').checked ? 'ADMIT' : 'CURRENT'); }
    function loadRooms() {
        var id = int('hdfIPDID'); if (!id) return;
        ObneLix.call('GetRoomDetailsByIPDID', { IPDID: id }, function (r) {
            if (!r) return;
            el('hdfAdmitRoomID').value = r.AdmitRoomID; el('txtAdmitRoomPOP').value = r.AdmitRoom; el('txtAdmitDate').value = r.AdmitRoomDate;
            el('txtAdmitTime').value = r.AdmitRoomTime; el('hdfCurrentRoomID').value = r.CurrentRoomID; el('txtCurrentRoom').value = r.CurrentRoom;
            el('txtCRDate').value = r.CurrentRoomDate; el('txtCRTime').value = r.CurrentRoomTime; el('hdfHeadID').value = r.HeadID; el('hdfHead').value = r.Head;
            ObneLix.call('GetRoomChargesList', { IPDID: id, HeadID: r.HeadID }, function (d) { ObneLix.table('tblRooms', d, ['Dated', 'Timed', 'RoomNo']); });
        });
        ObneLix.call('GetActiveAvailableRoomsByIPDID', { IPDID: id, BindFor: roomFor() }, function (d) { ObneLix.fill('ddlNewRoom', d, 'RoomId', 'Room_Ward_Rate'); });
    }
    function newRoomChanged() {
        var p = selText('ddlNewRoom').split(' | ');
        el('txtNewRoomRate').value = p.length > 2 ? p[2] : 0; roomCalc();
    }
    function roomCalc() {
        el('txtAmt').value = num('txtNewRoomRate') * (int('txtRoomQty') || 1);
        if (num('txtNewDisPer') > 0) el('txtNewDisAmt').value = (num('txtAmt') * num('txtNewDisPer') / 100).toFixed(2);
        el('txtNewNet').value = num('txtAmt') - num('txtNewDisAmt');
    }
    function saveRoom() {
        roomCalc();
        var p = selText('ddlNewRoom').split(' | ');
        var r = { IPDID: int('hdfIPDID'), AdmitRoomID: int('hdfAdmitRoomID'), AdmitRoom: el('txtAdmitRoomPOP').value, CurrentRoomID: int('hdfCurrentRoomID'),
            CurrentRoom: el('txtCurrentRoom').value, NewRoomID: int('ddlNewRoom'), NewRoomNo: p.length > 2 ? p[1] : '', SaveFor: roomFor(), HeadID: int('hdfHeadID'),
            Head: el('hdfHead').value, BillTypeID: int('hdfBillTypeID'), PanelID: int('hdfPanelID'), Rate: num('txtNewRoomRate'), Qty: int('txtRoomQty') || 1,
            Amt: num('txtAmt'), DisByID: int('ddlNewDisByID'), DisPer: num('txtNewDisPer'), DisAmt: num('txtNewDisAmt'), NetPay: num('txtNewNet') };
        ObneLix.call('SaveRoomCharges', { bobj: r }, function (res) {
            if (res && res.MsgID > 0) alertify.success(res.Msg); else alertify.error('The room is not free');
            loadRooms(); loadCharges(); loadAmounts();
        });
    }
    function undoRoom() {
        ObneLix.call('UndoRoomDetails', { IPDID: int('hdfIPDID'), HeadID: int('hdfHeadID') }, function (r) { alertify.log(r); loadRooms(); loadCharges(); loadAmounts(); });
    }
    function printProvisional() { ObneLix.call('PrintProvisionalBill', { ID: int('hdfIPDID') }, function (r) { if (r != 'Error') ObneLix.print(r); }); }
    function printBill() { ObneLix.call('PrintBill', { ID: int('hdfBillID') }, function (r) { if (r != 'Error') ObneLix.print(r); }); }
    window.addEventListener('load', function () {
        ['txtFrom', 'txtTo', 'txtBillDate', 'txtChargeDate'].forEach(function (id) { if (!el(id).value) el(id).value = today(); });
        loadActive(); loadBills();
    });
</script>
<style>#tblPick a.lnkeditlist::after { content: 'Select'; }</style>
</asp:Content>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hdfIPDID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfBillTypeID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPanelID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfHeadDetailID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfPCID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfBillID" runat="server" ClientIDMode="Static" Value="0" />
    <asp:HiddenField ID="hdfWardID" runat="server" ClientIDMode="Static" Value="0" />
    <p>Admitted patients</p>
    <table id="tblActive" border="1"></table>
    <table>
        <tr><td>IPD No / date</td><td><asp:TextBox ID="txtIPDNo" runat="server" ClientIDMode="Static" size="6" /> <asp:TextBox ID="txtIPDDate" runat="server" ClientIDMode="Static" size="10" />
            <asp:TextBox ID="txtIPDTime" runat="server" ClientIDMode="Static" size="8" /> <input type="button" value="Find" onclick="findIPD()" /></td></tr>
        <tr><td>Patient</td><td><asp:TextBox ID="txtUHID" runat="server" ClientIDMode="Static" size="8" /> <asp:TextBox ID="txtPatient" runat="server" ClientIDMode="Static" />
            <asp:TextBox ID="txtAgeSex" runat="server" ClientIDMode="Static" size="10" /> Type <asp:TextBox ID="txtPType" runat="server" ClientIDMode="Static" size="8" /></td></tr>
        <tr><td>Panel / file</td><td><asp:TextBox ID="txtPanel" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtFileNo" runat="server" ClientIDMode="Static" />
            Room <asp:TextBox ID="txtAdmitRoom" runat="server" ClientIDMode="Static" size="6" /> Doctor <asp:TextBox ID="txtDoctor" runat="server" ClientIDMode="Static" /></td></tr>
    </table>
    <fieldset><legend>Charges</legend>
        Head <asp:DropDownList ID="ddlHead" runat="server" ClientIDMode="Static" onchange="headChanged()" />
        Date <asp:TextBox ID="txtChargeDate" runat="server" ClientIDMode="Static" size="10" /> Time <asp:TextBox ID="txtChargeTime" runat="server" ClientIDMode="Static" size="6" />
        Detail <asp:TextBox ID="txtHeadCaption" runat="server" ClientIDMode="Static" />
        Qty <asp:TextBox ID="txtQty" runat="server" ClientIDMode="Static" size="3" Text="1" onchange="calc()" /> Rate <asp:TextBox ID="txtRate" runat="server" ClientIDMode="Static" size="7" onchange="calc()" />
        Amount <asp:TextBox ID="txtAmount" runat="server" ClientIDMode="Static" size="7" />
        Discount <asp:DropDownList ID="ddlDisBy" runat="server" ClientIDMode="Static" /> % <asp:TextBox ID="txtDisPer" runat="server" ClientIDMode="Static" size="4" onchange="calc()" />
        Rs <asp:TextBox ID="txtDisAmt" runat="server" ClientIDMode="Static" size="6" onchange="calc()" /> Net <asp:TextBox ID="txtNetAmount" runat="server" ClientIDMode="Static" size="7" />
        <asp:CheckBox ID="chkShowOnBill" runat="server" ClientIDMode="Static" Text="Show on bill" Checked="true" />
        <table id="tblPick" border="1"></table>
        <input id="btnSave" runat="server" clientidmode="Static" type="button" value="Save charge" onclick="saveCharge()" />
        <input id="btnPrint" runat="server" clientidmode="Static" type="button" value="Provisional bill" onclick="printProvisional()" />
        <input id="btnDelete" runat="server" clientidmode="Static" type="button" value="Delete charge" onclick="deleteCharge()" />
        <input id="btnRoomCharges" runat="server" clientidmode="Static" type="button" value="Rooms" onclick="loadRooms()" />
        <br /><asp:RadioButton ID="rbSummary" runat="server" ClientIDMode="Static" GroupName="view" Text="Summary" onclick="loadCharges()" />
        <asp:RadioButton ID="rbDetail" runat="server" ClientIDMode="Static" GroupName="view" Text="Detail" Checked="true" onclick="loadCharges()" />
        <asp:CheckBox ID="chkWithDate" runat="server" ClientIDMode="Static" Text="With date" onclick="loadCharges()" />
        <table id="tblCharges" border="1"></table>
    </fieldset>
    <fieldset><legend>Rooms</legend>
        <asp:RadioButton ID="rbAdmitRoom" runat="server" ClientIDMode="Static" GroupName="room" Text="Admit room" onclick="loadRooms()" />
        <asp:HiddenField ID="hdfAdmitRoomID" runat="server" ClientIDMode="Static" Value="0" />
        <asp:TextBox ID="txtAdmitRoomPOP" runat="server" ClientIDMode="Static" size="6" /> <asp:TextBox ID="txtAdmitDate" runat="server" ClientIDMode="Static" size="10" /> <asp:TextBox ID="txtAdmitTime" runat="server" ClientIDMode="Static" size="6" />
        <asp:RadioButton ID="rbCurrentRoom" runat="server" ClientIDMode="Static" GroupName="room" Text="Current room" onclick="loadRooms()" />
        <asp:HiddenField ID="hdfCurrentRoomID" runat="server" ClientIDMode="Static" Value="0" />
        <asp:TextBox ID="txtCurrentRoom" runat="server" ClientIDMode="Static" size="6" /> <asp:TextBox ID="txtCRDate" runat="server" ClientIDMode="Static" size="10" /> <asp:TextBox ID="txtCRTime" runat="server" ClientIDMode="Static" size="6" />
        <asp:RadioButton ID="rbNewRoom" runat="server" ClientIDMode="Static" GroupName="room" Text="Shift to" Checked="true" onclick="loadRooms()" />
        <input id="btnUndoRoom" runat="server" clientidmode="Static" type="button" value="Undo shift" onclick="undoRoom()" />
        <asp:HiddenField ID="hdfHeadID" runat="server" ClientIDMode="Static" Value="0" />
        <asp:HiddenField ID="hdfHead" runat="server" ClientIDMode="Static" />
        <br />Room <asp:DropDownList ID="ddlNewRoom" runat="server" ClientIDMode="Static" onchange="newRoomChanged()" />
        Qty <asp:TextBox ID="txtRoomQty" runat="server" ClientIDMode="Static" size="3" Text="1" onchange="roomCalc()" /> Rate <asp:TextBox ID="txtNewRoomRate" runat="server" ClientIDMode="Static" size="7" onchange="roomCalc()" />
        Amount <asp:TextBox ID="txtAmt" runat="server" ClientIDMode="Static" size="7" />
        Discount <asp:DropDownList ID="ddlNewDisByID" runat="server" ClientIDMode="Static" /> % <asp:TextBox ID="txtNewDisPer" runat="server" ClientIDMode="Static" size="4" onchange="roomCalc()" />
        Rs <asp:TextBox ID="txtNewDisAmt" runat="server" ClientIDMode="Static" size="6" onchange="roomCalc()" /> Net <asp:TextBox ID="txtNewNet" runat="server" ClientIDMode="Static" size="7" />
        <input id="btnSaveRoomCharge" runat="server" clientidmode="Static" type="button" value="Save room" onclick="saveRoom()" />
        <input id="btnRefreshRoomCharge" runat="server" clientidmode="Static" type="button" value="Refresh" onclick="loadRooms()" />
        <table id="tblRooms" border="1"></table>
    </fieldset>
    <fieldset><legend>Receipts and refunds</legend><table id="tblReceipts" border="1"></table></fieldset>
    <fieldset><legend>Bill</legend>
        Bill No <asp:TextBox ID="txtBillNo" runat="server" ClientIDMode="Static" size="6" /> Date <asp:TextBox ID="txtBillDate" runat="server" ClientIDMode="Static" size="10" />
        Time <asp:TextBox ID="txtBillTime" runat="server" ClientIDMode="Static" size="6" /> <input type="button" value="Find bill" onclick="findBill()" />
        <br />Discharge <asp:TextBox ID="txtDischargeDate" runat="server" ClientIDMode="Static" size="10" /> <asp:TextBox ID="txtDischargeTime" runat="server" ClientIDMode="Static" size="6" />
        Status <asp:DropDownList ID="ddlStatus" runat="server" ClientIDMode="Static" />
        <br />Total <asp:TextBox ID="txtTAmount" runat="server" ClientIDMode="Static" size="8" />
        Discount <asp:DropDownList ID="ddlDiscBy" runat="server" ClientIDMode="Static" /> % <asp:TextBox ID="txtDiscPer" runat="server" ClientIDMode="Static" size="4" onchange="billCalc()" />
        Rs <asp:TextBox ID="txtDiscAmt" runat="server" ClientIDMode="Static" size="7" onchange="billCalc()" />
        Extra <asp:DropDownList ID="ddlExtraBy" runat="server" ClientIDMode="Static" /> <asp:TextBox ID="txtExtra" runat="server" ClientIDMode="Static" size="7" onchange="billCalc()" />
        Net <asp:TextBox ID="txtNetAmt" runat="server" ClientIDMode="Static" size="8" /> Advance <asp:TextBox ID="txtAdvanceAmt" runat="server" ClientIDMode="Static" size="8" />
        Refund <asp:TextBox ID="txtRefundAmt" runat="server" ClientIDMode="Static" size="8" /> Final <asp:TextBox ID="txtFinalAmt" runat="server" ClientIDMode="Static" size="8" />
        <br /><input id="btnSaveBill" runat="server" clientidmode="Static" type="button" value="Save bill" onclick="saveBill()" />
        <input id="btnRefreshBill" runat="server" clientidmode="Static" type="button" value="Refresh" onclick="loadAmounts()" />
        <input id="btnPrintBill" runat="server" clientidmode="Static" type="button" value="Print bill" onclick="printBill()" />
        <input id="btnCancelBill" runat="server" clientidmode="Static" type="button" value="Cancel bill" onclick="cancelBill()" />
    </fieldset>
    <p>Bills from <asp:TextBox ID="txtFrom" runat="server" ClientIDMode="Static" size="10" /> to <asp:TextBox ID="txtTo" runat="server" ClientIDMode="Static" size="10" />
        <input type="button" value="Show" onclick="loadBills()" />
        Cancel remark <asp:TextBox ID="txtCancelRemark" runat="server" ClientIDMode="Static" />
        <input id="btnCancelIPDBill" runat="server" clientidmode="Static" type="button" value="Cancel bill" onclick="cancelBill()" /></p>
    <table id="tblBills" border="1"></table>
</asp:Content>

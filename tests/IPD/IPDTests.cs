/*
 * Exercises the in-patient screens: admission on IPD.aspx, charges, room shifts and the final bill
 * on IPDBill.aspx, and the room status pages, all through page-method calls on a logged-in Site.
 * Ward creates a fresh ward with two rooms so each test works on rooms of its own; Admission
 * builds the SaveIPD payload and Admit sends it and returns the new IPDID. A test creates its
 * ward, admits into one of its rooms, then calls the screens in the order a user would, and
 * several asserts depend on that order, such as a room shift being undone before the amounts are
 * read.
 */
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.IPD
{
    public class IPDTests
    {
        internal const string Ipd = "Pages/Transaction/IPD.aspx";
        const string Bill = "Pages/Transaction/IPDBill.aspx";
        const string Status = "Pages/Transaction/RoomStatus.aspx";
        /// <summary>
        /// Dates go to the pages as dd/MM/yyyy text, the form the returned dates are compared
        /// against as well.
        /// </summary>
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        /// <summary>A ward of its own with two rooms (rates 500 and 800): [ward, room1, room2] ids.</summary>
        internal static int[] Ward(out string room1, out string room2)
        {
            // The ward is found again by its name, so this name must not match any other ward's.
            string w = Site.Unique("WD");
            room1 = w + "-1"; room2 = w + "-2";
            Site.Sql("INSERT INTO tbWard (WardName, Charges) VALUES ('" + w + "', 500)");
            int ward = Convert.ToInt32(Site.Sql("SELECT WardID FROM tbWard WHERE WardName = '" + w + "'").Rows[0][0]);
            Site.Sql("INSERT INTO tbRoom (WardID, RoomNo, Rate) VALUES (" + ward + ", '" + room1 + "', 500), (" + ward + ", '" + room2 + "', 800)");
            // Ordered by RoomId, so index 0 is room1 (rate 500) and index 1 room2 (rate 800) as
            // long as room1 gets the lower id.
            DataTable r = Site.Sql("SELECT RoomId FROM tbRoom WHERE WardID = " + ward + " ORDER BY RoomId");
            return new[] { ward, Convert.ToInt32(r.Rows[0][0]), Convert.ToInt32(r.Rows[1][0]) };
        }

        /// <summary>The SaveIPD arguments as the page sends them.</summary>
        internal static object Admission(int ipdId, int pid, string name, string mobile, int roomId, string roomNo, double rate, double paid)
        {
            // IPDID and PID of 0 save a new admission and patient; passing an existing pair makes
            // SaveIPD update them instead. Payable equals Paid with Balance 0, and IsPaid is set
            // only when paid is above 0: paid 300 gives IsPaid true and a receipt of 300, paid 0
            // gives IsPaid false.
            return new
            {
                Ipdobj = new { IPDID = ipdId, IPDNo = "", IPDDate = Today, IPDTime = "14:30", AgeY = 40, AgeM = 0, AgeD = 0, DoctorID = 0, ProID = 0,
                    AdmitRoomID = roomId, AdmitRoomNo = roomNo, RoomID = roomId, Room = roomNo, Rate = rate, CaseType = 0, RefByID = 0, PanelID = 0,
                    Panel = "", CareName = "Care", CareContact = "1", CareAddress = "", CareRelation = 0, PatientType = "General", FileNumber = "F1",
                    PatientBillType = "Cash", MLCType = "No", MLCNo = "", AccidentPalace = "", PoliceStation = 0, Identification = "", RegCharges = 100,
                    InsuranceCompany = "", PolicyNo = "", CardNo = "", ValidUpto = "", CCNANo = "", IsPaid = paid > 0 },
                pobj = new { PID = pid, Dated = Today, PRN = "", PInitial = "Mr.", PatientName = name, Sex = "Male", RegType = "IPD", AgeY = "40",
                    AgeM = "0", AgeD = "0", DOB = "01/01/1986", Mobile1 = mobile, Mobile2 = "", Address = "Street", StateID = 0, CityID = 0, AreaID = "0",
                    EmailID = "", PanelID = "0", FileNo = "", G1Initial = "S/O", G1Name = "Father", G2Initial = "", G2Name = "", Occupation = "",
                    ReligionId = "", IsLock = false },
                robj = new { ReceiptID = 0, Payable = paid, Paid = paid, Balance = 0, PayMode = "Cash", RefNo = "", RefDate = "", RefAmount = 0,
                    BankId = 0, Branch = "" }
            };
        }

        internal static int Admit(Site site, string name, int roomId, string roomNo, double rate, double paid)
        {
            // Every admission made here uses the same mobile number; MsgID carries the new IPDID
            // once Msg reports success.
            JToken r = site.Call(Ipd, "SaveIPD", Admission(0, 0, name, "9100000000", roomId, roomNo, rate, paid));
            Assert.AreEqual("Save Successfully", (string)r["Msg"]);
            return (int)r["MsgID"];
        }

        [Test]
        public void AdmissionSavesListsGetsUpdatesAndCancels()
        {
            var site = new Site();
            StringAssert.Contains("txtPatientName", site.Open(Ipd));
            string r1, r2;
            int[] w = Ward(out r1, out r2);
            Assert.IsTrue(site.Call(Ipd, "BindComboBox", new { BindFor = "ddlAdmitRoom" }).Any(x => (int)x["RoomId"] == w[1]));
            Assert.IsTrue(site.Call(Ipd, "BindComboBox", new { BindFor = "ddlGaurdian1" }).Any(x => (string)x["ComboItem"] == "S/O"));
            // The next IPD number, read before either admission, so it must match the first one
            // saved (ida) below.
            string ipdNo = (string)site.Call(Ipd, "GetMaxIPDNo_PRN", new { Date = Today })[0];

            string a = Site.Unique("IA"), b = Site.Unique("IB");
            int ida = Admit(site, a, w[1], r1, 500, 1000);
            int idb = Admit(site, b, w[2], r2, 800, 0);
            JArray list = (JArray)site.Call(Ipd, "GetIPDListByDate", new { FDate = Today, TDate = Today });
            Assert.AreEqual(ipdNo, (string)list.First(x => (int)x["IPDID"] == ida)["IPDNo"]);
            Assert.IsTrue(list.Any(x => (int)x["IPDID"] == idb));

            JToken got = site.Call(Ipd, "GetIPDById", new { ID = ida });
            Assert.AreEqual(a, (string)got["Patient"]["PatientName"]);
            Assert.AreEqual(r1, (string)got["IPD"]["Room"]);
            Assert.AreEqual("14:30", (string)got["IPD"]["IPDTime"], "an afternoon admission keeps its time");
            Assert.AreEqual(1000.0, (double)got["Receipt"]["Paid"]);
            // GetIPDReceiptID returns the receipt id as text, so the number from GetIPDById is
            // compared in its string form.
            Assert.AreEqual(got["Receipt"]["ReceiptID"].ToString(), (string)site.Call(Ipd, "GetIPDReceiptID", new { ID = ida }));
            // the room is taken now: no longer offered, and a second admission into it is refused
            Assert.IsFalse(site.Call(Ipd, "BindComboBox", new { BindFor = "ddlAdmitRoom" }).Any(x => (int)x["RoomId"] == w[1]));
            // Same room w[1] that ida already holds: refused with MsgID 0 and a message saying the
            // room is taken.
            JToken refused = site.Call(Ipd, "SaveIPD", Admission(0, 0, Site.Unique("IC"), "1", w[1], r1, 500, 0));
            Assert.AreEqual(0, (int)refused["MsgID"]);
            StringAssert.Contains("room is taken", (string)refused["Msg"]);

            // change the patient's mobile and the TPA details
            int pid = (int)got["Patient"]["PID"];
            // Passing ida and its PID turns SaveIPD into an update of the existing admission and
            // patient.
            Assert.AreEqual("Update Successfully", (string)site.Call(Ipd, "SaveIPD", Admission(ida, pid, a, "9199999999", w[1], r1, 500, 0))["Msg"]);
            Assert.AreEqual("9199999999", (string)site.Call(Ipd, "GetIPDById", new { ID = ida })["Patient"]["Mobile1"]);
            // UpdateTPA takes only the insurance fields; the ValidUpto date goes as dd/MM/yyyy and
            // is read back unchanged below.
            Assert.AreEqual("Update TPA Successfully", (string)site.Call(Ipd, "UpdateTPA", new { Ipdobj = new { IPDID = ida, PolicyNo = "POL1",
                ValidUpto = "31/12/2026", InsuranceCompany = "", CardNo = "C1", CCNANo = "", FileNumber = "F2", PatientBillType = "Credit", PanelID = 0 } }));
            got = site.Call(Ipd, "GetIPDById", new { ID = ida });
            Assert.AreEqual("POL1", (string)got["IPD"]["PolicyNo"]);
            Assert.AreEqual("31/12/2026", (string)got["IPD"]["ValidUpto"]);

            // the patient comes back through the patient list and by PID
            Assert.IsTrue(((JArray)site.Call(Ipd, "GetPListByDate", new { FDate = Today, TDate = Today })).Any(x => (int)x["PID"] == pid));
            Assert.AreEqual(40, (int)site.Call(Ipd, "GetPDetailByPID", new { PID = pid })["AgeY"]);
            // Print methods return a report link naming its stored procedure; only that procName
            // part is checked.
            StringAssert.Contains("procName=usp_REPORT_IPDReg", (string)site.Call(Ipd, "PrintIPDReg", new { ID = ida }));

            // Cancelling idb drops it from the date list and frees room w[2] for new admissions.
            Assert.AreEqual("Cancel Successfully", (string)site.Call(Ipd, "CancelIPD", new { IPDID = idb, Remark = "wrong patient" }));
            list = (JArray)site.Call(Ipd, "GetIPDListByDate", new { FDate = Today, TDate = Today });
            Assert.IsFalse(list.Any(x => (int)x["IPDID"] == idb));
            Assert.IsTrue(site.Call(Ipd, "BindComboBox", new { BindFor = "ddlAdmitRoom" }).Any(x => (int)x["RoomId"] == w[2]));
        }

        /// <summary>
        /// One patient-charge row with no discount, so Amt and NetPay are both rate × qty, e.g. 200
        /// × 2 = 400. A pcid of 0 adds a charge, an existing PCID updates it.
        /// </summary>
        static JToken Charge(int pcid, int ipd, int headId, string head, double rate, int qty)
        {
            return JToken.FromObject(new { PCID = pcid, HeadID = headId, Head = head, HeadDetailID = 0, HeadDetail = head, HeadTable = "tbHeadSetting",
                Dated = Today, Timed = "11:00", IPDID = ipd, BillTypeID = 1, PanelID = 0, Rate = rate, Qty = qty, Amt = rate * qty, DisByID = 0,
                DisPer = 0, DisAmt = 0, NetPay = rate * qty, ShowOnBill = true, BillID = 0 });
        }

        [Test]
        public void BillTakesChargesRoomShiftsAndDischarge()
        {
            var site = new Site();
            string r1, r2, name = Site.Unique("BL");
            int[] w = Ward(out r1, out r2);
            // The 300 paid at admission becomes the advance the bill subtracts later.
            int ipd = Admit(site, name, w[1], r1, 500, 300);
            StringAssert.Contains("ddlHead", site.Open(Bill));
            Assert.IsTrue(((JArray)site.Call(Bill, "GetActiveIPDList")).Any(x => (int)x["IPDID"] == ipd));
            string ipdNo = (string)site.Call(Ipd, "GetIPDById", new { ID = ipd })["IPD"]["IPDNo"];
            JToken found = site.Call(Bill, "GetIPDIDByIPDNo", new { IPDNo = ipdNo, IPDDate = Today });
            Assert.AreEqual(ipd, (int)found["MsgID"]);
            Assert.AreEqual("TRUE", (string)found["Msg"]);
            // GetIPDDetailsByID returns a JSON string, and WardID comes back as text inside it.
            Assert.AreEqual(w[0].ToString(), (string)JArray.Parse((string)site.Call(Bill, "GetIPDDetailsByID", new { ID = ipd }))[0]["WardID"]);

            JToken nursing = site.Call(Bill, "BindComboBox", new { BindFor = "ddlHead" }).First(x => (string)x["Head"] == "Nursing Charges");
            int head = (int)nursing["HeadSettingID"];
            Assert.AreEqual("Nursing Charges", (string)site.Call(Bill, "GetHeadDetailByID", new { HeadID = head, WardID = w[0] })["Head"]);
            int pc1 = (int)site.Call(Bill, "SavePatientCharges", new { bobj = Charge(0, ipd, head, "Nursing Charges", 200, 2) })["MsgID"];
            int pc2 = (int)site.Call(Bill, "SavePatientCharges", new { bobj = Charge(0, ipd, head, "Nursing Charges", 100, 1) })["MsgID"];
            Assert.IsTrue(pc1 > 0 && pc2 > 0);
            JArray charges = (JArray)site.Call(Bill, "GetPatientChargeList", new { IPDID = ipd, ViewType = "Detail" });
            Assert.AreEqual(new[] { 500.0, 400.0, 100.0 }, charges.Select(c => (double)c["NetPay"]).ToArray());   // the admission's room day first
            // Raising pc1's quantity to 3 makes it 600; with pc2 deleted, the summary below totals
            // 500 + 600 = 1100.
            Assert.AreEqual("Update Successfully", (string)site.Call(Bill, "SavePatientCharges", new { bobj = Charge(pc1, ipd, head, "Nursing Charges", 200, 3) })["Msg"]);
            Assert.AreEqual(3, (int)site.Call(Bill, "GetPatientChargeByID", new { PCID = pc1 })["Qty"]);
            Assert.AreEqual("Delete Successfully", (string)site.Call(Bill, "DeletePatientCharges", new { PCID = pc2, BillID = 0, IPDID = ipd }));
            Assert.IsTrue((bool)site.Call(Bill, "CheckChargesApplied", new { IPDID = ipd }));
            JArray summary = (JArray)site.Call(Bill, "GetPatientChargeList", new { IPDID = ipd, ViewType = "Summary" });
            Assert.AreEqual(1100.0, summary.Sum(c => (double)c["NetPay"]));

            // shift to the second room, see it taken, take the shift back
            JToken rooms = site.Call(Bill, "GetRoomDetailsByIPDID", new { IPDID = ipd });
            Assert.AreEqual(r1, (string)rooms["AdmitRoom"]);
            // BindFor NEW lists rooms the admission can move into; room w[2] is still free at this
            // point.
            Assert.IsTrue(site.Call(Bill, "GetActiveAvailableRoomsByIPDID", new { IPDID = ipd, BindFor = "NEW" }).Any(x => (int)x["RoomId"] == w[2]));
            // A shift out of the admit room into room 2 at 800 a day, filed under the room head
            // that GetRoomDetailsByIPDID reported.
            var shift = new { IPDID = ipd, AdmitRoomID = w[1], AdmitRoom = r1, CurrentRoomID = w[1], CurrentRoom = r1, NewRoomID = w[2], NewRoomNo = r2,
                SaveFor = "NEW", HeadID = (int)rooms["HeadID"], Head = (string)rooms["Head"], BillTypeID = 1, PanelID = 0, Rate = 800, Qty = 1, Amt = 800,
                DisByID = 0, DisPer = 0, DisAmt = 0, NetPay = 800 };
            Assert.AreEqual(1, (int)site.Call(Bill, "SaveRoomCharges", new { bobj = shift })["MsgID"]);
            Assert.AreEqual(r2, (string)site.Call(Bill, "GetRoomDetailsByIPDID", new { IPDID = ipd })["CurrentRoom"]);
            // One room-charge row per room held: the admit room's and the new room's.
            Assert.AreEqual(2, ((JArray)site.Call(Bill, "GetRoomChargesList", new { IPDID = ipd, HeadID = (int)rooms["HeadID"] })).Count);
            StringAssert.Contains(name, (string)site.Call(Status, "GetRoom", new { All = 1 }));
            // Undo takes back the shift and returns the current room to r1; a second undo straight
            // after is not reported as successful.
            Assert.AreEqual("Undo Successfully", (string)site.Call(Bill, "UndoRoomDetails", new { IPDID = ipd, HeadID = (int)rooms["HeadID"] }));
            Assert.AreEqual(r1, (string)site.Call(Bill, "GetRoomDetailsByIPDID", new { IPDID = ipd })["CurrentRoom"]);
            Assert.AreNotEqual("Undo Successfully", (string)site.Call(Bill, "UndoRoomDetails", new { IPDID = ipd, HeadID = (int)rooms["HeadID"] }));

            // the amounts add up: charges 500 + 600, advance 300
            JToken amounts = JArray.Parse((string)site.Call(Bill, "GetAmountDetails", new { IPDID = ipd }))[0];
            Assert.AreEqual(1100.0, double.Parse((string)amounts["TotalAmount"]));
            Assert.AreEqual(300.0, double.Parse((string)amounts["AdvAmount"]));
            Assert.AreEqual(300.0, (double)site.Call(Bill, "GetRefundReceiptListByID", new { IPDID = ipd })["ReceiptList"][0]["Amount"]);

            // Bill figures: total 1100 less a discount of 100 gives 1000, less the advance of 300
            // gives a final 700.
            var bill = JObject.FromObject(new { BillID = 0, BillTypeID = 1, BillNo = "", BillKey = 0, EntryMode = "1", BillDate = Today, BillTime = "12:00",
                RefID = ipd, PanelID = 0, TotalAmount = 1100, DisByID = 0, DisPer = 0, DisAmt = 100, ExtraByID = 0, ExtraAmt = 0, NetAmount = 1000,
                DiscountedAmt = 1000, AdvAmount = 300, RefundedAmount = 0, FinalAmount = 700, DOD = Today, TOD = "12:00", DischargeStatus = "Recovered" });
            int billId = (int)site.Call(Bill, "SaveIPDBill", new { bobj = bill })["MsgID"];
            Assert.IsTrue(billId > 0);
            // Same payload, still with BillID 0.
            Assert.AreEqual(0, (int)site.Call(Bill, "SaveIPDBill", new { bobj = bill })["MsgID"], "a second bill for the admission is refused");
            Assert.IsFalse(((JArray)site.Call(Bill, "GetActiveIPDList")).Any(x => (int)x["IPDID"] == ipd), "discharged");
            JToken b = ((JArray)site.Call(Bill, "GetBillList", new { FromDate = Today, ToDate = Today })).First(x => (int)x["BillID"] == billId);
            Assert.AreEqual(billId.ToString(), (string)site.Call(Bill, "GetBillIDByBillNo", new { BillNo = (string)b["BillNo"], BillDate = Today }));
            // Setting BillID turns the next save into an update of this bill, with the final
            // amount changed to 650.
            bill["BillID"] = billId; bill["FinalAmount"] = 650;
            Assert.AreEqual("Update Successfully", (string)site.Call(Bill, "SaveIPDBill", new { bobj = bill })["Msg"]);
            JToken full = site.Call(Bill, "GetBillByID", new { BillID = billId, IDName = "BillID" });
            Assert.AreEqual(650.0, (double)full["BOIPDBill"]["FinalAmount"]);
            Assert.AreEqual(Today, (string)full["BOIPDBill"]["DOD"]);
            // Two charge rows: the admission's room day and the nursing charge left after the
            // delete.
            Assert.AreEqual(2, ((JArray)full["BOPatientChargesList"]).Count);
            StringAssert.Contains("procName=usp_REPORT_PatientBill", (string)site.Call(Bill, "PrintBill", new { ID = billId }));
            StringAssert.Contains("procName=usp_REPORT_ProvisionalBill", (string)site.Call(Bill, "PrintProvisionalBill", new { ID = ipd }));
            // Cancelling the bill puts the admission back on the active list.
            Assert.AreEqual("Cancel Successfully", (string)site.Call(Bill, "CancelBill", new { BillID = billId, Remark = "redo" }));
            Assert.IsTrue(((JArray)site.Call(Bill, "GetActiveIPDList")).Any(x => (int)x["IPDID"] == ipd), "admitted again");
        }

        [Test]
        public void RoomStatusShowsWhoHoldsTheRooms()
        {
            var site = new Site();
            site.Open(Status);
            site.Open("Test1.aspx");
            string r1, r2, name = Site.Unique("RS");
            int[] w = Ward(out r1, out r2);
            Admit(site, name, w[2], r2, 800, 0);
            // All = 1 gives the occupied rooms and All = 2 the vacant ones, as the asserts below
            // show: room 2 with the patient in the first, room 1 without them in the second.
            string filled = (string)site.Call(Status, "GetRoom", new { All = 1 }), empty = (string)site.Call(Status, "GetRoom", new { All = 2 });
            StringAssert.Contains(name, filled);
            StringAssert.DoesNotContain(r1, filled);
            StringAssert.Contains(r1, empty);
            StringAssert.DoesNotContain(name, empty);
            // Test1.aspx, opened at the start, has its own GetRoom, and it too lists the admitted
            // patient.
            StringAssert.Contains(name, (string)site.Call("Test1.aspx", "GetRoom"));
            StringAssert.Contains("procName=usp_REPORT_RoomStatus", (string)site.Call(Status, "Print", new { All = 0 }));
        }

        [Test]
        public void DischargeScreensOpen()
        {
            var site = new Site();
            // Only checks that each screen renders with one of its controls.
            StringAssert.Contains("ddlStatus", site.Open("Pages/Transaction/PatientDischarge.aspx"));
            StringAssert.Contains("txtDischargeDiagnose", site.Open("Pages/Transaction/DischargeSummary.aspx"));
            StringAssert.Contains("txtPayable", site.Open("Pages/Transaction/Bill.aspx"));
        }
    }
}

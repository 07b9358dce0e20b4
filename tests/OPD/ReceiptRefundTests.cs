/*
 * Tests receipts and refunds, which take an EntryMode of "1" for a visit and "2" for an admission
 * and report balances and refundable amounts derived from stored payments. Admissions are set up
 * by direct inserts, and visits through PatientAndOPDTests.NewVisit. The receipt test saves two
 * advance payments on an admission, follows the balance as they are saved and one is cancelled,
 * and checks that a badly formatted date is refused. The refund test refunds one visit and one
 * admission and follows the refundable amount through save and cancel.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.OPD
{
    public class ReceiptRefundTests
    {
        const string Receipt = "Pages/Transaction/Receipt.aspx";
        const string Refund = "Pages/Transaction/Refund.aspx";
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        // an admission with one charge (setup only: tbIPD and tbPatientCharges belong to the IPD area)
        static int Admission(string name, double charge)
        {
            // The unique name serves as patient name, PRN and IPDNo, so each later insert finds
            // the row before it; the room is "R-" plus that number, and the new IPDID is returned.
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PInitial, PatientName, Sex, AgeY) VALUES (NOW(), '" + name + "', 'Mrs', '" + name + "', 'Female', '50')");
            Site.Sql("INSERT INTO tbIPD (BillTypeID, IPDNo, IPDDate, PID, AgeY, Room, SessionID) SELECT 1, PRN, CURDATE(), PID, 50, CONCAT('R-', PRN), 1 FROM tbPatient WHERE PRN = '" + name + "'");
            Site.Sql("INSERT INTO tbPatientCharges (IPDID, Head, Dated, Qty, Amt, NetPay) SELECT IPDID, 'Room', CURDATE(), 1, " + charge + ", " + charge + " FROM tbIPD WHERE IPDNo = '" + name + "'");
            int id = Convert.ToInt32(Site.Sql("SELECT IPDID FROM tbIPD WHERE IPDNo = '" + name + "'").Rows[0][0]);
            return id;
        }

        // a row of Receipt's patient list ('PatientList', by RegID) or receipt list ('ReceiptList', by ReceiptID)
        static JToken Row(Site site, string mode, string list, int id)
        {
            // FirstOrDefault yields null when the row is absent, which the checks for a receipt
            // that is not listed rely on.
            return ((JArray)site.Call(Receipt, "GetObjectList", new { EntryMode = mode, FDate = Today, TDate = Today, openfor = list, DeptID = "0" }))
                .FirstOrDefault(x => (int)x[list == "PatientList" ? "RegID" : "ReceiptID"] == id);
        }

        static object NewReceipt(int regId, int dept, double paid, string date)
        {
            // Payable is fixed at 2000, matching the admission charge this test uses.
            return new { obj = new { ReceiptDate = date, EntryMode = "2", DeptID = dept, RegID = regId, ReceiptType = "Advance", Payable = 2000, Paid = paid, PayMode = "Cash", RefDate = "" } };
        }

        [Test]
        public void ReceiptsOfAnAdmissionAreSavedListedReadAndCancelled()
        {
            var site = new Site();
            site.Open(Receipt);
            int ipd = Admission(Site.Unique("AD"), 2000);
            JToken p = Row(site, "2", "PatientList", ipd);
            Assert.AreEqual(2000.0, (double)p["Balance"]);
            int dept = (int)((JArray)site.Call(Receipt, "GetDepartmentList", new { EntryMode = "2" })).Single()["DeptID"];
            Assert.AreEqual(p["OPDNo"].ToString(), (string)site.Call(Receipt, "GetPatientById", new { EntryMode = "2", RegID = ipd })["RegNo"]);
            Assert.IsNotEmpty((string)site.Call(Receipt, "GetReceiptNo", new { EntryMode = "2", DeptID = dept, RDate = Today })["ReceiptNo"]);

            JToken s1 = site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 500, Today)), s2 = site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 700, Today));
            Assert.AreEqual("Save Successfully", (string)s1["Msg"]);
            int r1 = (int)s1["MsgID"], r2 = (int)s2["MsgID"];
            Assert.AreEqual(700.0, (double)Row(site, "2", "ReceiptList", r2)["Paid"]);
            Assert.IsNull(Row(site, "1", "ReceiptList", r2));   // not a visit's receipt
            JToken got = site.Call(Receipt, "GetReceiptById", new { EntryMode = "2", ReceiptID = r1 });
            Assert.AreEqual(500.0, (double)got["Paid"]);
            // With a charge of 2000, receipts of 500 and 700 leave a balance of 800.
            Assert.AreEqual(800.0, (double)Row(site, "2", "PatientList", ipd)["Balance"]);

            // Cancelling the 700 receipt returns it to the balance, giving 2000 − 500 = 1500,
            // which is still the balance after the refused save below.
            Assert.AreEqual("Cancel Successfully", (string)site.Call(Receipt, "CancelReceipt", new { ReceiptID = r2, RegID = ipd, Remark = "twice", EntryMode = "2" }));
            Assert.IsNull(Row(site, "2", "ReceiptList", r2));
            StringAssert.Contains("EntryMode=2&procName=usp_REPORT_Receipt", (string)site.Call(Receipt, "Print", new { ID = r1, EntryMode = 2 }));
            // a date not in dd/MM/yyyy is refused and nothing is saved
            Assert.AreEqual(0, (int)site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 10, DateTime.Today.ToString("yyyy-MM-dd")))["MsgID"]);
            Assert.AreEqual(1500.0, (double)Row(site, "2", "PatientList", ipd)["Balance"]);
        }

        static object NewRefund(int mode, JToken patient, int dept, double amount, string refDate)
        {
            // NetRefundableAmt is copied from the patient row read before the refund, and refDate
            // is a parameter so a blank one can be tried.
            return new { obj = new { RefundDate = Today, EntryMode = mode, RegNo = (string)patient["RegNo"], DeptID = dept, RegID = (int)patient["RegID"],
                RefundAmt = amount, NetRefundableAmt = (double)patient["NetRefundableAmt"], Paymode = "Cash", Reason = "Wrong entry", Remark = "test",
                ApprovedBy = "Manager", RefundBy = "Cashier", RefDate = refDate } };
        }

        static double Refundable(Site site, string mode, int regId)
        {
            return (double)site.Call(Refund, "GetPatientById", new { EntryMode = mode, RegID = regId })["NetRefundableAmt"];
        }

        static JToken Listed(Site site, string mode, JToken patient)
        {
            return ((JArray)site.Call(Refund, "GetRefundList", new { EntryMode = mode, FDate = Today, TDate = Today, DeptID = 0 })).First(r => (string)r["RegNo"] == (string)patient["RegNo"]);
        }

        static int Dept(Site site, string mode)
        {
            return (int)((JArray)site.Call(Refund, "GetDepartmentList", new { EntryMode = mode })).Single()["DeptID"];
        }

        [Test]
        public void RefundsOfAVisitAndOfAnAdmissionAreSavedListedReadAndCancelled()
        {
            var site = new Site();
            site.Open(Refund);
            int opd = (int)PatientAndOPDTests.NewVisit(site, Site.Unique("RF"))["OPDID"];
            int ipd = Admission(Site.Unique("AD"), 1000);
            // A receipt of 600.5 on the admission gives it something to refund, with a fractional
            // part.
            Site.Sql("INSERT INTO tbReceipt (ReceiptNo, ReceiptDate, ReceiptType, EntryMode, RegID, Paid, SessionID) VALUES ('x', CURDATE(), 'IPD Receipt', '1', " + ipd + ", 600.5, 1)");

            JToken visit = site.Call(Refund, "GetPatientById", new { EntryMode = "1", RegID = opd }), stay = site.Call(Refund, "GetPatientById", new { EntryMode = "2", RegID = ipd });
            Assert.AreEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(1, visit, Dept(site, "1"), 100, Today)));
            Assert.AreEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(2, stay, Dept(site, "2"), 250, Today)));

            JToken r1 = Listed(site, "1", visit), r2 = Listed(site, "2", stay);
            Assert.AreEqual(100.0, (double)r1["RefundAmt"]);
            JToken got = site.Call(Refund, "GetRefundById", new { EntryMode = "2", RefundID = (int)r2["RefundID"] });
            Assert.AreEqual("R-" + (string)stay["RegNo"], (string)got["RoomNo"]);
            // The 600.5 paid less the 250 refund leaves 350.5.
            Assert.AreEqual(350.5, Refundable(site, "2", ipd), "an admission's refundable amount keeps its paise");
            // The visit was paid 300 and 100 was refunded, leaving 200.
            Assert.AreEqual(200.0, Refundable(site, "1", opd));

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Refund, "CancelRefund", new { RefundID = (int)r2["RefundID"], Remark = "undo" }));
            // Cancelling the refund restores the full 600.5.
            Assert.AreEqual(600.5, Refundable(site, "2", ipd));
            StringAssert.Contains("procName=usp_REPORT_Refund", (string)site.Call(Refund, "PrintRefund", new { ID = (int)r1["RefundID"], EntryMode = 1 }));
            // a refund without its reference date is refused and nothing is saved
            Assert.AreNotEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(1, visit, Dept(site, "1"), 50, "")));
            Assert.AreEqual(200.0, Refundable(site, "1", opd));
        }
    }
}

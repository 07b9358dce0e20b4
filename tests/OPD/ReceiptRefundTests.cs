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
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PInitial, PatientName, Sex, AgeY) VALUES (NOW(), '" + name + "', 'Mrs', '" + name + "', 'Female', '50')");
            Site.Sql("INSERT INTO tbIPD (BillTypeID, IPDNo, IPDDate, PID, AgeY, Room, SessionID) SELECT 1, '" + name + "', CURDATE(), p.PID, 50, 'R-" + name
                + "', 1 FROM tbPatient p WHERE p.PRN = '" + name + "'");
            int id = Convert.ToInt32(Site.Sql("SELECT IPDID FROM tbIPD WHERE IPDNo = '" + name + "'").Rows[0][0]);
            Site.Sql("INSERT INTO tbPatientCharges (IPDID, Head, Dated, Rate, Qty, Amt, NetPay) VALUES (" + id + ", 'Room', CURDATE(), " + charge + ", 1, " + charge + ", " + charge + ")");
            return id;
        }

        static JToken Find(Site site, string page, string method, object args, string key, int id)
        {
            return ((JArray)site.Call(page, method, args)).FirstOrDefault(x => (int)x[key] == id);
        }

        static object NewReceipt(int regId, int dept, double paid, string date)
        {
            return new { obj = new { ReceiptID = 0, ReceiptNo = "0", ReceiptKey = 0, ReceiptDate = date, EntryMode = "2", DeptID = dept, RegID = regId, ReceiptType = "Advance",
                Payable = 2000, Paid = paid, Balance = 0, PayMode = "Cash", RefNo = "", RefDate = "", RefAmount = 0, BankId = 0, Branch = "" } };
        }

        [Test]
        public void ReceiptsOfAnAdmissionAreSavedListedReadAndCancelled()
        {
            var site = new Site();
            site.Open(Receipt);
            int ipd = Admission(Site.Unique("AD"), 2000);
            object patients = new { EntryMode = "2", FDate = Today, TDate = Today, openfor = "PatientList", DeptID = "0" };
            JToken p = Find(site, Receipt, "GetObjectList", patients, "RegID", ipd);
            Assert.AreEqual(2000.0, (double)p["Balance"]);
            int dept = (int)((JArray)site.Call(Receipt, "GetDepartmentList", new { EntryMode = "2" })).Single()["DeptID"];
            Assert.AreEqual(p["OPDNo"].ToString(), (string)site.Call(Receipt, "GetPatientById", new { EntryMode = "2", RegID = ipd })["RegNo"]);
            Assert.IsNotEmpty((string)site.Call(Receipt, "GetReceiptNo", new { EntryMode = "2", DeptID = dept, RDate = Today })["ReceiptNo"]);

            JToken s1 = site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 500, Today)), s2 = site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 700, Today));
            Assert.AreEqual("Save Successfully", (string)s1["Msg"]);
            int r1 = (int)s1["MsgID"], r2 = (int)s2["MsgID"];
            object receipts = new { EntryMode = "2", FDate = Today, TDate = Today, openfor = "ReceiptList", DeptID = "0" };
            Assert.AreEqual(700.0, (double)Find(site, Receipt, "GetObjectList", receipts, "ReceiptID", r2)["Paid"]);
            Assert.IsNull(Find(site, Receipt, "GetObjectList", new { EntryMode = "1", FDate = Today, TDate = Today, openfor = "ReceiptList", DeptID = "0" }, "ReceiptID", r2));
            JToken got = site.Call(Receipt, "GetReceiptById", new { EntryMode = "2", ReceiptID = r1 });
            Assert.AreEqual(500.0, (double)got["Paid"]);
            Assert.AreEqual(ipd, (int)got["RegID"]);
            Assert.AreEqual(800.0, (double)Find(site, Receipt, "GetObjectList", patients, "RegID", ipd)["Balance"]);

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Receipt, "CancelReceipt", new { ReceiptID = r2, RegID = ipd, Remark = "twice", EntryMode = "2" }));
            Assert.IsNull(Find(site, Receipt, "GetObjectList", receipts, "ReceiptID", r2));
            Assert.AreEqual(1500.0, (double)Find(site, Receipt, "GetObjectList", patients, "RegID", ipd)["Balance"]);
            StringAssert.Contains("EntryMode=2&procName=usp_REPORT_Receipt", (string)site.Call(Receipt, "Print", new { ID = r1, EntryMode = 2 }));
            // a date not in dd/MM/yyyy is refused and nothing is saved
            Assert.AreEqual(0, (int)site.Call(Receipt, "SaveDetails", NewReceipt(ipd, dept, 10, DateTime.Today.ToString("yyyy-MM-dd")))["MsgID"]);
            Assert.AreEqual(1500.0, (double)Find(site, Receipt, "GetObjectList", patients, "RegID", ipd)["Balance"]);
        }

        static object NewRefund(int mode, JToken patient, int dept, double amount, string refDate)
        {
            return new { obj = new { RefundID = 0, RefundDate = Today, EntryMode = mode, RegNo = (string)patient["RegNo"], DeptID = dept, RegID = (int)patient["RegID"],
                RefundAmt = amount, NetRefundableAmt = (double)patient["NetRefundableAmt"], Paymode = "Cash", Reason = "Wrong entry", Detail = "", Remark = "test",
                ApprovedBy = "Manager", RefundBy = "Cashier", RefNo = "", RefDate = refDate, Branch = "", RefID = 0 } };
        }

        [Test]
        public void RefundsOfAVisitAndOfAnAdmissionAreSavedListedReadAndCancelled()
        {
            var site = new Site();
            site.Open(Refund);
            string name = Site.Unique("RF");
            site.Call("Pages/Transaction/OPD.aspx", "SaveOPD", PatientAndOPDTests.Visit(0, 0, PatientAndOPDTests.Doctor(), name, 300, "cold"));
            int opd = (int)((JArray)site.Call("Pages/Transaction/OPD.aspx", "GetOPDListByDate", new { FDate = Today, TDate = Today }))
                .First(o => ((string)o["Patient"]).EndsWith(name))["OPDID"];
            int ipd = Admission(Site.Unique("AD"), 1000);
            Site.Sql("INSERT INTO tbReceipt (ReceiptNo, ReceiptDate, ReceiptType, EntryMode, RegID, Paid, SessionID) VALUES ('x', CURDATE(), 'IPD Receipt', '1', " + ipd + ", 600, 1)");

            JToken visit = site.Call(Refund, "GetPatientById", new { EntryMode = "1", RegID = opd }), stay = site.Call(Refund, "GetPatientById", new { EntryMode = "2", RegID = ipd });
            Assert.AreEqual(300.0, (double)visit["NetRefundableAmt"]);
            Assert.AreEqual(600.0, (double)stay["NetRefundableAmt"]);
            int opdDept = (int)((JArray)site.Call(Refund, "GetDepartmentList", new { EntryMode = "1" })).Single()["DeptID"];
            int ipdDept = (int)((JArray)site.Call(Refund, "GetDepartmentList", new { EntryMode = "2" })).Single()["DeptID"];
            Assert.AreEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(1, visit, opdDept, 100, Today)));
            Assert.AreEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(2, stay, ipdDept, 250, Today)));

            JToken r1 = ((JArray)site.Call(Refund, "GetRefundList", new { EntryMode = "1", FDate = Today, TDate = Today, DeptID = 0 })).First(r => (string)r["RegNo"] == (string)visit["RegNo"]);
            JToken r2 = ((JArray)site.Call(Refund, "GetRefundList", new { EntryMode = "2", FDate = Today, TDate = Today, DeptID = 0 })).First(r => (string)r["RegNo"] == (string)stay["RegNo"]);
            Assert.AreEqual(100.0, (double)r1["RefundAmt"]);
            JToken got = site.Call(Refund, "GetRefundById", new { EntryMode = "2", RefundID = (int)r2["RefundID"] });
            Assert.AreEqual(ipd, (int)got["RegID"]);
            Assert.AreEqual("R-" + (string)stay["RegNo"], (string)got["RoomNo"]);
            Assert.AreEqual(350.0, (double)site.Call(Refund, "GetPatientById", new { EntryMode = "2", RegID = ipd })["NetRefundableAmt"]);
            Assert.AreEqual(200.0, (double)site.Call(Refund, "GetPatientById", new { EntryMode = "1", RegID = opd })["NetRefundableAmt"]);

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Refund, "CancelRefund", new { RefundID = (int)r2["RefundID"], Remark = "undo" }));
            Assert.AreEqual(600.0, (double)site.Call(Refund, "GetPatientById", new { EntryMode = "2", RegID = ipd })["NetRefundableAmt"]);
            StringAssert.Contains("procName=usp_REPORT_Refund", (string)site.Call(Refund, "PrintRefund", new { ID = (int)r1["RefundID"], EntryMode = 1 }));
            // a refund without its reference date is refused and nothing is saved
            Assert.AreNotEqual("Save Successfully", (string)site.Call(Refund, "SaveDetails", NewRefund(1, visit, opdDept, 50, "")));
            Assert.AreEqual(200.0, (double)site.Call(Refund, "GetPatientById", new { EntryMode = "1", RegID = opd })["NetRefundableAmt"]);
        }
    }
}

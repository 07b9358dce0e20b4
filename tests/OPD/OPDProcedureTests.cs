/*
 * Tests the OPD procedure billing page, whose test grid is kept by the page between calls.
 * GetTestDetail places a test in a row, ModifyTestDetails, AddRow and DeleteRow edit the grid, and
 * SaveOPDProcedure stores it with a patient and a receipt. EmptyRecord clears the grid before a
 * second bill, and GetOPDProcedureByID loads a saved bill back into it, so later grid edits apply
 * to that bill. Bills are found by date, barcode and registration number, then updated, cancelled
 * and printed. Finally a setting read at login is switched on for one fresh session to check the
 * mobile-mandatory refusal.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.OPD
{
    public class OPDProcedureTests
    {
        const string Page = "Pages/Transaction/OPDProcedure.aspx";
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        // a test (procedure) of the OPD PROCEDURE department; the investigations area owns tbTest
        internal static string NewTest(double rate)
        {
            string code = Site.Unique("PT");
            Site.Sql("INSERT INTO tbTest (TestCode, TestInitial, TestName, DeptID, Rate) SELECT '" + code + "', '" + code + "', 'Proc " + code
                + "', d.DeptID, " + rate + " FROM tbDepartment d WHERE d.DeptCode = 'OPDPROCEDURE'");
            return code;
        }

        static JToken Add(Site site, string code, int row)
        {
            // Looks the test up by its code and places it at the given grid row; the reply carries
            // its rate, or a message when it is refused.
            return site.Call(Page, "GetTestDetail", new { ColName = "TestCode", ColValue = code, RowIndex = row, DeptID = 0, BillTypeID = 1, OPDProcedureID = 0 });
        }

        /// <summary>
        /// An id of 0 makes a new bill, while a non-zero id, together with the patient's PID and
        /// the receipt's ID, updates one. IsPaid follows whether anything was paid, and the receipt
        /// balance is amount minus paid; for example, 950 and 500 give 450.
        /// </summary>
        internal static object Bill(int id, int pid, string name, double amount, double paid, int receiptId)
        {
            return new
            {
                bobj = new { OPDProcedureID = id, OPDProcedureDate = Today, BillTypeID = 1, OPDProcedureAgeY = 30, OPDProcedureAmount = amount, IsPaid = paid > 0, Paymode = "Cash" },
                pobj = PatientAndOPDTests.Patient(pid, name, "9200000001"),
                robj = new { ReceiptID = receiptId, Payable = amount, Paid = paid, Balance = amount - paid, PayMode = "Cash", RefDate = "" }
            };
        }

        [Test]
        public void OPDProcedureKeepsTheTestGridSavesLoadsChangesAndCancels()
        {
            var site = new Site();
            site.Open(Page);
            string t1 = NewTest(150), t2 = NewTest(400), a = Site.Unique("QA"), b = Site.Unique("QB");
            Assert.AreEqual(150.0, (double)Add(site, t1, 0)["TestRate"]);
            Add(site, t2, 1);
            // The same test code in another row is refused with a message instead of a row.
            Assert.AreEqual("Already Exist !", (string)Add(site, t1, 2));
            // Setting Qty 2 on row 1 returns the new value; with t2 at 400 this makes the bill 150
            // + 2 × 400 = 950.
            Assert.AreEqual("2", (string)site.Call(Page, "ModifyTestDetails", new { ColName = "Qty", ColValue = "2", RowIndex = 1 }));
            site.Call(Page, "ModifyTestDetails", new { ColName = "DeliveryDate", ColValue = "20/12/2030", RowIndex = 1 });
            // AddRow creates a third row, and DeleteRow removes it again, leaving the grid with
            // its two tests.
            Assert.AreEqual("1", (string)site.Call(Page, "AddRow", new { RowIndex = 1 }));
            Assert.AreEqual("1", (string)site.Call(Page, "DeleteRow", new { RowIndex = 2 }));
            JToken r1 = site.Call(Page, "SaveOPDProcedure", Bill(0, 0, a, 950, 500, 0));
            Assert.AreEqual("Save Successfully", (string)r1["Msg"]);
            int id1 = (int)r1["MsgID"];

            site.Call(Page, "EmptyRecord");
            Add(site, t1, 0);
            // DeleteRow on the only row returns "0" and keeps the row, so the second bill still
            // holds t1 at 150.
            Assert.AreEqual("0", (string)site.Call(Page, "DeleteRow", new { RowIndex = 0 }));   // the last row stays
            int id2 = (int)site.Call(Page, "SaveOPDProcedure", Bill(0, 0, b, 150, 0, 0))["MsgID"];

            JArray list = (JArray)site.Call(Page, "GetOPDProcedureListByDate", new { FDate = Today, TDate = Today });
            JToken la = list.First(x => (int)x["OPDProcedureID"] == id1), lb = list.First(x => (int)x["OPDProcedureID"] == id2);
            StringAssert.EndsWith(a, (string)la["Patient"]);
            // TestList joins the bill's test codes with commas in grid order.
            Assert.AreEqual(t1 + "," + t2, (string)la["TestList"]);
            Assert.AreEqual(id1, (int)site.Call(Page, "GetOPDProcedureIDByBarcode", new { Barcode = (long)la["Barcode"], OPDProcedureDate = Today }));
            Assert.AreEqual(id2, (int)site.Call(Page, "GetOPDProcedureIDByRegNo", new { RegNo = (long)lb["RegNo"], OPDProcedureDate = Today }));
            // The lookup by registration number is bound to the bill's date, so another day finds
            // nothing and returns 0.
            Assert.AreEqual(0, (int)site.Call(Page, "GetOPDProcedureIDByRegNo", new { RegNo = (long)lb["RegNo"], OPDProcedureDate = "01/01/2020" }));   // another day's bill

            JToken got = site.Call(Page, "GetOPDProcedureByID", new { OPDProcedureID = id1 });
            Assert.AreEqual(2, (int)got["OPDProcedureItem"][1]["Qty"]);
            // A delivery date entered as dd/MM/yyyy comes back as dd/MMM/yyyy.
            Assert.AreEqual("20/Dec/2030", (string)got["OPDProcedureItem"][1]["DeliveryDate"]);
            Assert.AreEqual(500.0, (double)got["Receipt"]["Paid"]);
            Assert.AreEqual("1", (string)site.Call(Page, "CheckReceiptExistense", new { opdprocedureid = id1 }));

            // the loaded grid is changed (first test dropped, new rate) and the bill paid in full
            site.Call(Page, "DeleteRow", new { RowIndex = 0 });
            site.Call(Page, "ModifyTestDetails", new { ColName = "TestRate", ColValue = "450", RowIndex = 0 });
            // Passing the bill's ID, the patient's PID and the receipt's ID makes this an update
            // of all three rather than a new bill.
            JToken up = site.Call(Page, "SaveOPDProcedure", Bill(id1, (int)got["Patient"]["PID"], a, 900, 900, (int)got["Receipt"]["ReceiptID"]));
            Assert.AreEqual("Update Successfully", (string)up["Msg"]);
            got = site.Call(Page, "GetOPDProcedureByID", new { OPDProcedureID = id1 });
            Assert.AreEqual(900.0, (double)((JArray)got["OPDProcedureItem"]).Single()["TestAmount"]);
            Assert.AreEqual(900.0, (double)got["Receipt"]["Paid"]);

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Page, "CancelOPDProcedure", new { OPDProcedureID = id2, Remark = "wrong" }));
            list = (JArray)site.Call(Page, "GetOPDProcedureListByDate", new { FDate = Today, TDate = Today });
            Assert.IsFalse(list.Any(x => (int)x["OPDProcedureID"] == id2));
            StringAssert.Contains("procName=usp_REPORT_OPDProcedureReceipt", (string)site.Call(Page, "PrintOPDProcedureReceipt", new { ID = id1 }));
            StringAssert.Contains("procName=usp_REPORT_OPDProcedureDeptSlip", (string)site.Call(Page, "PrintOPDProcedureDeptSlip", new { ID = id1 }));

            // with the mobile mandatory (a setting read at login), a bill without one is refused, not taken for bill 1
            Site.Sql("UPDATE tbSettings SET Value = 1 WHERE SettingName = 'OPDPROCEDURE PATIENT MOBILE MANDATORY'");
            try
            {
                var strict = new Site();
                strict.Open(Page);
                Add(strict, t1, 0);
                JObject noMobile = JObject.FromObject(Bill(0, 0, Site.Unique("QC"), 150, 0, 0));
                noMobile["pobj"]["Mobile1"] = "";
                JToken refused = strict.Call(Page, "SaveOPDProcedure", noMobile);
                // Message and ID are compared together, so a failure reports both values.
                Assert.AreEqual(new object[] { "Mobile Mandatory", 0 }, new object[] { (string)refused["Msg"], (int)refused["MsgID"] });
            }
            finally
            {
                Site.Sql("UPDATE tbSettings SET Value = 0 WHERE SettingName = 'OPDPROCEDURE PATIENT MOBILE MANDATORY'");
            }
        }
    }
}

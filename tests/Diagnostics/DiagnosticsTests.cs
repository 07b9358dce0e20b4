/*
 * Exercises the diagnostic booking, medicine billing, test result, report entry and workload
 * screens end to end. Pages are driven through the Site helper: Open fetches a page, Call invokes
 * a page method and returns its JSON, and Form posts back a page's controls. The database is
 * seeded and checked with raw SQL through Site.Sql. Each test builds its own department, tests and
 * items with Dept, using codes from Site.Unique, and then books patients with Book. Calls on one
 * Site share page state between them, such as the item list that EmptyRecord clears. Same-day
 * numbers and lists also depend on whatever else is already in the database.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Diagnostics
{
    public class DiagnosticsTests
    {
        const string Diag = "Pages/Transaction/Diagnostic.aspx";
        const string Med = "Pages/Transaction/MedicineBilling.aspx";
        const string Result = "Pages/Transaction/TestResult.aspx";
        const string Entry = "Pages/Transaction/ReportEntry.aspx";
        const string Work = "Pages/Transaction/Workload.aspx";
        /// <summary>
        /// With "dd/MM/yyyy", each '/' is replaced by the current culture's date separator.
        /// </summary>
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        /// <summary>
        /// Returns the first column of the first row as an int, and throws when the query returns
        /// no rows.
        /// </summary>
        static int Id(string sql) { return Convert.ToInt32(Site.Sql(sql).Rows[0][0]); }

        // a department of bill type 1 with one test group (result type rt) and tests: code -> rate; every test gets two items
        static int Dept(string rt, out string[] codes, params int[] rates)
        {
            // The one unique code serves as department code, department name, group name and the
            // prefix of the test codes. Each later SELECT by that code therefore finds the row
            // just inserted.
            string d = Site.Unique("DD");
            Site.Sql("INSERT INTO tbDepartment (DeptSNo, DeptCode, DeptName, BillTypeID, DeptType) VALUES (9, '" + d + "', '" + d + "', 1, 'Lab')");
            int dept = Id("SELECT DeptID FROM tbDepartment WHERE DeptCode = '" + d + "'");
            Site.Sql("INSERT INTO tbTestGroup (GroupName, DeptID, ResultType) VALUES ('" + d + "', " + dept + ", '" + rt + "')");
            int group = Id("SELECT GroupID FROM tbTestGroup WHERE GroupName = '" + d + "'");
            codes = new string[rates.Length];
            for (int i = 0; i < rates.Length; i++)
            {
                // Test i gets the department code followed by "T" and i, so rates (100, 250)
                // produce two codes ending in T0 and T1.
                codes[i] = d + "T" + i;
                Site.Sql("INSERT INTO tbTest (TestCode, TestInitial, TestName, TestGroupID, DeptID, Rate) VALUES ('" + codes[i] + "', '" + codes[i] + "', 'Test " + codes[i] + "', " + group + ", " + dept + ", " + rates[i] + ")");
                int t = Id("SELECT TestID FROM tbTest WHERE TestCode = '" + codes[i] + "'");
                // Every test gets item 1, "Hb" with an empty default and range 12-16, and item 2,
                // "Note" with default "nil". The later tests rely on this layout. GetStructure
                // returns 2 rows, result 18 at index 0 is flagged high, and report help goes into
                // index 1.
                Site.Sql("INSERT INTO tbTestItem (TestID, ItemID, ItemOrder, ItemName, DefaultResult, Unit, NormalRange) VALUES (" + t + ", 1, 1, 'Hb', '', 'g/dl', '12-16'), (" + t + ", 2, 2, 'Note', 'nil', '', '')");
            }
            return dept;
        }

        static JObject Patient(string name)
        {
            // PID 0 and an empty PRN are sent, and BookingKeyReachesEveryRowOfTheSave then finds a
            // newly inserted patient row.
            return JObject.FromObject(new { PID = 0, PRN = "", Dated = Today, PInitial = "Mr", PatientName = name, Sex = "Male", RegType = "Diagnostic", AgeY = "30", AgeM = "0",
                AgeD = "0", DOB = "01/02/1994", Mobile1 = "9000000001", Mobile2 = "", Address = "Street 1", AreaID = "0", EmailID = "", PanelID = "0", FileNo = "" });
        }

        static JObject Receipt(double payable, double paid)
        {
            // The balance is derived from the two amounts, so Receipt(350, 350) has a balance of 0
            // and Receipt(100, 0) has a balance of 100.
            return JObject.FromObject(new { ReceiptID = 0, Payable = payable, Paid = paid, Balance = payable - paid, PayMode = "Cash", RefNo = "", RefDate = "", RefAmount = 0, BankId = 0, Branch = "" });
        }

        // books the tests (by code) for a new patient through the Diagnostic screen; returns the booking's ID
        static int Book(Site site, int dept, string name, double paid, int ipdId, params string[] codes)
        {
            // Clears the item list that the page keeps between calls, so earlier bookings on the
            // same Site do not leak into this one.
            site.Call(Diag, "EmptyRecord");
            double amount = 0;
            for (int i = 0; i < codes.Length; i++)
                amount += (double)site.Call(Diag, "GetTestDetail", new { ColName = "TestCode", ColValue = codes[i], RowIndex = i, DeptID = dept, BillTypeID = 1, BookingID = 0 })["TestRate"];
            JArray nos = (JArray)site.Call(Diag, "GetMaxRegNo_Barcode_UHID", new { Date = Today });
            var b = new { BookingID = 0, BookingDate = Today, BillTypeID = 1, RegNo = (long)nos[0], Barcode = (long)nos[1], BookingAgeY = 30, BookingType = "Normal",
                BookingAmount = amount, IsPaid = paid > 0, Paymode = "Cash", ApplyPCharges = ipdId > 0, PChargeType = "S", RegID = ipdId, RegType = ipdId > 0 ? 1 : 0, TestList = "", Remark = "", RecordNo = "", PatientType = "", SampleFrom = "", FileNo = "" };
            JToken m = site.Call(Diag, "SaveDiagnostic", new { bobj = b, pobj = Patient(name), robj = Receipt(amount, paid) });
            // The whole reply is passed as the failure message, so a refused save shows why.
            Assert.AreEqual("Save Successfully", (string)m["Msg"], m.ToString());
            return (int)m["MsgID"];
        }

        [Test]
        public void DiagnosticBooksListsLoadsChangesAndCancels()
        {
            var site = new Site();
            // The page's markup must contain the patient name box, which shows the page rendered.
            StringAssert.Contains("txtPatientName", site.Open(Diag));
            string[] t;
            int dept = Dept("sa", out t, 100, 250);
            Assert.IsTrue(site.Call(Diag, "BindDepartment", new { BillTypeID = 1 }).Any(d => (int)d["DeptId"] == dept));
            Assert.IsTrue(site.Call(Diag, "TestListByDeptID", new { DeptID = dept, BillTypeID = 1 }).Any(n => (string)n == "Test " + t[1]));
            string a = Site.Unique("DA"), b = Site.Unique("DB");
            // the same test twice in one booking is refused
            site.Call(Diag, "EmptyRecord");
            site.Call(Diag, "GetTestDetail", new { ColName = "TestCode", ColValue = t[0], RowIndex = 0, DeptID = dept, BillTypeID = 1, BookingID = 0 });
            // The same test added again at row 1, looked up by name and with DeptID 0, is still
            // refused, so the duplicate check does not depend on the column used.
            Assert.AreEqual("Already Exist !", (string)site.Call(Diag, "GetTestDetail", new { ColName = "TestName", ColValue = "Test " + t[0], RowIndex = 1, DeptID = 0, BillTypeID = 1, BookingID = 0 }));

            // Patient a takes both tests and pays the full 100 + 250 = 350. Patient b takes the
            // second test unpaid.
            int ida = Book(site, dept, a, 350, 0, t[0], t[1]);
            int idb = Book(site, dept, b, 0, 0, t[1]);
            JArray list = (JArray)site.Call(Diag, "GetBookingListByDate", new { FDate = Today, TDate = Today });
            JToken la = list.First(x => (int)x["BookingID"] == ida);
            StringAssert.Contains(a, (string)la["Patient"]);
            // TestList joins the test codes with commas, in booking order.
            Assert.AreEqual(t[0] + "," + t[1], (string)la["TestList"]);
            Assert.IsTrue(list.Any(x => (int)x["BookingID"] == idb));
            Assert.AreEqual(ida, (int)site.Call(Diag, "GetBookingIDByRegNo", new { RegNo = (long)la["RegNo"], BookingDate = Today }));
            Assert.AreEqual(ida, (int)site.Call(Diag, "GetBookingIDByBarcode", new { Barcode = (long)la["Barcode"], BookingDate = Today }));

            JToken got = site.Call(Diag, "GetBookingByID", new { BookingID = ida });
            Assert.AreEqual(a, (string)got["Patient"]["PatientName"]);
            Assert.AreEqual(2, ((JArray)got["BookingItem"]).Count);
            Assert.AreEqual(350.0, (double)got["Receipt"]["Paid"]);
            Assert.AreEqual(1, (int)got["ReceiptCount"]);

            // change the second test's rate and the amount, keep the patient and the receipt
            Assert.AreEqual("1", (string)site.Call(Diag, "ModifyTestDetails", new { ColName = "TestRate", ColValue = "300", RowIndex = 1 }));
            JObject bk = (JObject)got["Booking"]; bk["BookingAmount"] = 400;
            JObject rc = (JObject)got["Receipt"]; rc["Payable"] = 400; rc["Paid"] = 400;
            JObject pt = (JObject)got["Patient"]; pt["Mobile1"] = "9111111111";
            JToken up = site.Call(Diag, "SaveDiagnostic", new { bobj = bk, pobj = pt, robj = rc });
            Assert.AreEqual("Update Successfully", (string)up["Msg"], up.ToString());
            got = site.Call(Diag, "GetBookingByID", new { BookingID = ida });
            Assert.AreEqual(300.0, (double)got["BookingItem"][1]["TestRate"]);
            Assert.AreEqual(400.0, (double)got["Receipt"]["Paid"]);
            Assert.AreEqual("9111111111", (string)got["Patient"]["Mobile1"]);
            // The update changes the existing receipt rather than adding a second one.
            Assert.AreEqual(1, (int)got["ReceiptCount"]);
            Assert.AreEqual("1", (string)site.Call(Diag, "CheckReceiptExistense", new { bookingid = ida }));

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Diag, "CancelBooking", new { BookingID = idb, Remark = "wrong" }));
            // A cancelled booking no longer appears in the day's list.
            Assert.IsFalse(site.Call(Diag, "GetBookingListByDate", new { FDate = Today, TDate = Today }).Any(x => (int)x["BookingID"] == idb));
            // The print methods return a link whose procName is the report procedure that
            // DisplayReport runs.
            StringAssert.Contains("procName=usp_REPORT_DiagnosticReceipt", (string)site.Call(Diag, "PrintBookingReceipt", new { ID = ida }));
            StringAssert.Contains("procName=usp_REPORT_DiagnosticDeptSlip", (string)site.Call(Diag, "PrintBookingDeptSlip", new { ID = ida }));
        }

        [Test]
        public void MedicineBillingBillsListsLoadsChangesAndCancels()
        {
            var site = new Site();
            StringAssert.Contains("txtPatientName", site.Open(Med));
            string[] t;
            // With a quantity of 3, the rates 40 and 60 give the bill amounts 120 and 180 used
            // below.
            int dept = Dept("sa", out t, 40, 60);
            int[] ids = new int[2];
            for (int k = 0; k < 2; k++)
            {
                site.Call(Med, "EmptyRecord");
                site.Call(Med, "GetTestDetail", new { ColName = "TestCode", ColValue = t[k], RowIndex = 0, DeptID = dept, BillTypeID = 1, OPDProcedureID = 0 });
                Assert.AreEqual("Already Exist !", (string)site.Call(Med, "GetTestDetail", new { ColName = "TestCode", ColValue = t[k], RowIndex = 1, DeptID = dept, BillTypeID = 1, OPDProcedureID = 0 }));
                // ModifyTestDetails hands back the value it stored for Qty and BatchNo.
                Assert.AreEqual("3", (string)site.Call(Med, "ModifyTestDetails", new { ColName = "Qty", ColValue = "3", RowIndex = 0 }));
                Assert.AreEqual("B" + k, (string)site.Call(Med, "ModifyTestDetails", new { ColName = "BatchNo", ColValue = "B" + k, RowIndex = 0 }));
                // The month is written out here and read back as "Mar/2030".
                site.Call(Med, "ModifyTestDetails", new { ColName = "ExpiryDate", ColValue = "March/2030", RowIndex = 0 });
                JArray nos = (JArray)site.Call(Med, "GetMaxRegNo_Barcode_UHID", new { Date = Today });
                double amount = k == 0 ? 120 : 180;
                var b = new { MedicineID = 0, MedicineDate = Today, BillTypeID = 1, RegNo = (long)nos[0], Barcode = (long)nos[1], MedicineType = "Normal",
                    MedicineAmount = amount, IsPaid = k == 0, Paymode = "Cash", TestList = "", Remark = "", RecordNo = "", PatientType = "", SampleFrom = "", FileNo = "" };
                // The first bill is paid in full and the second is left unpaid.
                JToken m = site.Call(Med, "SaveMedicineBilling", new { bobj = b, pobj = Patient(Site.Unique("MB")), robj = Receipt(amount, k == 0 ? amount : 0) });
                Assert.AreEqual("Save Successfully", (string)m["Msg"], m.ToString());
                ids[k] = (int)m["MsgID"];
            }
            JArray list = (JArray)site.Call(Med, "GetOPDProcedureListByDate", new { FDate = Today, TDate = Today });
            JToken l0 = list.First(x => (int)x["MedicineID"] == ids[0]);
            Assert.AreEqual(120.0, (double)l0["MedicineAmount"]);
            Assert.IsTrue(list.Any(x => (int)x["MedicineID"] == ids[1]));
            // These lookups are named for OPD procedures but are keyed by the medicine bill IDs
            // saved above.
            Assert.AreEqual(ids[0], (int)site.Call(Med, "GetOPDProcedureIDByRegNo", new { RegNo = (long)l0["RegNo"], OPDProcedureDate = Today }));
            Assert.AreEqual(ids[0], (int)site.Call(Med, "GetOPDProcedureIDByBarcode", new { Barcode = (long)l0["Barcode"], OPDProcedureDate = Today }));

            JToken got = site.Call(Med, "GetOPDProcedureByID", new { MedicineBillingID = ids[0] });
            JToken item = got["MedicineBillingItem"][0];
            Assert.AreEqual(3, (int)item["Qty"]);
            Assert.AreEqual("B0", (string)item["BatchNo"]);
            Assert.AreEqual("Mar/2030", (string)item["ExpiryDate"]);
            Assert.AreEqual(120.0, (double)got["Receipt"]["Paid"]);

            // two more units on the loaded bill; its expiry (Mar/2030) goes back as a date
            Assert.AreEqual("5", (string)site.Call(Med, "ModifyTestDetails", new { ColName = "Qty", ColValue = "5", RowIndex = 0 }));
            JObject mb = (JObject)got["MedicineBilling"]; mb["MedicineAmount"] = 200;
            JObject rc = (JObject)got["Receipt"]; rc["Payable"] = 200; rc["Paid"] = 200;
            JToken up = site.Call(Med, "SaveMedicineBilling", new { bobj = mb, pobj = got["Patient"], robj = rc });
            Assert.AreEqual("Update Successfully", (string)up["Msg"], up.ToString());
            got = site.Call(Med, "GetOPDProcedureByID", new { MedicineBillingID = ids[0] });
            Assert.AreEqual(5, (int)got["MedicineBillingItem"][0]["Qty"]);
            Assert.AreEqual("Mar/2030", (string)got["MedicineBillingItem"][0]["ExpiryDate"]);
            Assert.AreEqual(200.0, (double)got["Receipt"]["Paid"]);

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Med, "CancelOPDProcedure", new { OPDProcedureID = ids[1], Remark = "wrong" }));
            Assert.IsFalse(site.Call(Med, "GetOPDProcedureListByDate", new { FDate = Today, TDate = Today }).Any(x => (int)x["MedicineID"] == ids[1]));
            StringAssert.Contains("procName=usp_REPORT_MedicineBilling", (string)site.Call(Med, "PrintOPDProcedureReceipt", new { ID = ids[0] }));
        }

        // Workload shows the day's bookings; its Select opens TestResult (or ReportEntry for 'wr' groups) with the booking
        static string SelectInWorkload(Site site, int bookingId)
        {
            // Reads the booking's registration number from the database and types it into the
            // workload filter. After Show, the list must contain the booking ID as cell text.
            // Select$0 then selects the first row, which relies on the filter leaving this booking
            // first.
            long regNo = Convert.ToInt64(Site.Sql("SELECT RegNo FROM tbBooking WHERE BookingID = " + bookingId).Rows[0][0]);
            Form f = site.Form(Work);
            f.Set("txtRegNo", regNo.ToString());
            StringAssert.Contains(">" + bookingId + "<", f.Click("btnShow"));
            return f.Command("gvList", "Select$0");
        }

        [Test]
        public void TestResultFillsSavesValidatesMovesPrintsAndDeletes()
        {
            var site = new Site();
            string[] t;
            int dept = Dept("sa", out t, 100);
            // Two bookings on the same day give nextbooking an earlier booking to move to from id.
            int first = Book(site, dept, Site.Unique("RA"), 0, 0, t[0]);
            int id = Book(site, dept, Site.Unique("RB"), 0, 0, t[0]);
            StringAssert.Contains("TestResult.aspx?id=603", SelectInWorkload(site, id));
            // The result page opened after the workload selection carries the selected booking ID
            // in a field value.
            StringAssert.Contains("value=\"" + id + "\"", site.Open(Result));

            StringAssert.Contains("RB", (string)site.Call(Result, "GetPatientDetail", new { ID = id })["Patient"]);
            JArray s = (JArray)site.Call(Result, "GetStructure", new { ID = id, GroupID = 0 });
            Assert.AreEqual(2, s.Count);
            // Saving before any result has been filled is refused.
            Assert.AreEqual("Please Fill atleast one Test Result !", (string)site.Call(Result, "Save", new { typee = "", cType = "0", infID = "", sDate = Today, rDocID = "0", rDate = Today, rTime = "10:15", IsValid = "1" })["Msg"]);
            // A result of 18 is above the range 12-16, so it is flagged "H".
            JArray filled = (JArray)site.Call(Result, "FillResult", new { index = 0, result = "18", NormalRange = "12-16", FormatResult = "", chk = "", IsRecheck = 0, Recheck = "" });
            Assert.AreEqual("H", (string)filled[0]["Flag"]);
            JToken saved = site.Call(Result, "Save", new { typee = "", cType = "0", infID = "", sDate = Today, rDocID = "0", rDate = Today, rTime = "10:15", IsValid = "1" });
            // A successful save returns the booking ID as MsgID.
            Assert.AreEqual(id, (int)saved["MsgID"], saved.ToString());
            s = (JArray)site.Call(Result, "GetStructure", new { ID = id, GroupID = 0 });
            Assert.AreEqual("18", (string)s[0]["DefaultResult"]);
            Assert.AreEqual("H", (string)s[0]["Flag"]);
            // A save with IsValid "1" records a validator ID above 0, which PrintReport takes as
            // vID.
            int validatedBy = (int)site.Call(Result, "GetPatientDetail", new { ID = id })["ValidateByID"];
            Assert.Greater(validatedBy, 0);
            StringAssert.Contains("procName=usp_REPORT_TestResult", (string)site.Call(Result, "PrintReport", new { ID = id, vID = validatedBy, formID = "603", TestGroupID = "0" })["Msg"]);
            // Moving "<" in DESC order from id lands on the earlier booking. The "<>" and ASC call
            // that follows finds none.
            Assert.AreEqual(first, (int)site.Call(Result, "nextbooking", new { symbolNext = "<", symboltext = "DESC", bookingid = id.ToString(), BookingDate = Today, CenterID = "0" })["MsgID"]);
            Assert.AreEqual("Booking not found !", (string)site.Call(Result, "nextbooking", new { symbolNext = "<>", symboltext = "ASC", bookingid = id.ToString(), BookingDate = Today, CenterID = "0" })["Msg"]);
            StringAssert.Contains("usp_REPORT_TestResult", site.Form(Work).Command("gvList", "Print$0"));
            Form w = site.Form(Work).Set("txtRegNo", "999");
            w.Click("btnRefresh");
            // Refresh clears the registration number that was typed into the filter.
            Assert.AreEqual("", w.Value("txtRegNo"));

            Assert.AreEqual("Delete Successfully", (string)site.Call(Result, "DeleteDetail", new { ID = id.ToString(), TestGroupID = "0", LoginID = "1" })["Msg"]);
            s = (JArray)site.Call(Result, "GetStructure", new { ID = id, GroupID = 0 });
            // After the delete, item 1 goes back to its empty default.
            Assert.AreEqual("", (string)s[0]["DefaultResult"]);
        }

        [Test]
        public void ReportEntryWritesTheReportFromHelpSavesAndDeletes()
        {
            var site = new Site();
            string[] t;
            // A group of result type "wr" makes the workload Select open ReportEntry instead of
            // TestResult.
            int dept = Dept("wr", out t, 500);
            int id = Book(site, dept, Site.Unique("RE"), 0, 0, t[0]);
            int test = Id("SELECT TestID FROM tbTest WHERE TestCode = '" + t[0] + "'");
            // The help row belongs to item 2, the "Note" item, which is index 1 in the structure.
            Site.Sql("INSERT INTO tbTestHelp (TestID, ItemID, SNo, HelpText, HelpDetail) VALUES (" + test + ", 2, 1, 'Normal study', 'No abnormality seen.')");
            StringAssert.Contains("ReportEntry.aspx?id=603", SelectInWorkload(site, id));
            StringAssert.Contains("value=\"" + id + "\"", site.Open(Entry));

            // The "Fever" entry is not inserted by this test, so it must already be in the
            // database.
            Assert.IsTrue(site.Call(Entry, "GetHelpTest").Any(x => (string)x["FieldValue"] == "Fever"));
            Assert.AreEqual(2, ((JArray)site.Call(Entry, "GetStructure", new { ID = id, GroupID = 0 })).Count);
            JToken help = site.Call(Entry, "GetHelpList", new { TestID = test, ItemID = 2 }).Single();
            JArray s = (JArray)site.Call(Entry, "SetInsertHelp", new { testid = test, itemid = 2, isfulllength = "1", typee = "Insert", helptext = "", helprtf = (string)help["HelpDetail"] });
            Assert.AreEqual("{Insert}", (string)s[1]["DefaultResult"]);
            JToken saved = site.Call(Entry, "Save", new { infID = "", sDate = Today, rDocID = "0", rDate = Today, rTime = "11:00", IsValid = "0" });
            // A save with IsValid "0" returns "0" as its message.
            Assert.AreEqual("0", (string)saved["Msg"], saved.ToString());
            s = (JArray)site.Call(Entry, "GetStructure", new { ID = id, GroupID = 0 });
            Assert.AreEqual("No abnormality seen.", (string)s[1]["DefaultResultRtf"]);
            // A report saved as not valid is refused for printing.
            Assert.AreEqual("Report is not valid for Print !", (string)site.Call(Entry, "PrintReport", new { ID = id, vID = 0, formID = "604", TestGroupID = "0" })["Msg"]);
            Assert.AreEqual("Delete Successfully", (string)site.Call(Entry, "DeleteDetail", new { ID = id.ToString(), TestGroupID = "0", LoginID = "1" })["Msg"]);
            Assert.AreEqual("", (string)((JArray)site.Call(Entry, "GetStructure", new { ID = id, GroupID = 0 }))[1]["DefaultResultRtf"]);
        }

        // one save: the new patient's key reaches the booking, the booking's key its items, receipt, department
        // registrations (numbered per department and day) and, for an admitted patient, the IPD charges
        [Test]
        public void BookingKeyReachesEveryRowOfTheSave()
        {
            var site = new Site();
            site.Open(Diag);
            string[] t;
            int dept = Dept("sa", out t, 70, 30);
            // A random IPD ID from 900000 to 999998 keeps the charge rows of this booking apart
            // from earlier runs.
            int ipd = 900000 + new Random().Next(99999);
            // Paying 100 covers the two tests at 70 + 30.
            int id = Book(site, dept, Site.Unique("KA"), 100, ipd, t[0], t[1]);
            int id2 = Book(site, dept, Site.Unique("KB"), 0, 0, t[1]);
            Assert.AreEqual(2, Id("SELECT COUNT(*) FROM tbBookingItem WHERE BookingID = " + id));
            Assert.AreEqual(100, Id("SELECT Paid FROM tbReceipt WHERE ReceiptType = 'Diagnostic Receipt' AND RegID = " + id));
            // The department is new, so the first booking gets department registration number 1
            // and the next booking the same day gets 2.
            Assert.AreEqual(1, Id("SELECT DeptRegNo FROM tbBookingDeptReg WHERE IsDeleted = 0 AND BookingID = " + id));
            Assert.AreEqual(2, Id("SELECT DeptRegNo FROM tbBookingDeptReg WHERE IsDeleted = 0 AND BookingID = " + id2));
            // The admitted patient's charges add up to the 100 booked.
            Assert.AreEqual(100, Id("SELECT SUM(NetPay) FROM tbPatientCharges WHERE IPDID = " + ipd));
            // The newest patient whose name starts with the "KA" code must be the one the booking
            // points to, which shows the new patient's key reached the booking.
            Assert.AreEqual(Id("SELECT PatientID FROM tbBooking WHERE BookingID = " + id), Id("SELECT PID FROM tbPatient WHERE PatientName LIKE 'KA%' ORDER BY PID DESC LIMIT 1"));
        }
    }
}

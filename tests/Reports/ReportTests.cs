/*
 * Checks the report side of the site: print methods of screens answer a link carrying procName,
 * and opening that link renders a gvReport grid whose cells are compared with the record behind
 * it. Setup rows go straight into the database through Site.Sql, each tied to a name from
 * Site.Unique and fetched back by MAX of its key. Rows turns a rendered table into cell texts for
 * every test. The MIS test drives a server form through postbacks with Site.Form, where each click
 * works on the state the last one left.
 */
using System.Linq;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace ObneLix.Tests.Reports
{
    public class ReportTests
    {
        const string Mis = "Report/MIS.aspx";

        /// <summary>Adds a patient with an OPD visit on a date (setup: the OPD screens are the OPD area's).</summary>
        static int AddVisit(string name, string date, int opdNo, decimal amount)
        {
            // PRN and name are both the unique name, so the OPD insert finds the patient by PRN
            // and takes MAX(PID). The answer is the highest OPDID, the visit just added.
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PInitial, PatientName, Sex) VALUES ('" + date + "', '" + name + "', 'Mr.', '" + name + "', 'Male')");
            Site.Sql("INSERT INTO tbOPD (OPDType, OPDNo, OPDDate, PID, AgeY, FeeType, Amount, PayMode) SELECT 'New', " + opdNo + ", '" + date + "', MAX(p.PID), 30, 'Fee', " + amount + ", 'Cash' FROM tbPatient p WHERE p.PRN = '" + name + "'");
            return System.Convert.ToInt32(Site.Sql("SELECT MAX(OPDID) FROM tbOPD").Rows[0][0]);
        }

        /// <summary>The rows of a rendered grid/table as cell texts.</summary>
        static string[][] Rows(string html, string tableId)
        {
            // Takes the first table whose id ends with tableId, since ASP.NET can prefix rendered
            // ids. Singleline lets .*? span lines, and the lazy match stops at the first </table>.
            string table = Regex.Match(html, "<table[^>]*id=\"[^\"]*" + tableId + "\".*?</table>", RegexOptions.Singleline).Value;
            // Skip(1) drops the header row, and only td cells are read, as trimmed inner HTML. A
            // header plus one data row gives one array, and no matching table gives none.
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(r => Regex.Matches(r.Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>().Select(c => c.Groups[1].Value.Trim()).ToArray())
                .ToArray();
        }

        [Test]
        public void DisplayReportRunsThePrintLinksProcedure()
        {
            var site = new Site();
            string a = Site.Unique("RA");
            // The receipt should show 7001 and 350.00, and the name both alone and as "Mr. name".
            int opdID = AddVisit(a, "2003-03-15", 7001, 350);
            string link = (string)site.Call("Pages/Transaction/OPD.aspx", "PrintOPDRegReceipt", new { ID = opdID });
            StringAssert.Contains("procName=usp_REPORT_OPDRegReceipt", link);
            // Any leading / is trimmed so the link opens like the other relative paths.
            string html = site.Open(link.TrimStart('/'));
            StringAssert.Contains("OPD Reg Receipt", html);
            var rows = Rows(html, "gvReport");
            Assert.AreEqual(1, rows.Length);
            CollectionAssert.IsSupersetOf(rows[0], new[] { "7001", a, "Mr. " + a, "350.00" });

            // ID 0 matches no visit, so the page shows Data Not Found.
            StringAssert.Contains("Data Not Found", site.Open("Report/DisplayReport.aspx?@ID=0&procName=usp_REPORT_OPDRegReceipt"));
        }

        [Test]
        public void MisShowsTheFormsRegisterByDateAndClickedColumn()
        {
            var site = new Site();
            StringAssert.Contains("chkPrintName", site.Open("Test.aspx"));
            string a = Site.Unique("MA"), b = Site.Unique("MB");
            AddVisit(a, "2004-02-10", 8001, 100);
            AddVisit(b, "2004-02-11", 8002, 200);
            // Visits fall on 10, 11 and 13 February 2004, and the range below takes the first two.
            AddVisit(Site.Unique("MC"), "2004-02-13", 8003, 300);

            var f = site.Form(Mis);
            // Dates are typed dd/MM/yyyy.
            f.Set("txtStartDate", "10/02/2004").Set("txtEndDate", "11/02/2004");
            string html = f.Click("btnShow");
            var rows = Rows(html, "grdview");
            Assert.AreEqual(2, rows.Length, "two visits in the range");
            // Finding b's row and column from the rendered cells keeps the click independent of
            // column order.
            int rowB = rows.ToList().FindIndex(r => r.Contains(b));
            int column = System.Array.IndexOf(rows[rowB], b);

            // The grid command "CellClick$row$column" posts a click on that cell. The form then
            // copies the cell text into txtSearchBy and names its column, here PatientName.
            html = f.Command("grdview", "CellClick$" + rowB + "$" + column);
            Assert.AreEqual(b, f.Value("txtSearchBy"));
            StringAssert.Contains(">PatientName<", html);
            // Search type 2 narrows the range to rows holding b.
            f.Select("rbSearchType", "2");
            rows = Rows(f.Click("btnShow"), "grdview");
            Assert.AreEqual(1, rows.Length);
            Assert.Contains(b, rows[0]);

            // Search type 1 with a word as search text is refused with a message.
            f.Select("rbSearchType", "1");
            StringAssert.Contains("Greater than or Less than can not use with word", f.Click("btnShow"));

            // Refresh empties the search text and shows both visits again, and f.Html holds the
            // last page rendered.
            f.Click("btnRefresh");
            Assert.AreEqual("", f.Value("txtSearchBy"));
            Assert.AreEqual(2, Rows(f.Html, "grdview").Length);
            StringAssert.Contains("DisplayReport.aspx", f.Click("btnPrint"));
            // DisplayReport.aspx opened with no query still shows the two MIS rows, taken from the
            // session the MIS page filled.
            var printed = Rows(site.Open("Report/DisplayReport.aspx"), "gvReport");
            Assert.AreEqual(2, printed.Length, "MIS print shows the session's data");
        }
        /// <summary>Opens a print link and returns its rows.</summary>
        static string[][] Print(Site site, string page, object args, string procName)
        {
            string link = (string)site.Call(page, "Print", args);
            // The link must name the expected procedure before its rows are read.
            StringAssert.Contains("procName=" + procName, link);
            return Rows(site.Open(link.TrimStart('/')), "gvReport");
        }

        [Test]
        public void MasterPrintsShowTheRecordTheScreenSaved()
        {
            var site = new Site();
            string s = Site.Unique("SR"), e = Site.Unique("ER"), g = Site.Unique("GR"), m = Site.Unique("MR");

            const string Sample = "Pages/Master/Sample.aspx";
            Assert.AreEqual("Save Successfully", (string)site.Call(Sample, "SaveSample", new { obj = new { SampleId = 0, SampleName = s } }));
            // SaveSample answers only a message, so the ID is read back by name, as with the other
            // masters below.
            int sampleID = int.Parse((string)site.Call(Sample, "GetSampleIDBySampleName", new { Sample = s }));
            Assert.Contains(s, Print(site, Sample, new { ID = sampleID }, "usp_REPORT_Sample").Single());

            const string Employee = "Pages/Master/Employee.aspx";
            Assert.AreEqual("Save Successfully", (string)site.Call(Employee, "SaveEmployee", new { obj = new { EmpId = 0, EmpCode = e, EmpName = "Emp " + e, DeptId = 1, Sex = "Male", DOB = "", DOJ = "" } }));
            int empID = int.Parse((string)site.Call(Employee, "GetEmployeeIDByCode", new { Code = e }));
            CollectionAssert.IsSupersetOf(Print(site, Employee, new { ID = empID }, "usp_REPORT_Employee").Single(), new[] { e, "Emp " + e });

            const string Group = "Pages/Master/InvestigationGroup.aspx";
            Assert.AreEqual("Save Successfully", (string)site.Call(Group, "SaveGroupTest", new { obj = new { GroupID = 0, GroupName = g, GroupSNo = 1, DeptID = 0, GroupType = "Pathology", SampleRequired = 1, ResultType = "sa", IsLock = false } }));
            int groupID = int.Parse((string)site.Call(Group, "GetGroupIDByGroupName", new { GroupName = g }));
            Assert.Contains(g, Print(site, Group, new { ID = groupID }, "usp_REPORT_Group").Single());

            const string Medicine = "Pages/Master/Medicine.aspx";
            Assert.AreEqual("Save Successfully", (string)site.Call(Medicine, "SaveMedicine", new { obj = new { MedID = 0, MedCode = m, MedName = "Med " + m, GenricName = "G", SaltID = 1, MedType = "1", Dosage = "1-0-1", DosageRemark = "", Days = 5, CompanyID = 0, IsExternal = false, IsLock = false } }));
            int medID = int.Parse((string)site.Call(Medicine, "GetMedicineIDByCode", new { Code = m }));
            var med = Print(site, Medicine, new { ID = medID }, "usp_REPORT_Medicine").Single();
            // SaltID 1 prints as Paracetamol, and Days as "5".
            CollectionAssert.IsSupersetOf(med, new[] { m, "Med " + m, "Paracetamol", "5" });
        }
        [Test]
        public void IpdPrintsShowTheAdmissionAndItsRoom()
        {
            var site = new Site();
            string name = Site.Unique("IP"), room = Site.Unique("R");
            // A ward, then a room in it by MAX(WardID), a patient, and an admission to that room
            // are added in order. Each later row finds the earlier one by its unique value.
            Site.Sql("INSERT INTO tbWard (WardName) VALUES ('Ward " + room + "')");
            Site.Sql("INSERT INTO tbRoom (WardID, RoomNo) SELECT MAX(w.WardID), '" + room + "' FROM tbWard w");
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PInitial, PatientName, Sex) VALUES ('2005-06-01', '" + name + "', 'Mrs.', '" + name + "', 'Female')");
            Site.Sql("INSERT INTO tbIPD (IPDNo, IPDDate, PID, AgeY, RoomID, Room) SELECT '" + name + "', '2005-06-01', MAX(p.PID), 40, MAX(r.RoomId), '" + room + "' FROM tbPatient p, tbRoom r WHERE p.PRN = '" + name + "' AND r.RoomNo = '" + room + "'");
            int ipdID = System.Convert.ToInt32(Site.Sql("SELECT MAX(IPDID) FROM tbIPD").Rows[0][0]);

            string link = (string)site.Call("Pages/Transaction/IPD.aspx", "PrintIPDSlip", new { ID = ipdID });
            // Appending & makes the match end at the procedure name, so a longer name starting
            // with usp_REPORT_IPD fails whether or not more query follows.
            StringAssert.Contains("procName=usp_REPORT_IPD&", link + "&");
            var slip = Rows(site.Open(link.TrimStart('/')), "gvReport").Single();
            CollectionAssert.IsSupersetOf(slip, new[] { name, "Mrs. " + name, "Ward " + room, room });

            link = (string)site.Call("Pages/Transaction/RoomStatus.aspx", "Print", new { All = 1 });
            var rooms = Rows(site.Open(link.TrimStart('/')), "gvReport");
            // Even with All = 1 the printout lists only occupied rooms, the new room among them
            // with its patient.
            CollectionAssert.IsSupersetOf(rooms.Single(r => r.Contains(room)), new[] { "Occupied", name, "Mrs. " + name });
            Assert.IsFalse(rooms.Any(r => r.Contains("Vacant")), "only occupied rooms");
        }
        [Test]
        public void DiagnosticReceiptShowsTheBookingsTests()
        {
            var site = new Site();
            string name = Site.Unique("DG"), test = Site.Unique("T");
            Site.Sql("INSERT INTO tbTest (TestCode, TestName, Rate) VALUES ('" + test + "', 'Test " + test + "', 120)");
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PInitial, PatientName, Sex) VALUES ('2006-07-01', '" + name + "', 'Mr.', '" + name + "', 'Male')");
            Site.Sql("INSERT INTO tbBooking (BookingDate, RecordNo, PatientID, BookingAgeY, BookingAmount, DisAmt, Paymode) SELECT '2006-07-01', '" + name + "', MAX(p.PID), 20, 120, 20, 'Cash' FROM tbPatient p WHERE p.PRN = '" + name + "'");
            Site.Sql("INSERT INTO tbBookingItem (BookingID, BItemOrder, TestID, TestRate) SELECT MAX(b.BookingID), 1, MAX(t.TestID), 120 FROM tbBooking b, tbTest t WHERE b.RecordNo = '" + name + "' AND t.TestCode = '" + test + "'");
            int bookingID = System.Convert.ToInt32(Site.Sql("SELECT MAX(BookingID) FROM tbBooking").Rows[0][0]);

            string link = (string)site.Call("Pages/Transaction/Diagnostic.aspx", "PrintBookingReceipt", new { ID = bookingID });
            StringAssert.Contains("procName=usp_REPORT_DiagnosticReceipt", link);
            var row = Rows(site.Open(link.TrimStart('/')), "gvReport").Single();
            // The 120 booking with a 20 discount prints 120.00 and 100.00.
            CollectionAssert.IsSupersetOf(row, new[] { name, "Mr. " + name, "Test " + test, "120.00", "100.00" });
        }
    }
}

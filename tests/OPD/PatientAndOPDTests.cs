/*
 * Covers patient registration and OPD visits, and supplies helpers that other test classes use.
 * Patient builds a registration payload, Doctor inserts a doctor row, Visit builds an OPD save
 * payload, and NewVisit saves a paid visit and returns its list row. Registration is checked
 * through save, list, get and update, a delete by a second administrator-role login, and refusal
 * of a badly formatted birth date. The OPD test saves a paid and an unpaid visit, checks fee
 * lookup, counters and validity, pays the unpaid visit through an update, then cancels the paid
 * one and prints a receipt.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.OPD
{
    public class PatientAndOPDTests
    {
        const string Reg = "Pages/Transaction/PatientRegistration.aspx";
        const string Opd = "Pages/Transaction/OPD.aspx";
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        /// <summary>
        /// A pid of 0 registers a new patient and any other value updates that patient; dates are
        /// dd/MM/yyyy, and PRN is left blank.
        /// </summary>
        internal static object Patient(int pid, string name, string mobile)
        {
            return new { PID = pid, Dated = Today, RTime = "10:30", PRN = "", PInitial = "Mr", PatientName = name, Sex = "Male", RegType = "General",
                AgeY = "30", AgeM = "0", AgeD = "0", DOB = "01/02/1994", Mobile1 = mobile, Mobile2 = "", Address = "Street 1", StateID = 0, CityID = 0,
                AreaID = "0", EmailID = "", PanelID = "0", FileNo = "", G1Initial = "", G1Name = "", G2Initial = "", G2Name = "", Occupation = "Clerk",
                ReligionId = "0", IsLock = false };
        }

        [Test]
        public void PatientRegistrationSavesListsGetsUpdatesAndDeletes()
        {
            var site = new Site();
            StringAssert.Contains("txtPatientName", site.Open(Reg));
            Assert.IsTrue(site.Call(Reg, "BindComboBox", new { BindFor = "ddlRegType" }).Any(c => (string)c["ComboItem"] == "OPD"));
            string a = Site.Unique("PA"), b = Site.Unique("PB");
            // The PRN is read before either save, so it must be the one given to patient a, which
            // is saved first.
            string prn = (string)site.Call(Reg, "GetMaxPRNNo", new { Dated = Today });
            Assert.AreEqual("Save Successfully", (string)site.Call(Reg, "SaveDetails", new { obj = Patient(0, a, "9000000001") }));
            Assert.AreEqual("Save Successfully", (string)site.Call(Reg, "SaveDetails", new { obj = Patient(0, b, "9000000002") }));
            JArray list = (JArray)site.Call(Reg, "GetPatientList", new { FDate = Today, TDate = Today });
            JToken pa = list.First(p => (string)p["PatientName"] == a);
            Assert.AreEqual(prn, (string)pa["PRN"]);
            int pidB = (int)list.First(p => (string)p["PatientName"] == b)["PID"];

            JToken got = site.Call(Reg, "GetPatientById", new { id = (int)pa["PID"] });
            Assert.AreEqual("01/02/1994", (string)got["DOB"]);
            Assert.AreEqual("Clerk", (string)got["Occupation"]);
            Assert.AreEqual("Update Successfully", (string)site.Call(Reg, "SaveDetails", new { obj = Patient((int)pa["PID"], a + "X", "9000000009") }));
            Assert.AreEqual("9000000009", (string)site.Call(Reg, "GetPatientById", new { id = (int)pa["PID"] })["Mobile1"]);

            // deleted by another user of the administrators' role, who is recorded
            string clerk = Site.Unique("cl");
            Site.Sql("INSERT INTO mLogin (LoginName, Password, Username, RoleID) VALUES ('" + clerk + "', 'pw', '" + clerk + "', 1)");
            // The clerk gets a separate Site, so the delete runs under the clerk's UserID, which
            // the next line then finds in ModifiedBy.
            Assert.AreEqual("Delete Successfully", (string)new Site(true, clerk, "pw").Call(Reg, "Delete", new { Id = pidB }));
            Assert.AreEqual(Site.Sql("SELECT UserID FROM mLogin WHERE LoginName = '" + clerk + "'").Rows[0][0].ToString(), Site.Sql("SELECT ModifiedBy FROM tbPatient WHERE PID = " + pidB).Rows[0][0].ToString());
            list = (JArray)site.Call(Reg, "GetPatientList", new { FDate = Today, TDate = Today });
            Assert.IsFalse(list.Any(p => (int)p["PID"] == pidB));
            // a date of birth not in dd/MM/yyyy is refused and nothing is saved
            var bad = JObject.FromObject(Patient(0, Site.Unique("PC"), "1")); bad["DOB"] = "1994-02-01";
            Assert.AreNotEqual("Save Successfully", (string)site.Call(Reg, "SaveDetails", new { obj = bad }));
        }

        /// <summary>
        /// Inserts an OPD doctor with a normal fee of 300, an emergency fee of 500 and 10 validity
        /// days, then reads the new ID back by its unique code; the validity date checked later,
        /// today plus 10 days, depends on those 10 days.
        /// </summary>
        internal static int Doctor()
        {
            string code = Site.Unique("DR");
            Site.Sql("INSERT INTO tbDoctor (DoctorCode, DoctorName, OPDNormal, OPDEmergency, ValidityDays, NoVisit, IsOPD) VALUES ('" + code + "', 'Dr " + code + "', 300, 500, 10, 3, 1)");
            return Convert.ToInt32(Site.Sql("SELECT ID FROM tbDoctor WHERE DoctorCode = '" + code + "'").Rows[0][0]);
        }

        /// <summary>
        /// An opdId of 0 saves a new visit. The amount is fixed at 300, so paying 300 settles it,
        /// while paying 0 leaves a balance of 300 with IsPaid false. The mobile is "98" followed by
        /// the name's length; a 10-character name, for example, gives "9810".
        /// </summary>
        internal static object Visit(int opdId, int pid, int doctor, string name, double paid, string remark)
        {
            return new
            {
                opdobj = new { OPDID = opdId, OPDType = "New", OPDDate = Today, PID = pid, AgeY = 40, DoctorID = doctor, DiseaseID = 1, FeeType = "Normal",
                    Amount = 300, IsPaid = paid > 0, PayMode = "Cash", ChiefComplaint = remark, Weight = "", BP = "", Temprature = "", Pulse = "", ValidDate = "" },
                pobj = Patient(pid, name, "98" + name.Length),
                robj = new { ReceiptID = 0, Payable = 300, Paid = paid, Balance = 300 - paid, PayMode = "Cash", RefNo = "", RefDate = "", RefAmount = 0, BankId = 0, Branch = "" }
            };
        }

        // a paid visit of a new patient, as OPD's list shows it
        internal static JToken NewVisit(Site site, string name)
        {
            // Each call creates its own doctor, and the visit's row is picked from today's list by
            // the patient name at the end of the Patient column.
            site.Call(Opd, "SaveOPD", Visit(0, 0, Doctor(), name, 300, "cold"));
            return ((JArray)site.Call(Opd, "GetOPDListByDate", new { FDate = Today, TDate = Today })).First(o => ((string)o["Patient"]).EndsWith(name));
        }

        [Test]
        public void OPDSavesVisitWithPatientAndReceiptListsChangesAndCancels()
        {
            var site = new Site();
            site.Open(Opd);
            int doctor = Doctor();
            Assert.AreEqual("300.00", (string)site.Call(Opd, "GetDoctorAmountByID_FeeType", new { ID = doctor, FeeType = "Normal" }));
            // A fee type that matches nothing returns an empty string instead of an amount.
            Assert.AreEqual("", (string)site.Call(Opd, "GetDoctorAmountByID_FeeType", new { ID = doctor, FeeType = "x;--" }));
            string a = Site.Unique("OA"), b = Site.Unique("OB");
            JToken ra = site.Call(Opd, "SaveOPD", Visit(0, 0, doctor, a, 300, "cough"));
            Assert.AreEqual("Save Successfully", (string)ra["Msg"]);
            Assert.AreEqual("Save Successfully", (string)site.Call(Opd, "SaveOPD", Visit(0, 0, doctor, b, 0, "fever"))["Msg"]);

            JArray list = (JArray)site.Call(Opd, "GetOPDListByDate", new { FDate = Today, TDate = Today });
            JToken va = list.First(o => ((string)o["Patient"]).EndsWith(a)), vb = list.First(o => ((string)o["Patient"]).EndsWith(b));
            Assert.AreEqual("Dr", ((string)va["DoctorName"]).Substring(0, 2));
            JToken got = site.Call(Opd, "GetOPDById", new { ID = (int)va["OPDID"] });
            Assert.AreEqual(300.0, (double)got["Receipt"]["Paid"]);
            Assert.AreEqual("1", (string)site.Call(Opd, "CheckReceiptExistense", new { opdid = (int)va["OPDID"] }));
            // For this new doctor, the counter returned is one more than the two visits saved
            // today.
            Assert.AreEqual(2, (int)site.Call(Opd, "GetMaxDrCounter", new { ID = doctor, OPDDate = Today, SessionID = 1 }) - 1);
            Assert.AreEqual((string)va["PRN"], (string)site.Call(Opd, "GetPatientByPRN", new { PRN = (string)va["PRN"] })["PRN"]);
            Assert.AreEqual(DateTime.Today.AddDays(10).ToString("dd/MM/yyyy"),
                (string)site.Call(Opd, "GetPatientValidTill", new { pNo = (int)va["PNo"], OPDDate = Today, SessionID = 1 }));

            // the unpaid visit is paid later: the update writes its receipt and links it to the visit
            JObject change = JObject.FromObject(Visit((int)vb["OPDID"], (int)site.Call(Opd, "GetOPDById", new { ID = (int)vb["OPDID"] })["Patient"]["PID"], doctor, b, 200, "fever 2"));
            Assert.AreEqual("Update Successfully", (string)site.Call(Opd, "SaveOPD", change)["Msg"]);
            got = site.Call(Opd, "GetOPDById", new { ID = (int)vb["OPDID"] });
            Assert.AreEqual("fever 2", (string)got["OPD"]["ChiefComplaint"]);
            Assert.AreEqual(200.0, (double)got["Receipt"]["Paid"]);

            Assert.AreEqual("Cancel Successfully", (string)site.Call(Opd, "CancelOPD", new { OPDID = (int)va["OPDID"], Remark = "wrong" }));
            list = (JArray)site.Call(Opd, "GetOPDListByDate", new { FDate = Today, TDate = Today });
            Assert.IsFalse(list.Any(o => (int)o["OPDID"] == (int)va["OPDID"]));
            // After the cancel, CheckReceiptExistense answers "0" for the visit where it answered
            // "1" before.
            Assert.AreEqual("0", (string)site.Call(Opd, "CheckReceiptExistense", new { opdid = (int)va["OPDID"] }));
            StringAssert.Contains("procName=usp_REPORT_OPDRegReceipt", (string)site.Call(Opd, "PrintOPDRegReceipt", new { ID = (int)vb["OPDID"] }));
        }

        [Test]
        public void PatientPaymentOpens()
        {
            var site = new Site();
            // Only checks that the page renders with its save button.
            StringAssert.Contains("btnSave", site.Open("Pages/Transaction/PatientPayment.aspx"));
        }
    }
}

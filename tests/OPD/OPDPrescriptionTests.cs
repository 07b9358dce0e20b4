/*
 * Tests the OPD prescription page on a fresh visit from PatientAndOPDTests.NewVisit. Two
 * prescriptions are saved and listed by patient and by date. One is updated and read back, the
 * other deleted, and the print reply must name the report procedure. An image is then posted
 * straight to the upload handler over HTTP. It is followed through the image list, a plain GET and
 * DeletePresDoc.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.OPD
{
    public class OPDPrescriptionTests
    {
        const string Page = "Pages/Transaction/OPDPrescription.aspx";
        /// <summary>
        /// Dates go to the page as dd/MM/yyyy text.
        /// </summary>
        static string Today { get { return DateTime.Today.ToString("dd/MM/yyyy"); } }

        /// <summary>
        /// ID 0 makes SaveOPDPrescription insert and an existing ID makes it update, as the two
        /// expected messages show. PID, UHID and OPDID come from the token GetPatientByPRN returns.
        /// </summary>
        static object Pres(int id, JToken patient, string complaint, string diagnose)
        {
            return new { obj = new { ID = id, PID = (int)patient["PID"], UHID = (string)patient["UHID"], OPDID = (int)patient["OPDID"], Dated = Today,
                ChiefComplaint = complaint, PhysicalFinding = "", PastHistory = "", Diagnose = diagnose, Investigation = "CBC", Medicine = "Paracetamol", Note = "", IsActive = true } };
        }

        // the page's upload: a multipart POST to FileUploadHandler.ashx with the fields forr and uhid
        static string Upload(string forr, string uhid, string fileName)
        {
            using (var client = new HttpClient())
            using (var form = new MultipartFormDataContent())
            {
                // This HttpClient is separate from the Site, so it sends its own login header
                // built from Site.User and Site.Password.
                client.DefaultRequestHeaders.Add("X-Test-Login", Site.User + ":" + Site.Password);
                form.Add(new StringContent(forr), "forr");
                form.Add(new StringContent(uhid), "uhid");
                // The file body is the six ASCII bytes GIF89a, which the later GET must return at
                // its start.
                form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("GIF89a")), "file", fileName);
                // .Result blocks on both the POST and the body read; the handler's reply text is
                // returned as is, so "" means nothing was stored.
                return client.PostAsync(new Uri(new Uri(Site.BaseUrl), "FileUploadHandler.ashx"), form).Result.Content.ReadAsStringAsync().Result;
            }
        }

        [Test]
        public void OPDPrescriptionSavesListsChangesDeletesPrintsAndKeepsImages()
        {
            var site = new Site();
            site.Open(Page);
            // The visit's PRN is the UHID that uploads and image lists use.
            string prn = (string)PatientAndOPDTests.NewVisit(site, Site.Unique("RX"))["PRN"];
            JToken patient = site.Call(Page, "GetPatientByPRN", new { PRN = prn });

            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveOPDPrescription", Pres(0, patient, "Headache", "Migraine")));
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveOPDPrescription", Pres(0, patient, "Fever", "Viral")));
            JArray list = (JArray)site.Call(Page, "GetPresListByPID", new { PID = (int)patient["PID"], IsALL = true });
            Assert.AreEqual(2, list.Count);
            // Ids are picked by complaint because the list order is not relied on.
            int first = (int)list.First(p => (string)p["ChiefComplaint"] == "Headache")["ID"], second = (int)list.First(p => (string)p["ChiefComplaint"] == "Fever")["ID"];
            Assert.IsTrue(((JArray)site.Call(Page, "GetOPDPresList", new { FDate = Today, TDate = Today })).Any(p => (int)p["PID"] == (int)patient["PID"]));

            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveOPDPrescription", Pres(first, patient, "Headache", "Tension headache")));
            JToken got = site.Call(Page, "GetObject", new { ID = first });
            Assert.AreEqual("Tension headache", (string)got["Diagnose"]);
            Assert.AreEqual("Delete Successfully", (string)site.Call(Page, "Delete", new { ID = second }));
            list = (JArray)site.Call(Page, "GetPresListByPID", new { PID = (int)patient["PID"], IsALL = true });
            Assert.AreEqual(first, (int)list.Single()["ID"]);
            StringAssert.Contains("procName=usp_REPORT_OPDPrescription", (string)site.Call(Page, "Print", new { ID = first }));

            // an image goes under Prescription/<UHID>/<date>/ with its name cleaned, and is listed, served and removed
            Assert.AreEqual("scan1.png", Upload("Prescription", prn, "scan-1.png"));
            // Single expects one date group for the day; its Datee and the file URL both use
            // dd-MMM-yyyy.
            JToken day = ((JArray)site.Call(Page, "GetPresImagesList", new { UHID = prn })).Single();
            Assert.AreEqual(DateTime.Today.ToString("dd-MMM-yyyy"), (string)day["Datee"]);
            string url = (string)day["BODocument"][0]["URL"];
            Assert.AreEqual("../../Prescription/" + prn + "/" + DateTime.Today.ToString("dd-MMM-yyyy") + "/scan1.png", url);
            // Substring(6) drops the leading "../../", leaving a path relative to the site base.
            StringAssert.StartsWith("GIF89a", site.Get(url.Substring(6)));
            Assert.AreEqual("", Upload("Other", prn, "x.png"));   // only prescriptions are stored
            Assert.AreEqual(0, (int)site.Call(Page, "DeletePresDoc", new { filepath = "../../Web.config" }));   // nothing outside the folder
            // Deleting by the listed URL returns 1, and the date group then disappears from the
            // list.
            Assert.AreEqual(1, (int)site.Call(Page, "DeletePresDoc", new { filepath = url }));
            Assert.AreEqual(0, ((JArray)site.Call(Page, "GetPresImagesList", new { UHID = prn })).Count);
        }
    }
}

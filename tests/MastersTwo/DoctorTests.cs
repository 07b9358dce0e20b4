/*
 * Runs a pair of doctors through Doctor.aspx: save two, check the first code is taken, read it
 * back by code and resave it under its own ID. It then deletes the second and checks the list and
 * the print reply. Page methods are called through the Site instance.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class DoctorTests
    {
        const string Page = "Pages/Master/Doctor.aspx";

        /// <summary>
        /// Builds the full save payload with fixed degree, birthday, empty anniversary, HOD flag
        /// and speciality 0. An ID of 0 makes SaveDoctor answer "0" (insert), and a stored ID makes
        /// it answer "1" (update).
        /// </summary>
        internal static JObject Doctor(int id, string code, string name, string mobile) =>
            JObject.FromObject(new { ID = id, DoctorCode = code, DoctorName = name, PrintName = name, Degree = "MBBS", Mobile1 = mobile,
                Birthday = "05-03-1980", Anniversary = "", IsHOD = true, SpecialityId = 0 });

        [Test]
        public void DoctorSavedListedChangedAndDeleted()
        {
            var site = new Site();
            site.Open(Page);
            string a = Site.Unique("DA"), b = Site.Unique("DB");
            Assert.AreEqual("0", (string)site.Call(Page, "SaveDoctor", new { docobj = Doctor(0, a, "Dr " + a, "9000000001") }));
            Assert.AreEqual("0", (string)site.Call(Page, "SaveDoctor", new { docobj = Doctor(0, b, "Dr " + b, "9000000002") }));
            Assert.AreEqual(1, (int)site.Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");

            JToken got = site.Call(Page, "GetDoctorByCode", new { Code = a });
            int idA = (int)got["ID"];
            Assert.AreEqual("Dr " + a, (string)got["DoctorName"]);
            // Birthday and the empty Anniversary must come back as the same strings that were
            // sent.
            Assert.AreEqual("05-03-1980", (string)got["Birthday"]);
            Assert.AreEqual("", (string)got["Anniversary"]);
            Assert.IsTrue((bool)got["IsHOD"]);

            var changed = Doctor(idA, a, "Dr Changed " + a, "9000000009");
            Assert.AreEqual("1", (string)site.Call(Page, "SaveDoctor", new { docobj = changed }));
            Assert.AreEqual("Dr Changed " + a, (string)site.Call(Page, "GetDoctorById", new { id = idA })["DoctorName"]);
            // Passing the record's own ID leaves it out of the check, so its unchanged code is not
            // reported as taken.
            Assert.AreEqual(0, (int)site.Call(Page, "CheckCodeExist", new { ID = idA, Code = a }), "its own code is no duplicate");

            int idB = (int)site.Call(Page, "GetDoctorByCode", new { Code = b })["ID"];
            Assert.AreEqual("Delete Successfully", (string)site.Call(Page, "Delete", new { Id = idB }));
            var list = site.Call(Page, "GetDoctorList").Select(d => (string)d["DoctorCode"]).ToList();
            CollectionAssert.Contains(list, a);
            CollectionAssert.DoesNotContain(list, b);
            StringAssert.Contains("procName=usp_REPORT_Doctor", (string)site.Call(Page, "Print", new { ID = idA }));
        }
    }
}

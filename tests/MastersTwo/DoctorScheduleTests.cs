/*
 * Tests the doctor schedule screen, which is a form keyed by the doctor chosen in `ddlDoctor`. Two
 * new doctors are made through the doctor page. `a` gets a shift-based OPD schedule, ward visit
 * charges and a share setting. `b` gets OPD charges by day. Each reload goes through `Pick`, which
 * opens a fresh form and posts the dropdown back. The test checks the saved values, an update of
 * the share and the deletion of `b`'s schedule and share rows.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class DoctorScheduleTests
    {
        const string Page = "Pages/Master/DoctorSchedule.aspx";

        /// <summary>
        /// Saves a doctor through the doctor page, then reads its id from `tbDoctor` by code. The
        /// id is returned as text because it is used as a dropdown value.
        /// </summary>
        static string NewDoctor(Site site)
        {
            string code = Site.Unique("DS");
            site.Call("Pages/Master/Doctor.aspx", "SaveDoctor", new { docobj = new { ID = 0, DoctorCode = code, DoctorName = "Dr " + code, Mobile1 = "9000000000", Birthday = "", Anniversary = "" } });
            return Site.Sql("SELECT ID FROM tbDoctor WHERE DoctorCode='" + code + "'").Rows[0][0].ToString();
        }

        /// <summary>
        /// Opens a fresh form, selects the doctor and posts back the dropdown. Every later read and
        /// save works on the values loaded for that doctor.
        /// </summary>
        static Form Pick(Site site, string doctor)
        {
            var f = site.Form(Page);
            f.Select("ddlDoctor", doctor).PostBack("ddlDoctor");
            return f;
        }

        [Test]
        public void ScheduleSavedReloadedChangedAndDeleted()
        {
            var site = new Site();
            string a = NewDoctor(site), b = NewDoctor(site);
            // `ValidTime` accepts "10:30" and rejects "99:99".
            Assert.IsTrue((bool)site.Call(Page, "ValidTime", new { timee = "10:30" }));
            Assert.IsFalse((bool)site.Call(Page, "ValidTime", new { timee = "99:99" }));
            // The schedule page's doctor list must already include the new doctor `a`.
            CollectionAssert.Contains(site.Call(Page, "GetDoctorList").Select(d => (string)d["ID"]).ToList(), a);

            // doctor A: OPD by shift, IPD by ward, shares
            var f = Pick(site, a);
            // Switching the OPD type to Shift needs a postback before the shift fields are filled.
            f.Set("rbOPDType", "Shift").PostBack("rbOPDType");
            f.Check("chkSh1Day1", true).Set("txtFrom1", "10:00").Set("txtTo1", "13:00").Set("txtAmount1", "300");
            f.Check("chkSh1Day3", true);
            // Day 3 is ticked without any times, so the save must be refused with this message.
            StringAssert.Contains("From Time is required.", f.Click("btnSave"));
            // Day 3 is unticked and IPD is switched to By Ward. That postback must produce the
            // ward visit-charge inputs.
            f.Check("chkSh1Day3", false).Set("rbIPDType", "By Ward").PostBack("rbIPDType");
            Assert.IsNotEmpty(f.Names("txtVisitCharge"), "the wards to rate");
            // The ward inputs share the `txtVisitCharge` name part, so the first one found is
            // filled by its full name.
            f.SetNamed(f.Names("txtVisitCharge")[0], "450");
            f.Select("ddlOPDShareType", "Fixed").Set("txtOPDShare", "40").Set("txtValidityDays", "7");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));

            // doctor B: OPD by days
            f = Pick(site, b);
            // `b` only gets normal and emergency OPD charges.
            f.Set("txtOPDNormal", "200").Set("txtOPDEmergency", "400");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));

            f = Pick(site, a);
            Assert.AreEqual("10:00", f.Value("txtFrom1"));
            Assert.AreEqual("300", f.Value("txtAmount1"));
            Assert.AreEqual("Fixed", f.Value("ddlOPDShareType"));
            Assert.AreEqual("7", f.Value("txtValidityDays"));
            // The visit charge is compared as a number, not as the text of the field.
            Assert.AreEqual(450.0, double.Parse(f.Value(f.Names("txtVisitCharge")[0])));
            StringAssert.Contains("Record save successfully", f.Set("txtOPDShare", "50").Click("btnSave"));
            // A fresh `Pick` shows that the new share of 50 was stored.
            Assert.AreEqual("50", Pick(site, a).Value("txtOPDShare"));

            f = Pick(site, b);
            Assert.AreEqual(200.0, double.Parse(f.Value("txtOPDNormal")));
            StringAssert.Contains("Record deleted successfully", f.Click("btnDelete"));
            // After the delete, reloading `b` shows an empty normal OPD charge.
            Assert.AreEqual("", Pick(site, b).Value("txtOPDNormal"), "a deleted schedule shows no charges");
            // The delete must also remove `b`'s rows from `tbDoctorShare`.
            Assert.AreEqual(0, Site.Sql("SELECT ShareId FROM tbDoctorShare WHERE DoctorId=" + b).Rows.Count);
        }
    }
}

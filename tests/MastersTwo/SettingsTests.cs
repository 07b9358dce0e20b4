/*
 * Drives the admin settings page in one test, through its page methods and direct SQL. It confirms
 * form 118 is listed, then edits the DOC01 setting, reads it back and resets it. It then checks
 * the ShowAllSetting password gate and that MakeFY appends one row to tbSession. Every call goes
 * through the one Site that opened the page first.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class SettingsTests
    {
        const string Page = "Pages/Admin/Settings.aspx";

        [Test]
        public void SettingSavedShowAllCheckedAndNewYearMade()
        {
            var site = new Site();
            site.Open(Page);
            var forms = site.Call(Page, "GetFormsList");
            Assert.IsTrue(forms.Any(f => (int)f["FormID"] == 118));

            // ShowAll = 1 asks for all of form 118's settings; Single throws unless exactly one
            // row has code DOC01.
            var doctor = site.Call(Page, "GetSettingListByID", new { FormID = 118, ShowAll = 1 });
            var setting = doctor.Single(s => (string)s["SettingCode"] == "DOC01");
            setting["Value"] = true;
            setting["DefaultValue"] = "x";
            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveSetting", new { obj = setting }));
            var again = site.Call(Page, "GetSettingListByID", new { FormID = 118, ShowAll = 1 }).Single(s => (string)s["SettingCode"] == "DOC01");
            Assert.IsTrue((bool)again["Value"]);
            Assert.AreEqual("x", (string)again["DefaultValue"]);
            // Writing false and an empty default back returns DOC01 to the values the next run
            // starts from.
            setting["Value"] = false;
            setting["DefaultValue"] = "";
            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveSetting", new { obj = setting }));

            // A wrong password and a blank one must both be refused before the accepted one is
            // tried.
            Assert.IsFalse((bool)site.Call(Page, "ShowAllSetting", new { pas = "wrong" }));
            Assert.IsFalse((bool)site.Call(Page, "ShowAllSetting", new { pas = " " }));
            Assert.IsTrue((bool)site.Call(Page, "ShowAllSetting", new { pas = "SETTINGS_PASSWORD_PLACEHOLDER" }));

            // The row count before MakeFY is the baseline. Afterwards there must be one more row,
            // and the newest by SessionID must have a tag of four digits, a hyphen and four
            // digits.
            int years = Site.Sql("SELECT SessionID FROM tbSession").Rows.Count;
            Assert.IsTrue((bool)site.Call(Page, "MakeFY"));
            var latest = Site.Sql("SELECT FYearTag, IsActive FROM tbSession ORDER BY SessionID DESC").Rows;
            Assert.AreEqual(years + 1, latest.Count);
            StringAssert.IsMatch(@"^\d{4}-\d{4}$", latest[0]["FYearTag"].ToString());
        }
    }
}

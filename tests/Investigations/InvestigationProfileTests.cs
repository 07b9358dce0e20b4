/*
 * Tests the profile screen, where a profile is a coded list of tests entered in grid rows. Two
 * tests are made through InvestigationMasterTests.NewTest and a group through NewGroup. Rows are
 * filled with that class's Type, by test code or by test name, and ClickImage clicks a row's image
 * button by posting its .x and .y coordinates. Two profiles are saved; the first is reloaded
 * through hdfTestID and btnCLose, has a row deleted and re-entered, and is saved again, and the
 * second is deleted. Codes reads the code column in row order so that the rows can be compared.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Investigations
{
    public class InvestigationProfileTests
    {
        const string Page = "Pages/Master/InvestigationProfile.aspx";

        static void ClickImage(Form f, string id, int row)
        {
            string name = f.Names(id)[row];
            f.SetNamed(name + ".y", "1");
            f.ClickNamed(name + ".x", "1");
        }

        /// <summary>
        /// The result includes any trailing blank row, which is why one check takes only the first
        /// two codes.
        /// </summary>
        static string[] Codes(Form f)
        {
            return f.Names("txtTestCode").Select(f.Value).ToArray();
        }

        [Test]
        public void ProfilesOfTestsAreSavedListedChangedAndDeleted()
        {
            Site site = new Site();
            string a = Site.Unique("PA"), b = Site.Unique("PB"), p1 = Site.Unique("P"), p2 = Site.Unique("P");
            InvestigationMasterTests.NewTest(site, a);
            InvestigationMasterTests.NewTest(site, b);
            string group = InvestigationMasterTests.NewGroup(site);
            // The autocomplete source must already hold the name NewTest gave test b, in quotes.
            StringAssert.Contains("\"Test " + b + "\"", (string)site.Call(Page, "AutoCompleteTestName"));

            Form f = site.Form(Page);
            f.Set("txtcode", p1).Set("txtName", "Profile one").Select("ddlGroup", group);
            InvestigationMasterTests.Type(f, "txtTestCode", 0, a);
            // With only test a entered, the save is refused with "Test required."
            StringAssert.Contains("Test required.", f.Click("btnSave"));
            // Typing test b's name into row 1 fills in b's code there, as the codes check shows.
            InvestigationMasterTests.Type(f, "txtTestName", 1, "Test " + b);
            // Entering a's code again in row 2 is rejected on that postback, and the first two
            // codes remain a and b.
            StringAssert.Contains("Test Code already Exist!!!", InvestigationMasterTests.Type(f, "txtTestCode", 2, a));
            CollectionAssert.AreEqual(new[] { a, b }, Codes(f).Take(2));
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));

            f.Set("txtcode", p2).Set("txtName", "Profile two").Select("ddlGroup", group);
            InvestigationMasterTests.Type(f, "txtTestCode", 0, b);
            InvestigationMasterTests.Type(f, "txtTestCode", 1, a);
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            // On this page CheckCodeExist takes cID and returns a number, 1 for a code already
            // taken.
            Assert.AreEqual(1, site.Call(Page, "CheckCodeExist", new { cID = 0, Code = p1 }).Value<int>());

            JArray list = (JArray)site.Call(Page, "GetProfileList");
            Assert.AreEqual("Profile one", (string)list.Single(t => (string)t["TestCode"] == p1)["TestName"]);
            // The id comes from the list fetched before the later edits; it still loads the same
            // profile after the update save.
            f.Set("hdfTestID", (string)list.Single(t => (string)t["TestCode"] == p1)["TestID"]).Click("btnCLose");
            Assert.AreEqual("Profile one", f.Value("txtName"));
            CollectionAssert.AreEqual(new[] { a, b }, Codes(f));

            // imgDelete on row 1 drops b. imgInsert on row 0 adds a row, and b is then entered
            // again by name at index 1.
            ClickImage(f, "imgDelete", 1);
            CollectionAssert.AreEqual(new[] { a }, Codes(f));
            ClickImage(f, "imgInsert", 0);
            InvestigationMasterTests.Type(f, "txtTestName", 1, "Test " + b);
            f.Set("txtName", "Profile one changed");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            f.Set("hdfTestID", (string)list.Single(t => (string)t["TestCode"] == p1)["TestID"]).Click("btnCLose");
            Assert.AreEqual("Profile one changed", f.Value("txtName"));
            CollectionAssert.AreEqual(new[] { a, b }, Codes(f));

            f.Set("hdfTestID", (string)list.Single(t => (string)t["TestCode"] == p2)["TestID"]).Click("btnCLose");
            // Profile two keeps its rows in entry order, b before a.
            CollectionAssert.AreEqual(new[] { b, a }, Codes(f));
            StringAssert.Contains("Record deleted successfully", f.Click("btnDelete"));
            Assert.IsFalse(((JArray)site.Call(Page, "GetProfileList")).Any(t => (string)t["TestCode"] == p2));
        }
    }
}

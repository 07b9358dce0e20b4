/*
 * Tests the investigation master form and supplies helpers that the other investigation tests use
 * to build fixtures. NewGroup saves a group through the group screen's page method and returns its
 * id. NewTest fills the master form with a code, a name, a group and two item rows, saves, and
 * looks the TestID up by code. Item rows live in a grid whose text boxes post back when typed
 * into, so Type picks a row by index among the controls sharing an id and posts back from it. The
 * main test builds a test, copies its items into a second test with @code, checks duplicate codes,
 * reloads, edits, prints and deletes.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Investigations
{
    public class InvestigationMasterTests
    {
        const string Page = "Pages/Master/InvestigationMaster.aspx";

        /// <summary>A test group (no sample required) made through the group screen; returns its id.</summary>
        internal static string NewGroup(Site site)
        {
            const string groups = "Pages/Master/InvestigationGroup.aspx";
            string name = Site.Unique("IG");
            // SampleRequired is 0 here, unlike the group screen's own test, which saves 1.
            site.Call(groups, "SaveGroupTest", new { obj = new { GroupID = 0, GroupName = name, GroupSNo = 1, DeptID = 0, GroupType = "Pathology",
                                                                 SampleRequired = 0, ResultType = "sa", IsLock = false } });
            // The id is returned as the string that GetGroupIDByGroupName gives; callers select it
            // in ddlGroup as it stands or parse it when a page method needs a number.
            return (string)site.Call(groups, "GetGroupIDByGroupName", new { GroupName = name });
        }

        /// <summary>Types into a grid row's text box, which posts back (AutoPostBack).</summary>
        internal static string Type(Form f, string id, int row, string text)
        {
            // Names gives the posted names of every control with this id, one per grid row, and
            // row indexes into them.
            string name = f.Names(id)[row];
            f.SetNamed(name, text);
            // The response of that postback is returned so that callers can check messages it
            // raises, as the profile test does for a repeated code.
            return f.PostBackTarget(name);
        }

        /// <summary>A test with the items Haemoglobin and TLC made through the test master; returns its TestID.</summary>
        internal static string NewTest(Site site, string code, string group = null)
        {
            // When no group is passed, a new group is made for this test.
            group = group ?? NewGroup(site);
            Form f = site.Form(Page);
            f.Set("txtCode", code).Set("txtTestName", "Test " + code).Select("ddlGroup", group);
            Type(f, "txtName", 0, "Haemoglobin");
            Type(f, "txtName", 1, "TLC");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            return (string)site.Call(Page, "GetTestIDByTestCode", new { Code = code });
        }

        static void SelectRow(Form f, int row)
        {
            // An image button posts its click as name.x and name.y coordinates. Both are set so
            // that the server sees a click on this row's select image.
            string name = f.Names("imgSelect")[row];
            f.SetNamed(name + ".y", "1");
            f.ClickNamed(name + ".x", "1");
        }

        static string Load(Form f, string id)
        {
            // hdfTestID, in this page's casing, carries the id that the btnClose click loads.
            f.Set("hdfTestID", id);
            return f.Click("btnClose");
        }

        [Test]
        public void TestsWithTheirItemsAreSavedLoadedChangedAndDeleted()
        {
            Site site = new Site();
            string group = NewGroup(site);
            Form f = site.Form(Page);
            string code = Site.Unique("T"), code2 = Site.Unique("T");
            f.Set("txtCode", code).Set("txtTestName", "Haemogram").Set("txtRate", "150").Select("ddlGroup", group);
            Type(f, "txtName", 0, "Haemoglobin");
            Type(f, "txtUnit", 0, "g/dl");
            Type(f, "txtNRange", 0, "12-16");
            Type(f, "txtName", 1, "TLC");
            // Naming row 1, the last row, adds one: two named rows plus a blank one make three.
            Assert.AreEqual(3, f.Names("txtName").Count, "naming the last row adds one");
            SelectRow(f, 1);
            // With row 1 selected, btnAddRow inserts a row, giving four; selecting row 2 and
            // deleting it brings the count back to three.
            f.Click("btnAddRow");
            Assert.AreEqual(4, f.Names("txtName").Count);
            SelectRow(f, 2);
            f.Click("btnDeleteRow");
            Assert.AreEqual(3, f.Names("txtName").Count);
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));

            // a second test copies the first one's items by typing @code
            f.Set("txtCode", code2).Set("txtTestName", "Copy").Select("ddlGroup", group);
            // Typing @ plus an existing code into the first name box fills the rows from that
            // test. Row 0 then shows Haemoglobin, and the copied unit g/dl is saved with the new
            // test.
            Type(f, "txtName", 0, "@" + code);
            Assert.AreEqual("Haemoglobin", f.Value(f.Names("txtName")[0]));
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            // Reusing the first test's code for a new entry is refused on save, and the page
            // method confirms the code exists with "1".
            f.Set("txtCode", code).Set("txtTestName", "Again").Select("ddlGroup", group);
            Type(f, "txtName", 0, "X");
            StringAssert.Contains("Test Code is already exist", f.Click("btnSave"));
            Assert.AreEqual("1", (string)site.Call(Page, "CheckCodeExist", new { ID = 0, Code = code }));

            JArray list = (JArray)site.Call(Page, "BindGrid");
            Assert.AreEqual("Haemogram", (string)list.Single(t => (string)t["TestCode"] == code)["TestName"]);
            // Rate comes back as a number; the typed 150 reads back as 150.
            Assert.AreEqual(150, (double)list.Single(t => (string)t["TestCode"] == code)["Rate"]);
            string id = (string)site.Call(Page, "GetTestIDByTestCode", new { Code = code });
            Load(f, id);
            Assert.AreEqual("Haemogram", f.Value("txtTestName"));
            // The two saved items come back, followed by one empty row at the end.
            Assert.AreEqual(new[] { "Haemoglobin", "TLC", "" }, f.Names("txtName").Select(f.Value).ToArray());
            Assert.AreEqual("12-16", f.Value(f.Names("txtNRange")[0]));

            f.Set("txtTestName", "Haemogram 2");
            Type(f, "txtUnit", 1, "/cumm");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            Load(f, id);
            Assert.AreEqual("Haemogram 2", f.Value("txtTestName"));
            Assert.AreEqual("/cumm", f.Value(f.Names("txtUnit")[1]));
            // The response of btnPrint carries the report procedure name.
            StringAssert.Contains("procName=usp_REPORT_InvestigationMaster", f.Click("btnPrint"));

            Load(f, (string)site.Call(Page, "GetTestIDByTestCode", new { Code = code2 }));
            Assert.AreEqual("g/dl", f.Value(f.Names("txtUnit")[0]), "the copied items were saved");
            StringAssert.Contains("Record deleted successfully", f.Click("btnDelete"));
            // Once deleted, the code lookup answers "0".
            Assert.AreEqual("0", (string)site.Call(Page, "GetTestIDByTestCode", new { Code = code2 }));
        }
    }
}

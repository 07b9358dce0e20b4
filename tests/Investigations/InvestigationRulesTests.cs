/*
 * Checks rules of the investigation masters through the group, compliment, master and help
 * screens. Each test builds its own group, tests and compliments with the helpers of
 * InvestigationMasterTests and Site.Unique codes, then asserts what the screens refuse or keep.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Investigations
{
    public class InvestigationRulesTests
    {
        [Test]
        public void AGroupInUseIsKeptAndItsTestsAreRenumbered()
        {
            const string page = "Pages/Master/InvestigationGroup.aspx";
            Site site = new Site();
            string group = InvestigationMasterTests.NewGroup(site), a = Site.Unique("R"), b = Site.Unique("R");
            InvestigationMasterTests.NewTest(site, a, group);
            InvestigationMasterTests.NewTest(site, b, group);
            int id = int.Parse(group);
            // The group holds two tests, so Delete answers FALSE and the group stays in the list.
            Assert.AreEqual("FALSE", (string)site.Call(page, "Delete", new { GroupID = id }));
            Assert.IsTrue(((JArray)site.Call(page, "GetTestGroupList")).Any(g => (int)g["GroupID"] == id));

            // Renumbering gives PrintSNo 1 and 2 in the order the tests were created, a then b.
            Assert.AreEqual("SNo. Updated Successfully", (string)site.Call(page, "UpdateTestSNo", new { GroupID = id }));
            JArray tests = (JArray)site.Call(page, "GetTestListByGroupId", new { GroupID = id });
            CollectionAssert.AreEqual(new[] { a, b }, tests.Select(t => (string)t["TestCode"]).ToArray());
            CollectionAssert.AreEqual(new[] { 1, 2 }, tests.Select(t => (int)t["PrintSNo"]).ToArray());
        }

        [Test]
        public void APercentComplimentTakesAnyRateAndAnAmountOneNoLessThanItsValue()
        {
            const string master = "Pages/Master/InvestigationMaster.aspx", compliments = "Pages/Master/Compliment.aspx";
            Site site = new Site();
            string group = InvestigationMasterTests.NewGroup(site), amount = Site.Unique("CA");
            // A compliment of 50 in amount, unlike the seeded percent one.
            site.Call(compliments, "SaveComp", new { obj = new { ComplimentID = 0, CompCategory = amount, CompType = "Amount", CompValue = 50 } });
            string amountId = (string)site.Call(compliments, "GetComplimentIDByCompliment", new { Compliment = amount });
            Form f = site.Form(master);
            // Compliment 1 is the seeded Staff 10 % one; the second is the amount compliment of 50
            // made above. With a rate of 5 the percent one saves, and the amount one is refused
            // because 5 is below 50.
            foreach (string compliment in new[] { "1", amountId })
            {
                f.Set("txtCode", Site.Unique("CR")).Set("txtTestName", "Rate 5").Set("txtRate", "5").Select("ddlGroup", group).Select("ddlCompCat", compliment);
                InvestigationMasterTests.Type(f, "txtName", 0, "Item");
                StringAssert.Contains(compliment == "1" ? "Record save successfully" : "Test Rate can not be less than compliment value.", f.Click("btnSave"),
                    "the seeded Staff 10 % compliment, then one of 50 in amount");
            }
        }

        [Test]
        public void ATestsCommentStaysWithItWhenAnotherTestIsSavedNext()
        {
            const string master = "Pages/Master/InvestigationMaster.aspx", help = "Pages/Master/InvestigationHelp.aspx";
            Site site = new Site();
            string a = InvestigationMasterTests.NewTest(site, Site.Unique("C")), b = InvestigationMasterTests.NewTest(site, Site.Unique("C"));
            Form h = site.Form(help);
            h.Set("hdfTestId", a).Click("btnCLose");
            h.Select("ddlHelpType", "Comment").PostBack("ddlHelpType");
            // The comment is saved for test a only.
            h.Set("txtHelp", "Comment of A").Click("btnSave");

            Form m = site.Form(master);
            // Each test is loaded into the same master form and saved again, a then b.
            foreach (string id in new[] { a, b })
            {
                m.Set("hdfTestID", id).Click("btnClose");
                StringAssert.Contains("Record save successfully", m.Click("btnSave"));
            }
            foreach (string id in new[] { a, b })
            {
                h.Set("hdfTestId", id).Click("btnCLose");
                h.Select("ddlHelpType", "Comment").PostBack("ddlHelpType");
                // a keeps its comment, and b, which never had one, still shows none.
                Assert.AreEqual(id == a ? "Comment of A" : "", h.Value("txtHelp").Trim());
            }
        }
    }
}

/*
 * Drives the two investigation help screens as posted-back forms: LoadTest puts a test id into the
 * hidden field and clicks the load button, after which helps are typed, saved, edited, deleted and
 * read back. Helps pulls the row texts out of the help grid in the returned HTML so the asserts
 * can compare them in order. Most actions re-select the help item with a postback first, and the
 * asserts follow that order of steps.
 */
using System.Linq;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace ObneLix.Tests.Investigations
{
    public class InvestigationHelpTests
    {
        /// <summary>The texts of the help list grid's rows.</summary>
        static string[] Helps(string html)
        {
            // The grid id carries a page prefix, hence the [^\"]* before it; Singleline lets .*?
            // run across lines up to the first </table>. An absent grid leaves an empty group and
            // so an empty array, which the zero-length assert in Help12 relies on.
            Match grid = Regex.Match(html, "id=\"[^\"]*gvTestHelpList\"(.*?)</table>", RegexOptions.Singleline);
            return Regex.Matches(grid.Groups[1].Value, "<tr[^>]*>\\s*<td>\\d+</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        static Form LoadTest(Site site, string page, string id)
        {
            Form f = site.Form(page);
            f.Set("hdfTestId", id);
            // Clicking btnCLose after setting hdfTestId brings the test's code and name into the
            // form, as the asserts on txtcode and txtName show.
            f.Click("btnCLose");
            return f;
        }

        [Test]
        public void HelpTextsAreSavedListedChangedAndDeletedAndACommentIsKept()
        {
            Site site = new Site();
            string code = Site.Unique("H");
            const string page = "Pages/Master/InvestigationHelp.aspx";
            Form blank = site.Form(page);
            blank.Click("btnCancel");
            // Cancel empties the form, so Save has no test to attach a help to.
            StringAssert.Contains("Test is required.", blank.Click("btnSave"), "Save after Cancel, before a test is chosen");
            Form f = LoadTest(site, page, InvestigationMasterTests.NewTest(site, code));
            Assert.AreEqual(code, f.Value("txtcode"));
            StringAssert.Contains(">TLC</option>", f.Html);

            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            // An item is picked but no help text is typed.
            StringAssert.Contains("Test Help is required.", f.Click("btnSave"));
            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            f.Set("txtTestHelp", "Low").Set("txtHelp", "below range");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            f.Set("txtTestHelp", "High");
            // The grid comes back in the order the helps were saved.
            CollectionAssert.AreEqual(new[] { "Low", "High" }, Helps(f.Click("btnSave")));

            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            // Select$0 loads the first row's help and detail into the text boxes; the save that
            // follows replaces that row in place, as Very low shows.
            f.Command("gvTestHelpList", "Select$0");
            Assert.AreEqual("Low", f.Value("txtTestHelp"));
            Assert.AreEqual("below range", f.Value("txtHelp").Trim());
            f.Set("txtTestHelp", "Very low");
            CollectionAssert.AreEqual(new[] { "Very low", "High" }, Helps(f.Click("btnSave")));
            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            // Delete$1 removes the second row, High.
            CollectionAssert.AreEqual(new[] { "Very low" }, Helps(f.Command("gvTestHelpList", "Delete$1")));

            f.Select("ddlHelpType", "Comment").PostBack("ddlHelpType");
            Assert.AreEqual("", f.Value("txtHelp").Trim(), "no comment yet");
            f.Set("txtHelp", "Fasting sample preferred");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            f.Select("ddlHelpType", "Comment").PostBack("ddlHelpType");
            Assert.AreEqual("Fasting sample preferred", f.Value("txtHelp").Trim());
            // Once a comment exists the save button reads Update.
            StringAssert.IsMatch("value=\"Update\" id=\"[^\"]*btnSave\"", f.Html);
            f.Click("btnDeleteHelpType");
            Assert.AreEqual("", f.Value("txtHelp").Trim());

            f.Click("btnCancel");
            Assert.AreEqual("", f.Value("txtcode"));
        }

        [Test]
        public void Help12KeepsHelpsInsertsAndWorksheets()
        {
            Site site = new Site();
            string code = Site.Unique("H");
            const string page = "Pages/Master/InvestigationHelp1_2.aspx";
            Form f = LoadTest(site, page, InvestigationMasterTests.NewTest(site, code));
            Assert.AreEqual("Test " + code, f.Value("txtName"));

            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            f.Set("txtTestHelp", "Raised");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            f.Set("txtTestHelp", "Lowered").Click("btnSave");
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            CollectionAssert.AreEqual(new[] { "Raised", "Lowered" }, Helps(f.Html));
            // Editing the second row: the save replaces Lowered with Decreased, and the next save,
            // Amber, adds a new row rather than changing Decreased again.
            f.Command("gvTestHelpList", "Select$1");
            Assert.AreEqual("Lowered", f.Value("txtTestHelp"));
            f.Set("txtTestHelp", "Decreased").Click("btnSave");
            f.Set("txtTestHelp", "Amber").Click("btnSave");
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            CollectionAssert.AreEqual(new[] { "Raised", "Decreased", "Amber" }, Helps(f.Html), "a help typed after an edit is a new one");
            // an edit left for another test: the help typed there is that test's own
            f.Command("gvTestHelpList", "Select$0");
            // Keeps the first test's id to come back to after saving a help on another test.
            string test = f.Value("hdfTestId");
            f.Set("hdfTestId", InvestigationMasterTests.NewTest(site, Site.Unique("H"))).Click("btnCLose");
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            f.Set("txtTestHelp", "Other").Click("btnSave");
            f.Set("hdfTestId", test).Click("btnCLose");
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            CollectionAssert.AreEqual(new[] { "Raised", "Decreased", "Amber" }, Helps(f.Html));
            // Clears the helps of item 2, leaving its grid empty.
            f.Click("btnDeleteHelpType");
            f.Select("ddlTestItem", "2").PostBack("ddlTestItem");
            Assert.AreEqual(0, Helps(f.Html).Length);

            f.Select("ddlHelpType", "Insert").PostBack("ddlHelpType");
            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            f.Set("txtHelp", "Normocytic normochromic");
            StringAssert.Contains("Record save successfully", f.Click("btnSave"));
            f.Select("ddlHelpType", "Insert").PostBack("ddlHelpType");
            f.Select("ddlTestItem", "1").PostBack("ddlTestItem");
            Assert.AreEqual("Normocytic normochromic", f.Value("txtHelp").Trim());

            f.Select("ddlHelpType", "WorkSheet").PostBack("ddlHelpType");
            // WorkSheet with no text is refused.
            StringAssert.Contains("Test WorkSheet is required.", f.Click("btnSave"));
            // The help type is only selected, without a postback, before the text is typed and
            // saved.
            f.Select("ddlHelpType", "WorkSheet").Set("txtHelp", "Run in duplicate").Click("btnSave");
            f.Select("ddlHelpType", "WorkSheet").PostBack("ddlHelpType");
            Assert.AreEqual("Run in duplicate", f.Value("txtHelp").Trim());

            f.Click("btnCancel");
            Assert.AreEqual("", f.Value("txtcode"));
        }
    }
}

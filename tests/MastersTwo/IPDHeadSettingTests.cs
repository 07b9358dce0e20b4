/*
 * Saves two IPD heads on consecutive serial numbers starting from the page's GetMaxSno and checks
 * the serial and head clash checks. It then reads, updates and prints the first head, deletes the
 * second and checks that its serial is free again. Page methods are called through the Site
 * instance.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class IPDHeadSettingTests
    {
        const string Page = "Pages/Master/IPDHeadSetting.aspx";

        [Test]
        public void HeadSavedListedChangedAndDeleted()
        {
            var site = new Site();
            StringAssert.Contains("value=\"Print\" onclick=\"printHead()\"", site.Open(Page));
            CollectionAssert.Contains(site.Call(Page, "BindComboBox", new { BindFor = "ddlHeadType" }).Select(c => (string)c["ComboItem"]).ToList(), "IPD");
            // GetMaxSno answers with an array whose first element is a numeric string; sno goes to
            // head a and sno + 1 to head b.
            int sno = int.Parse((string)site.Call(Page, "GetMaxSno")[0]);
            string a = Site.Unique("HA"), b = Site.Unique("HB");
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveIPDHeadSetting", new { obj = new { HeadSettingID = 0, HeadSNO = sno, HeadType = "IPD", MainHead = "Service", Head = a, Rate = 150.5, AutoTime = "10:30", IsAutoApply = true } }));
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveIPDHeadSetting", new { obj = new { HeadSettingID = 0, HeadSNO = sno + 1, HeadType = "IPD", Head = b, AutoTime = "" } }));
            // CheckSnoexists answers "True" or "False" as text; CheckHeadAccType answers "1" when
            // the head name is already used for that head type.
            Assert.AreEqual("True", (string)site.Call(Page, "CheckSnoexists", new { ID = 0, HeadSNO = sno.ToString() }), "serial taken");
            Assert.AreEqual("1", (string)site.Call(Page, "CheckHeadAccType", new { ID = 0, Head = a, HeadType = "IPD" }), "head taken");

            var list = site.Call(Page, "GetHeadSettingList").ToList();
            // Single throws if a name appears more than once in the list, so these names must not
            // match earlier rows.
            int idA = (int)list.Single(h => (string)h["Head"] == a)["HeadSettingID"];
            int idB = (int)list.Single(h => (string)h["Head"] == b)["HeadSettingID"];
            var got = site.Call(Page, "GetHeadSettingById", new { HeadSettingID = idA });
            Assert.AreEqual("10:30", (string)got["AutoTime"]);
            Assert.AreEqual(150.5, (double)got["Rate"]);

            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveIPDHeadSetting", new { obj = new { HeadSettingID = idA, HeadSNO = sno, HeadType = "IPD", Head = a, HeadCaption = "Cap", Rate = 200, AutoTime = "11:00" } }));
            Assert.AreEqual("Cap", (string)site.Call(Page, "GetHeadSettingById", new { HeadSettingID = idA })["HeadCaption"]);
            StringAssert.Contains("@ID=" + idA + "&procName=usp_REPORT_IPDHeadSetting", (string)site.Call(Page, "Print", new { ID = idA }));
            Assert.AreEqual("Delete Successfully", (string)site.Call(Page, "Delete", new { HeadSettingID = idB }));
            Assert.IsFalse(site.Call(Page, "GetHeadSettingList").Any(h => (int)h["HeadSettingID"] == idB));
            // Head b held sno + 1; once b is deleted, the same serial reports "False".
            Assert.AreEqual("False", (string)site.Call(Page, "CheckSnoexists", new { ID = 0, HeadSNO = (sno + 1).ToString() }), "a deleted head frees its serial");
        }
    }
}

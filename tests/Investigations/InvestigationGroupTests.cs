/*
 * Drives the investigation group screen's page methods from one Site session. It reads the next
 * serial number, saves two groups, checks that a duplicate name is caught, reads one group back,
 * updates it, deletes the other and prints. Group builds the object that SaveGroupTest takes:
 * GroupID 0 makes a new record and a real id makes an update. Ids are never hard-coded but looked
 * up by name through GetGroupIDByGroupName after saving, so each later step depends on the saves
 * before it.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Investigations
{
    public class InvestigationGroupTests
    {
        const string Page = "Pages/Master/InvestigationGroup.aspx";

        /// <summary>
        /// Only id, name, serial, result type and lock vary. DeptID 0, type Pathology and
        /// SampleRequired 1 are fixed, and the later read-back of SampleRequired relies on that 1.
        /// </summary>
        static JObject Group(int id, string name, int sno, string resultType = "sa", bool isLock = false)
        {
            return JObject.FromObject(new { GroupID = id, GroupName = name, GroupSNo = sno, DeptID = 0, GroupType = "Pathology",
                                             SampleRequired = 1, ResultType = resultType, IsLock = isLock });
        }

        [Test]
        public void GroupsAreSavedListedChangedAndDeleted()
        {
            Site site = new Site();
            StringAssert.Contains("ddlDepartment", site.Open(Page));
            // The first element of GetMaxSno seeds the serials: group a takes sno and group b
            // takes sno + 1, and the read-back of group a checks that sno was stored.
            int sno = (int)site.Call(Page, "GetMaxSno")[0];
            string a = Site.Unique("GA"), b = Site.Unique("GB");
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveGroupTest", new { obj = Group(0, a, sno) }));
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveGroupTest", new { obj = Group(0, b, sno + 1) }));
            // With ID 0, meaning a new record, CheckCodeExist answers the string "1" for a name
            // already taken.
            Assert.AreEqual("1", (string)site.Call(Page, "CheckCodeExist", new { ID = 0, GroupName = a }), "a duplicate name is caught");

            JArray list = (JArray)site.Call(Page, "GetTestGroupList");
            Assert.IsTrue(list.Any(g => (string)g["GroupName"] == a) && list.Any(g => (string)g["GroupName"] == b));
            int idA = int.Parse((string)site.Call(Page, "GetGroupIDByGroupName", new { GroupName = a }));
            JToken got = site.Call(Page, "GetGroupById", new { GroupID = idA });
            Assert.AreEqual(sno, (int)got["GroupSNo"]);
            Assert.AreEqual("sa", (string)got["ResultType"]);
            Assert.AreEqual(1, (int)got["SampleRequired"]);

            // Passing idA with a changed name, result type wr and IsLock true turns the save into
            // an update, which the different reply text confirms.
            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveGroupTest", new { obj = Group(idA, a + "X", sno, "wr", true) }));
            got = site.Call(Page, "GetGroupById", new { GroupID = idA });
            Assert.AreEqual(a + "X", (string)got["GroupName"]);
            Assert.AreEqual("wr", (string)got["ResultType"]);
            Assert.IsTrue((bool)got["IsLock"]);
            // No tests were added to this group, so its test list is empty.
            Assert.AreEqual(0, ((JArray)site.Call(Page, "GetTestListByGroupId", new { GroupID = idA })).Count);

            int idB = int.Parse((string)site.Call(Page, "GetGroupIDByGroupName", new { GroupName = b }));
            Assert.AreEqual("Delete Successfully", (string)site.Call(Page, "Delete", new { GroupID = idB }));
            // Once deleted, the lookup by name answers "0" instead of failing.
            Assert.AreEqual("0", (string)site.Call(Page, "GetGroupIDByGroupName", new { GroupName = b }));
            Assert.IsFalse(((JArray)site.Call(Page, "GetTestGroupList")).Any(g => (string)g["GroupName"] == b));
            // For an existing id Print returns a report address carrying the procedure name; for
            // id 0 it answers "Error".
            StringAssert.Contains("procName=usp_REPORT_Group", (string)site.Call(Page, "Print", new { ID = idA }));
            Assert.AreEqual("Error", (string)site.Call(Page, "Print", new { ID = 0 }));
        }
    }
}

/*
 * Drives the department screen through its form posts instead of page methods. Each `Set`,
 * `Select` and `Click` on the form returns the page's response. The test saves two departments and
 * checks that a reused code is refused. It loads `a` back into a fresh form, changes it and checks
 * the stored type in the database. It then loads `b` into the same form and deletes it, so a
 * record must be loaded into the form before update or delete.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class DepartmentTests
    {
        const string Page = "Pages/Master/Department.aspx";

        /// <summary>
        /// Finds a department's id by its code in the list. `Single` throws unless exactly one
        /// department has that code.
        /// </summary>
        static int IdOf(Site site, string code) =>
            (int)site.Call(Page, "GetDepartmentList").Single(d => (string)d["DeptCode"] == code)["DeptId"];

        [Test]
        public void DepartmentSavedLoadedChangedAndDeleted()
        {
            var site = new Site();
            string a = Site.Unique("DP"), b = Site.Unique("DQ");
            var f = site.Form(Page);
            // The same form is filled again for each save. Only `a` sets `txtPrefix`, which is
            // checked after it is reloaded.
            StringAssert.Contains("Record save successfully", f.Set("txtCode", a).Set("txtDeptName", "Dept " + a).Select("ddlBillType", "1").Set("txtPrefix", "P").Click("btnSave"));
            StringAssert.Contains("Record save successfully", f.Set("txtCode", b).Set("txtDeptName", "Dept " + b).Select("ddlBillType", "1").Click("btnSave"));
            // A third save with the code of `a` must be refused with this message.
            StringAssert.Contains("Code already exist.", f.Set("txtCode", a).Set("txtDeptName", "Again").Select("ddlBillType", "1").Click("btnSave"));

            int idA = IdOf(site, a), idB = IdOf(site, b);
            f = site.Form(Page);
            // Writing the id into the hidden `hdfId` field and clicking `btnClose` is what the
            // following asserts expect to load record `a` into the form.
            f.Set("hdfId", idA.ToString()).Click("btnClose");
            Assert.AreEqual("Dept " + a, f.Value("txtDeptName"));
            Assert.AreEqual("P", f.Value("txtPrefix"));
            // Choosing `rbProcedure` in the `DeptType` group is stored as the text "Procedure",
            // which is checked in the database below.
            StringAssert.Contains("Record save successfully", f.Set("txtDeptName", "Changed " + a).Set("DeptType", "rbProcedure").Click("btnSave"));
            Assert.AreEqual("Changed " + a, (string)site.Call(Page, "GetDepartmentList").Single(d => (int)d["DeptId"] == idA)["DeptName"]);
            Assert.AreEqual("Procedure", Site.Sql("SELECT DeptType FROM tbDepartment WHERE DeptID=" + idA).Rows[0][0]);

            // The same form is reused to load `b`, and the delete acts on that loaded record.
            f.Set("hdfId", idB.ToString()).Click("btnClose");
            StringAssert.Contains("Record deleted successfully", f.Click("btnDelete"));
            Assert.IsFalse(site.Call(Page, "GetDepartmentList").Any(d => (int)d["DeptId"] == idB));
        }
    }
}

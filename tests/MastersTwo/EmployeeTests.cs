/*
 * Tests the employee page methods. The id of the employee type whose `FieldValue` is "PRO" is read
 * from the type combo. `a` is saved with that type and dates, and `b` with no dates. The test
 * reads `a` back, updates its dates and name, deletes `b` and checks the list and the lookup by
 * code.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class EmployeeTests
    {
        const string Page = "Pages/Master/Employee.aspx";

        [Test]
        public void EmployeeSavedListedChangedAndDeleted()
        {
            var site = new Site();
            site.Open(Page);
            // The employee types come from the combo source, so the test uses the stored id and
            // not a fixed number.
            var types = site.Call(Page, "BindComboBox", new { BindFor = "ddlType" });
            // `First` throws if no type has the value "PRO".
            int pro = (int)types.First(t => (string)t["FieldValue"] == "PRO")["MasterDetailID"];
            string a = Site.Unique("EA"), b = Site.Unique("EB");
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveEmployee", new { obj = new { EmpId = 0, EmpCode = a, EmpName = "Emp " + a, EmpTypeId = pro, DeptId = 1, Sex = "Male", DOB = "05/03/1990", DOJ = "" } }));
            // `b` is saved with both dates empty, and without a type or department.
            Assert.AreEqual("Save Successfully", (string)site.Call(Page, "SaveEmployee", new { obj = new { EmpId = 0, EmpCode = b, EmpName = "Emp " + b, DOB = "", DOJ = "" } }));
            Assert.AreEqual("1", (string)site.Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");

            int idA = int.Parse((string)site.Call(Page, "GetEmployeeIDByCode", new { Code = a }));
            var got = site.Call(Page, "GetEmployeeById", new { EmpID = idA });
            // Dates come back in the form they were sent, and an empty join date stays empty.
            Assert.AreEqual("05/03/1990", (string)got["DOB"]);
            Assert.AreEqual("", (string)got["DOJ"]);
            Assert.AreEqual(pro, (int)got["EmpTypeId"]);

            // The update clears the birth date and sets a join date. The read that follows checks
            // the join date.
            Assert.AreEqual("Update Successfully", (string)site.Call(Page, "SaveEmployee", new { obj = new { EmpId = idA, EmpCode = a, EmpName = "Changed " + a, EmpTypeId = pro, DOB = "", DOJ = "01/04/2020" } }));
            Assert.AreEqual("01/04/2020", (string)site.Call(Page, "GetEmployeeById", new { EmpID = idA })["DOJ"]);

            int idB = int.Parse((string)site.Call(Page, "GetEmployeeIDByCode", new { Code = b }));
            // This page names the delete parameter `EmployeeID`.
            Assert.AreEqual("Delete Successfully", (string)site.Call(Page, "Delete", new { EmployeeID = idB }));
            var list = site.Call(Page, "GetEmployeeList").ToList();
            Assert.AreEqual("Changed " + a, (string)list.Single(e => (string)e["EmpCode"] == a)["EmpName"]);
            Assert.IsFalse(list.Any(e => (string)e["EmpCode"] == b));
            // After the delete, the lookup by code answers "0".
            Assert.AreEqual("0", (string)site.Call(Page, "GetEmployeeIDByCode", new { Code = b }));
            StringAssert.Contains("procName=usp_REPORT_Employee", (string)site.Call(Page, "Print", new { ID = idA }));
        }
    }
}

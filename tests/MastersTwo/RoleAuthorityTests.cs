/*
 * Creates a fresh role and a user who holds it, then grants rights on the Masters module through
 * the role authority page's methods. It checks those rights three ways: what the page reports
 * back, what the security procedures give the user as menu and form authority, and what that user
 * can actually do on the Doctor page. FillFormGrid and UpdateList change a grid that only SaveData
 * stores, so the calls must run in that order. The test ends by deleting the role and checking
 * that its menu rights are gone.
 */
using System;
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class RoleAuthorityTests
    {
        const string Page = "Pages/Admin/RoleAuthority.aspx";

        [Test]
        public void RightsSavedDriveMenuAndFormAuthority()
        {
            var site = new Site();
            string roleName = Site.Unique("Role");
            // The role row is inserted directly, and its ID is read back with LAST_INSERT_ID in
            // the same batch, so the ID belongs to this insert.
            int role = Convert.ToInt32(Site.Sql("INSERT INTO mRole (RoleName) VALUES ('" + roleName + "'); SELECT LAST_INSERT_ID()").Rows[0][0]);
            string login = Site.Unique("ra");
            StringAssert.Contains("Record save successfully", site.Form("Pages/Master/UserProfile.aspx").Set("txtUserName", login).Set("txtLoginName", login)
                .Set("txtPassword", "pw").Set("txtConfirmPassword", "pw").Select("ddlRole", role.ToString()).Click("btnSave"));
            int user = Convert.ToInt32(Site.Sql("SELECT UserID FROM mLogin WHERE LoginName='" + login + "'").Rows[0][0]);

            StringAssert.Contains(roleName, site.Open(Page));
            // SessionEmpty answers "Save" while the role has no stored rights and "Update" once it
            // has some, so the test uses it as a probe for saved rights.
            Assert.AreEqual("Save", (string)site.Call(Page, "SessionEmpty", new { RoleID = role }));
            var masters = site.Call(Page, "FillModuleGrid").Single(m => (string)m["FormName"] == "Masters");
            int module = (int)masters["FormID"];
            var forms = site.Call(Page, "FillFormGrid", new { ParentFormID = module, RoleID = role });
            // Before saving, the new role can browse none of the Masters forms, and form 118 has
            // to be among them for the later grants to count.
            Assert.IsTrue(forms.Any(f => (int)f["FormID"] == 118) && forms.All(f => !(bool)f["CanBrowse"]));

            // FormID 0 applies the tag to every form of the module, which is why CanBrowse is
            // later found on all of them; the next call sets CanAdd on form 118 alone.
            site.Call(Page, "UpdateList", new { ParentFormID = module, FormID = 0, Tag = "CanBrowse", TagVal = true });
            site.Call(Page, "UpdateList", new { ParentFormID = module, FormID = 118, Tag = "CanAdd", TagVal = true });
            Assert.AreEqual(1, (int)site.Call(Page, "SaveData", new { RoleID = role }));

            Assert.AreEqual("Update", (string)site.Call(Page, "SessionEmpty", new { RoleID = role }));
            forms = site.Call(Page, "FillFormGrid", new { ParentFormID = module, RoleID = role });
            Assert.IsTrue(forms.All(f => (bool)f["CanBrowse"]));
            Assert.IsTrue((bool)forms.Single(f => (int)f["FormID"] == 118)["CanAdd"]);
            // Form 117 stays without CanAdd, which shows the grant on 118 did not spread to the
            // other forms of the module.
            Assert.IsFalse((bool)forms.Single(f => (int)f["FormID"] == 117)["CanAdd"]);

            // what the role's user gets: the menu and the form authority
            var menu = Site.Sql("CALL usp_SECURITY_GetMainMenuList(" + user + ")").Rows.Cast<System.Data.DataRow>().Select(r => r["FormName"].ToString()).ToList();
            CollectionAssert.AreEqual(new[] { "Masters" }, menu);
            var right = Site.Sql("CALL usp_SECURITY_GetFormAuthorities(" + user + ", 118, NULL)").Rows[0];
            Assert.IsTrue(Convert.ToBoolean(right["CanAdd"]));
            Assert.IsFalse(Convert.ToBoolean(right["CanDelete"]));
            // the role's user adds a doctor, but the page methods refuse to change or delete one
            var member = new Site(true, login, "pw");
            const string Doctor = "Pages/Master/Doctor.aspx";
            string code = Site.Unique("RD");
            // An ID of 0 makes this an add, which the role allows; the call returns "0", and the
            // doctor is then found by its code.
            Assert.AreEqual("0", (string)member.Call(Doctor, "SaveDoctor", new { docobj = DoctorTests.Doctor(0, code, "Dr " + code, "9000000003") }));
            int doctor = (int)member.Call(Doctor, "GetDoctorByCode", new { Code = code })["ID"];
            // A non-zero ID makes the save a change, which the role has no right to make, so the
            // call yields null; the admin session then confirms the name is unchanged.
            Assert.IsNull((string)member.Call(Doctor, "SaveDoctor", new { docobj = DoctorTests.Doctor(doctor, code, "Changed", "9000000003") }));
            Assert.IsNull((string)member.Call(Doctor, "Delete", new { Id = doctor }));
            Assert.AreEqual("Dr " + code, (string)site.Call(Doctor, "GetDoctorByCode", new { Code = code })["DoctorName"]);
            // the Doctor form's ID, sent from another page, brings no more than that page's own rights
            member.Get("Pages/Master/InvestigationHelp1_2.aspx?ID=118");
            StringAssert.EndsWith("/Default.aspx", member.LastUri.AbsolutePath);
            // The extra "118" argument sends the Doctor form's ID along with a Panel save; the
            // null result shows that Panel's own rights are checked, and the role may add only on
            // form 118.
            Assert.IsNull((string)member.Call("Pages/Master/Panel.aspx", "SavePanel", new { obj = new { PanelId = 0, PanelCode = code, PanelName = "Panel " + code, TarrifRateID = "0" } }, "118"));

            // Deleting the role takes its rights with it: the user's submenu list comes back empty
            // and SessionEmpty reverts to "Save".
            Assert.AreEqual("Deleted", (string)site.Call(Page, "Delete", new { RoleID = role }));
            Assert.AreEqual(0, Site.Sql("CALL usp_SECURITY_GetSubMenuList(" + user + ")").Rows.Count);
            Assert.AreEqual("Save", (string)site.Call(Page, "SessionEmpty", new { RoleID = role }));
        }
    }
}

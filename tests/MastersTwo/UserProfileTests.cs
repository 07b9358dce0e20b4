/*
 * Drives the user profile form from start to finish. Two users are saved through the form, and
 * duplicate login names and mismatched passwords are rejected. The saved rows are then checked
 * through the page's list methods and the login procedure usp_SECURITY_GetUserDetails. One user is
 * reloaded into the form, given a new password and saved again; the other is deleted and must no
 * longer be listed or able to log in.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class UserProfileTests
    {
        const string Page = "Pages/Master/UserProfile.aspx";

        /// <summary>
        /// Fills every field a save needs, with the confirm password equal to the password, so a
        /// caller who wants a mismatch overrides txtConfirmPassword afterwards.
        /// </summary>
        static Form Fill(Form f, string login, string password, string role) =>
            f.Set("txtUserName", "User " + login).Set("txtLoginName", login).Set("txtPassword", password)
             .Set("txtConfirmPassword", password).Set("txtMobile", "9000000000").Select("ddlRole", role);

        [Test]
        public void UserSavedLoggedInChangedAndDeleted()
        {
            var site = new Site();
            string a = Site.Unique("ua"), b = Site.Unique("ub");
            var f = site.Form(Page);
            // Role "1" is what GetUserList later reports as Administrator.
            StringAssert.Contains("Record save successfully", Fill(f, a, "pw" + a, "1").Click("btnSave"));
            StringAssert.Contains("Record save successfully", Fill(f, b, "pw" + b, "1").Click("btnSave"));
            // Saving again under login a is refused even though the password differs.
            StringAssert.Contains("Login Name already exist.", Fill(f, a, "x", "1").Click("btnSave"));
            StringAssert.Contains("confirm password does not match", Fill(f, Site.Unique("uc"), "x", "1").Set("txtConfirmPassword", "y").Click("btnSave"));

            var users = site.Call(Page, "GetUserListByUserRole").ToList();
            int idA = (int)users.Single(u => (string)u["LoginName"] == a)["UserId"];
            int idB = (int)users.Single(u => (string)u["LoginName"] == b)["UserId"];
            Assert.AreEqual("Administrator", (string)site.Call(Page, "GetUserList").Single(u => (int)u["UserId"] == idA)["Role"]);

            // the saved user logs in through the login's own procedure
            var login = Site.Sql("CALL usp_SECURITY_GetUserDetails('" + a + "', 'pw" + a + "')");
            Assert.AreEqual(1, login.Rows.Count);
            Assert.AreEqual(idA, System.Convert.ToInt32(login.Rows[0]["UserID"]));
            Assert.AreEqual(0, Site.Sql("CALL usp_SECURITY_GetUserDetails('" + a + "', 'wrong')").Rows.Count);

            f = site.Form(Page);
            // Setting the hidden user ID and clicking btnClose loads that user into the form,
            // which is why the login name can be read back right after.
            f.Set("hdfUserID", idA.ToString()).Click("btnClose");
            Assert.AreEqual(a, f.Value("txtLoginName"));
            StringAssert.DoesNotContain("pw" + a, f.Html, "the stored password does not reach the page");
            // Only the password fields and remark are changed on the loaded form; the login name
            // kept from the load identifies the user being updated.
            StringAssert.Contains("Record save successfully", f.Set("txtPassword", "new" + a).Set("txtConfirmPassword", "new" + a).Set("txtRemark", "changed").Click("btnSave"));
            Assert.AreEqual(1, Site.Sql("CALL usp_SECURITY_GetUserDetails('" + a + "', 'new" + a + "')").Rows.Count, "the new password logs in");

            f.Set("hdfUserID", idB.ToString()).Click("btnClose");
            // User b is loaded the same way as a before btnDelete, so the delete acts on b.
            StringAssert.Contains("User Deleted/Locked Successfully.", f.Click("btnDelete"));
            Assert.IsFalse(site.Call(Page, "GetUserListByUserRole").Any(u => (int)u["UserId"] == idB));
            Assert.AreEqual(0, Site.Sql("CALL usp_SECURITY_GetUserDetails('" + b + "', 'pw" + b + "')").Rows.Count, "a deleted user cannot log in");
        }
    }
}

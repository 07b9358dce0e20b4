/*
 * Drives the login, menu, dashboard and logout screens and the Helper page methods through a Site
 * client, and cross-checks them against the database with Site.Sql. Tests that add data insert
 * their own rows and compare against counts read before the insert, so rows already in the
 * database do not shift the expected figures. HelperTests checks that page methods answer a
 * logged-in session and reject one without a user.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Foundation
{
    public class LoginTests
    {
        [Test]
        public void LoginPageIsClosedAfterTheExpiryDate()
        {
            // A session that has not logged in: the page must send it to the Unauthorized anchor
            // instead of offering the login button.
            Site site = new Site(loggedIn: false);
            string html = site.Get("Default.aspx");
            StringAssert.Contains("location.hash='#Unauthorized'", html);
            StringAssert.DoesNotContain("btnLogin", html);
            StringAssert.Contains("id=\"Unauthorized\"", html);
        }

        [Test]
        public void AuthenticateUserFindsTheSeededUserAndRefusesAWrongPassword()
        {
            Security.BusinessLogic.UserAccess.User users = new Security.BusinessLogic.UserAccess.User();
            Security.BusinessObjects.UserLogin user = users.AuthenticateUser(Site.User, Site.Password);
            Assert.AreEqual("Administrator", user.RoleName);
            Assert.AreEqual(1, user.SessionID);
            Assert.AreEqual(0, user.IsLock);
            // A wrong password yields null rather than a user. The ToUpper case only fails as
            // intended if Site.Password holds a lower-case letter; an all-upper or letter-free
            // password would leave it unchanged and make this assert fail.
            Assert.IsNull(users.AuthenticateUser(Site.User, Site.Password + "x"));
            Assert.IsNull(users.AuthenticateUser(Site.User, Site.Password.ToUpper()));
        }

        [Test]
        public void TheMenuLinksEverySeededScreenWithItsFormID()
        {
            string html = new Site().Open("Pages/Dashboard.aspx");
            StringAssert.Contains("WELCOME ADMIN", html);
            // For each child screen the menu must carry its file name, ?ID=, its FormID and a
            // closing quote, e.g. FormLocation Pages/Master/Sample.aspx with FormID 12 must appear
            // as Sample.aspx?ID=12'; the quote keeps ID=1 from matching ID=12.
            foreach (System.Data.DataRow form in Site.Sql("SELECT FormID, FormLocation FROM mForms WHERE ParentFormID IS NOT NULL").Rows)
                StringAssert.Contains(System.IO.Path.GetFileName((string)form["FormLocation"]) + "?ID=" + form["FormID"] + "'", html);
        }

        /// <summary>
        /// Reads the number in the cell right after the cell holding the title; when no such row
        /// exists the group value is empty and int.Parse throws FormatException, failing the test.
        /// </summary>
        static int Figure(string html, string title) =>
            int.Parse(System.Text.RegularExpressions.Regex.Match(html, "<td>" + title + "</td>\\s*<td>(\\d+)</td>").Groups[1].Value);

        [Test]
        public void TheDashboardCountsTodaysPatientsAndVisitsLeavingOutDeletedAndCancelled()
        {
            Site site = new Site();
            string html = site.Open("Pages/Dashboard.aspx");
            // Baselines read first, so the asserts below compare increases rather than absolute
            // counts.
            int patients = Figure(html, "Patients registered today"), visits = Figure(html, "OPD visits today");
            string a = Site.Unique("DA");
            Site.Sql("INSERT INTO tbPatient (Dated, PRN, PatientName, IsDeleted) VALUES (NOW(), '" + a + "', 'Kept', 0), (NOW(), '" + a + "D', 'Deleted', 1)");
            // Two visits for the patient with the highest PID, one with IsCancel 1; only the
            // uncancelled one should add to the figure.
            foreach (int cancel in new[] { 0, 1 })
                Site.Sql("INSERT INTO tbOPD (OPDType, OPDNo, OPDDate, PID, AgeY, FeeType, Amount, PayMode, IsCancel) SELECT 'New', 1, NOW(), MAX(p.PID), 30, 'Fee', 100, 'Cash', " + cancel + " FROM tbPatient p");
            html = site.Open("Pages/Dashboard.aspx");
            Assert.AreEqual(patients + 1, Figure(html, "Patients registered today"), "a deleted patient is not counted");
            Assert.AreEqual(visits + 1, Figure(html, "OPD visits today"), "a cancelled visit is not counted");
        }

        [Test]
        public void LogoutEndsTheSessionAndRecordsIt()
        {
            Site site = new Site();
            Form dashboard = site.Form("Pages/Dashboard.aspx");
            // Two seconds of slack, so a LastLogout stamped up to two seconds behind the test's
            // clock still passes.
            DateTime before = DateTime.Now.AddSeconds(-2);
            dashboard.PostBack("lnklogout");
            StringAssert.Contains("Default.aspx?logout=true", site.LastUri.ToString());
            DateTime logout = (DateTime)Site.Sql("SELECT LastLogout FROM mLogin WHERE LoginName = 'admin'").Rows[0][0];
            Assert.GreaterOrEqual(logout, before);
        }
    }

    public class HelperTests
    {
        [Test]
        public void HelperPageMethodsAnswerForALoggedInUser()
        {
            Site site = new Site();
            JArray states = (JArray)site.Call("Helper.aspx", "BindStates");
            Assert.IsTrue(states.Any(s => (string)s["StateName"] == "Uttar Pradesh"));
            JArray cities = (JArray)site.Call("Helper.aspx", "BindCities", new { stateid = 1 });
            CollectionAssert.Contains(cities.Select(c => (string)c["CityName"]).ToList(), "Lucknow");
            CollectionAssert.DoesNotContain(cities.Select(c => (string)c["CityName"]).ToList(), "Mumbai");
            JToken rights = site.Call("Helper.aspx", "CheckRoleAuthority", new { FormID = 101 });
            Assert.IsTrue((bool)rights["CanAdd"] && (bool)rights["CanPrint"]);
            // An unknown FormID gives a JSON null rather than an object with its rights set to
            // false.
            Assert.AreEqual(JTokenType.Null, site.Call("Helper.aspx", "CheckRoleAuthority", new { FormID = 9999 }).Type);
            Site.Sql("INSERT INTO tbDoctor (DoctorCode, DoctorName, ProID) VALUES ('" + Site.Unique("HD") + "', 'Helper Doctor', 7)");
            int doctor = Convert.ToInt32(Site.Sql("SELECT MAX(ID) FROM tbDoctor").Rows[0][0]);
            Assert.AreEqual(7, (int)site.Call("Helper.aspx", "GetProID", new { DoctorID = doctor }));
            DateTime server = DateTime.Parse((string)site.Call("Helper.aspx", "GetServerDateTime"), System.Globalization.CultureInfo.GetCultureInfo("en-US"));
            Assert.Less(Math.Abs((server - DateTime.Now).TotalMinutes), 5);
        }

        [Test]
        public void PageMethodsRefuseASessionWithoutAUser()
        {
            Site site = new Site(loggedIn: false);
            site.Get("Default.aspx");
            // Site.Call reports a refused call as an NUnit AssertionException, and LastStatus
            // keeps the HTTP status, here 403.
            Assert.Throws<AssertionException>(() => site.Call("Helper.aspx", "BindStates"));
            Assert.AreEqual(System.Net.HttpStatusCode.Forbidden, site.LastStatus);
        }
    }
}

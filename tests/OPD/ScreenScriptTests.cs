/*
 * Drives the OPD screens in a headless browser through Browser and checks what their own scripts
 * do: totals worked out as fields change, bills listed and loaded back whole, cancel buttons that
 * do nothing when no record is loaded, and a date-of-birth notice. The first test also uses a
 * second Site session that saves a bill through page method calls, so the browser's list holds
 * bills from two sessions. Results of asynchronous calls are waited for with Until; only checks
 * that something does not appear use a fixed sleep.
 */
using System.Linq;
using NUnit.Framework;
using OpenQA.Selenium;

namespace ObneLix.Tests.OPD
{
    /// <summary>The OPD screens' own scripts, in a browser.</summary>
    public class ScreenScriptTests
    {
        [Test]
        public void OPDProcedureWorksOutNetAndBalanceListsItsBillsAndLoadsEachBillWhole()
        {
            const string page = "Pages/Transaction/OPDProcedure.aspx";
            // t1 and t2 are OPD tests charging 150 and 400; a and b are the patient names that the
            // list, the loaded fields and tbPatient are later matched by.
            string t1 = OPDProcedureTests.NewTest(150), t2 = OPDProcedureTests.NewTest(400), a = Site.Unique("BA"), b = Site.Unique("BB");
            using (Browser browser = new Browser())
            {
                browser.Open(page);
                browser.Select("ddlBillType", "1");
                foreach (string test in new[] { t1, t2 })
                {
                    browser.Type("txtTestCode", test);
                    browser.Button("Add test");
                    // Each add is an asynchronous call, so the next test is added only once this
                    // one's row, whose text begins with its code, is in the grid.
                    browser.Until(() => browser.Rows("tblItems").Any(r => r.StartsWith(test)), "the test in the grid");
                }
                // This is the second item row, t2's, counting the header row as index 0; a
                // quantity of 2 gives 150 + 400 × 2 = 950.
                browser.Type(browser.El("tblItems").FindElements(By.TagName("tr"))[2].FindElement(By.TagName("input")), "2");
                browser.Until(() => browser.Value("txtAmount") == "950", "total 150 + 400 x 2");
                browser.Type("txtDisAmt", "50");
                browser.Type("txtPaid", "500");
                // Net is 950 - 50 = 900, and the balance is 900 - 500 paid = 400.
                Assert.AreEqual(new[] { "900", "400" }, new[] { browser.Value("txtNet"), browser.Value("txtBalance") }, "net and balance");

                browser.Type("txtPatientName", a);
                browser.Type("txtYear", "29");
                browser.Select("ddlSex", "Female");
                browser.Type("txtMobile", "9300000001");
                browser.Button("Save");
                browser.Until(() => browser.Value("txtAmount") == "0", "saved, the grid emptied");

                // a second bill (30 years, Male, no discount, nothing paid) from another session
                Site other = new Site();
                other.Open(page);
                // GetTestDetail fills the other session's item row before SaveOPDProcedure saves
                // it.
                other.Call(page, "GetTestDetail", new { ColName = "TestCode", ColValue = t1, RowIndex = 0, DeptID = 0, BillTypeID = 1, OPDProcedureID = 0 });
                other.Call(page, "SaveOPDProcedure", OPDProcedureTests.Bill(0, 0, b, 150, 0, 0));

                browser.Button("List");
                browser.Until(() => browser.Rows("tblList").Any(r => r.Contains(b)), "the bills listed");
                foreach (var bill in new[] { new { name = a, age = "29", sex = "Female", mobile = "9300000001", disc = "50", net = "900", paid = "500" },
                                             new { name = b, age = "30", sex = "Male", mobile = "9200000001", disc = "0", net = "150", paid = "0" } })
                {
                    browser.El("tblList").FindElements(By.TagName("tr")).First(r => r.Text.Contains(bill.name)).Click();
                    browser.Until(() => browser.Value("txtPatientName") == bill.name, "the bill loaded");
                    // For ddlSex, Value reads the selected option's value, so it compares as
                    // "Female" or "Male".
                    Assert.AreEqual(new[] { bill.age, bill.sex, bill.mobile, bill.disc, bill.net, bill.paid },
                        new[] { "txtYear", "ddlSex", "txtMobile", "txtDisAmt", "txtNet", "txtPaid" }.Select(browser.Value).ToArray(), bill.name);
                }

                // the loaded bill saved, nothing is left to cancel, and the next bill is a new patient's: b's record stays
                browser.Button("Save");
                browser.Until(() => browser.Value("txtAmount") == "0", "saved, the grid emptied");
                browser.Button("Cancel bill");
                // A missing message cannot be waited for, so the test sleeps a fixed 1.5 s before
                // checking that none appeared.
                System.Threading.Thread.Sleep(1500);
                Assert.IsFalse(browser.Text.Contains("Cancel Successfully"), "no bill is cancelled");
                browser.Type("txtTestCode", t1);
                browser.Button("Add test");
                browser.Until(() => browser.Rows("tblItems").Any(r => r.StartsWith(t1)), "the test in the grid");
                browser.Type("txtPatientName", Site.Unique("BC"));
                browser.Button("Save");
                browser.Until(() => browser.Value("txtAmount") == "0", "saved, the grid emptied");
                // One row shows that saving the new patient BC after b's bill was loaded made a
                // new record and did not rename b's.
                Assert.AreEqual(1, Site.Sql("SELECT PID FROM tbPatient WHERE PatientName = '" + b + "'").Rows.Count, "b's patient record");
            }
        }

        [Test]
        public void CancelButtonsCancelOnlyARecordThatIsLoaded()
        {
            using (Browser browser = new Browser())
            {
                // Each pair is a screen and its cancel button's label, pressed straight after
                // opening, with nothing loaded.
                foreach (var screen in new[] { new[] { "Pages/Transaction/Refund.aspx", "Cancel refund" }, new[] { "Pages/Transaction/Diagnostic.aspx", "Cancel booking" },
                                               new[] { "Pages/Transaction/MedicineBilling.aspx", "Cancel bill" } })
                {
                    browser.Open(screen[0]);
                    browser.Button(screen[1]);
                    System.Threading.Thread.Sleep(1500);
                    Assert.IsFalse(browser.Text.Contains("Cancel Successfully"), screen[0]);
                }
            }
        }

        [Test]
        public void OPDAsksForTheDateOfBirthBeforeSaving()
        {
            using (Browser browser = new Browser())
            {
                browser.Open("Pages/Transaction/OPD.aspx");
                browser.Type("txtPatientName", Site.Unique("DB"));
                browser.Type("txtYear", "30");
                browser.Button("Save");
                browser.Until(() => browser.Text.Contains("Enter date of birth"), "the notice");
            }
        }
    }
}

/*
 * Drives the e-mail setup, SMS setting, SMS setup, master list and owner screens through their
 * page methods and checks each reply, then checks that the ledger and utility screens render their
 * controls. Each test builds a Site and opens the screen's page, sometimes checking its HTML. It
 * then calls server methods by name through the statically imported Call, passing anonymous
 * argument objects and reading the JSON replies as JToken. Records get names from Site.Unique and
 * are found again by returned IDs or by filtering lists. They are then changed, and one of each
 * pair is deleted. A few checks read the database directly through Site.Sql for what the page
 * methods do not return.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using static ObneLix.Tests.MastersOne.ScreenCall;

namespace ObneLix.Tests.MastersOne
{
    /// <summary>E-mail and SMS setups, master lists, owner, and the screens with no server logic of their own.</summary>
    public class SetupMastersTests
    {
        [Test]
        public void EmailSetupSavesListsChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/EmailSetup.aspx";
            site.Open(Page);
            string a = Site.Unique("EA"), b = Site.Unique("EB");
            // A zero EmailSetupID asks Save for a new row. The reply is an object whose Msg tells
            // an insert from an update and whose MsgID is the new row's key, used for every later
            // lookup of this setup.
            JToken saved = Call(Page, "Save", new { obj = new { EmailSetupID = 0, EmailFor = a, ID = 1, EmailID = "a@x.local", Password = "p", SMTP = "smtp.x.local", Port = "25", IsDefault = 1 } });
            Assert.AreEqual("Save Successfully", (string)saved["Msg"]);
            int idA = (int)saved["MsgID"];
            // The second setup leaves Password, IsDefault and other fields out, so the page must
            // accept a partial object; only its ID is kept, for the delete at the end.
            int idB = (int)Call(Page, "Save", new { obj = new { EmailSetupID = 0, EmailFor = b, ID = 2, EmailID = "b@x.local", SMTP = "smtp.x.local", Port = "587" } })["MsgID"];
            // ID 0 stands for a record not yet saved, so any existing row with this EmailFor
            // counts as a clash and the reply is 1.
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, EmailFor = a }), "a second setup for the same use is caught");
            JToken got = Call(Page, "GetById", new { id = idA });
            Assert.AreEqual("a@x.local", (string)got["EmailID"]);
            Assert.AreEqual(1, (int)got["IsDefault"]);
            // Sending back the object GetById returned keeps every other field as stored; because
            // its EmailSetupID is idA rather than 0, Save answers with the update message.
            JObject changed = (JObject)got; changed["Port"] = "465"; changed["Header"] = "Lab header";
            Assert.AreEqual("Update Successfully", (string)Call(Page, "Save", new { obj = changed })["Msg"]);
            JToken listed = Call(Page, "GetList").First(e => (int)e["EmailSetupID"] == idA);
            Assert.AreEqual("465", (string)listed["Port"]);
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            Assert.IsFalse(Call(Page, "GetList").Any(e => (int)e["EmailSetupID"] == idB));
        }

        /// <summary>
        /// Both senders are saved as default. The checks below require that the later save, idB,
        /// keeps the flag and idA loses it.
        /// </summary>
        [Test]
        public void SMSSettingKeepsOneDefaultSender()
        {
            var site = new Site();
            const string Page = "Pages/Master/SMSSetting.aspx";
            site.Open(Page);
            string a = Site.Unique("SA"), b = Site.Unique("SB");
            int idA = (int)Call(Page, "Save", new { obj = new { SMSSettingID = 0, SenderID = a, URL = "http://sms.local/send", IsDefault = 1 } })["MsgID"];
            int idB = (int)Call(Page, "Save", new { obj = new { SMSSettingID = 0, SenderID = b, URL = "http://sms.local/send", IsDefault = 1, IsFirmName = 1 } })["MsgID"];
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, SenderID = a }), "duplicate sender ID is caught");
            JToken list = Call(Page, "GetList");
            // Counted over the whole list, not just this test's rows, so any other default left in
            // the table would fail it.
            Assert.AreEqual(1, list.Count(s => (int)s["IsDefault"] == 1), "only one default sender");
            Assert.AreEqual(1, (int)list.First(s => (int)s["SMSSettingID"] == idB)["IsDefault"]);
            JObject changed = (JObject)Call(Page, "GetById", new { id = idA });
            Assert.AreEqual(0, (int)changed["IsDefault"]);
            // The row read back is edited and saved whole, so its cleared IsDefault goes back as 0
            // along with the new user name and lock.
            changed["APIUserName"] = "user1"; changed["IsLock"] = 1;
            Assert.AreEqual("Update Successfully", (string)Call(Page, "Save", new { obj = changed })["Msg"]);
            JToken got = Call(Page, "GetById", new { id = idA });
            Assert.AreEqual("user1", (string)got["APIUserName"]);
            Assert.AreEqual(1, (int)got["IsLock"]);
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            Assert.IsFalse(Call(Page, "GetList").Any(s => (int)s["SMSSettingID"] == idB));
        }

        /// <summary>
        /// Duplicates here are keyed on type and recipient together: idB shares the type but goes
        /// to recipient 2, so both saves succeed.
        /// </summary>
        [Test]
        public void SMSSetupSavesOneTemplateATypeAndRecipient()
        {
            var site = new Site();
            const string Page = "Pages/Master/SMSSetup.aspx";
            StringAssert.Contains("Registration", site.Open(Page));
            // Combo items carry their text in ComboItem; the test only needs the Bill entry to be
            // there.
            JToken types = Call(Page, "BindComboBox", new { BindFor = "ddlSMSType" });
            string type = Site.Unique("T"), to = "1";
            Assert.IsTrue(types.Any(t => (string)t["ComboItem"] == "Bill"));
            Assert.IsFalse((bool)Call(Page, "CheckIsExist", new { SMSSetupID = 0, SMSType = type, SMSTo = to }));
            int idA = (int)Call(Page, "Save", new { obj = new { SMSSetupID = 0, SMSType = type, SMSTo = to, Body = "Dear patient", IsLock = 0 } })["MsgID"];
            int idB = (int)Call(Page, "Save", new { obj = new { SMSSetupID = 0, SMSType = type, SMSTo = "2", Body = "Dear doctor" } })["MsgID"];
            Assert.IsTrue((bool)Call(Page, "CheckIsExist", new { SMSSetupID = 0, SMSType = type, SMSTo = to }), "the same type and recipient is caught");
            // The update is a fresh object with SMSSetupID set, not a copy of the stored row, so
            // only these fields are sent.
            Assert.AreEqual("Update Successfully", (string)Call(Page, "Save", new { obj = new { SMSSetupID = idA, SMSType = type, SMSTo = to, Body = "Hello", Suffix = "Lab", IsLock = 1 } })["Msg"]);
            JToken got = Call(Page, "GetById", new { id = idA });
            Assert.AreEqual("Hello", (string)got["Body"]);
            Assert.AreEqual(1, (int)got["IsLock"]);
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            Assert.IsFalse(Call(Page, "GetList").Any(s => (int)s["SMSSetupID"] == idB));
        }

        /// <summary>
        /// The Religion listing's key is looked up by its Field text, so no fixed ID is assumed.
        /// SaveData and Delete answer 1 for each accepted write.
        /// </summary>
        [Test]
        public void MasterListAddsValuesThatTheOtherScreensListByField()
        {
            var site = new Site();
            const string Page = "Pages/Master/MasterList.aspx";
            site.Open(Page);
            int religion = (int)Call(Page, "GetMasterList").First(m => (string)m["Field"] == "Religion")["MasterListingID"];
            string a = Site.Unique("RA"), b = Site.Unique("RB");
            Assert.AreEqual(1, (int)Call(Page, "SaveData", new { obj = new { MasterDetailID = 0, MasterListingID = religion, FieldValue = a } }));
            Assert.AreEqual(1, (int)Call(Page, "SaveData", new { obj = new { MasterDetailID = 0, MasterListingID = religion, FieldValue = b } }));
            JToken details = Call(Page, "GetMasterDetailList", new { MasterListingId = religion });
            // SaveData returns no key, so both new IDs are recovered by matching FieldValue in the
            // detail list.
            int idA = (int)details.First(d => (string)d["FieldValue"] == a)["MasterDetailID"];
            int idB = (int)details.First(d => (string)d["FieldValue"] == b)["MasterDetailID"];
            Assert.AreEqual(1, (int)Call(Page, "SaveData", new { obj = new { MasterDetailID = idA, MasterListingID = religion, FieldValue = a + "X", IsLock = true } }));
            JToken got = Call(Page, "FillDetails", new { MasterDetailID = idA });
            Assert.AreEqual(a + "X", (string)got["FieldValue"]);
            Assert.IsTrue((bool)got["IsLock"]);
            Assert.IsTrue((bool)got["CanModify"], "the form's rights come with the record");
            Assert.AreEqual(1, (int)Call(Page, "Delete", new { MasterDetailId = idB }));
            // Rows[0] needs the deleted row to still be in tbMasterDetail, with LoginID holding
            // the deleting user, 1, while the detail list below leaves it out.
            Assert.AreEqual(1, Convert.ToInt32(Site.Sql("SELECT LoginID FROM tbMasterDetail WHERE MasterDetailID = " + idB).Rows[0][0]), "who deleted it");
            Assert.IsFalse(Call(Page, "GetMasterDetailList", new { MasterListingId = religion }).Any(d => (int)d["MasterDetailID"] == idB));
            // The open values of a field are what the other screens' lists offer (usp_MASTERS_GetMasterDetailListByField).
            Assert.AreEqual(0, Site.Sql("CALL usp_MASTERS_GetMasterDetailListByField('Religion')").Select("FieldValue LIKE '" + a + "%'").Length, "a locked value is not offered");
            Assert.AreEqual(0, (int)Call(Page, "SaveData", new { obj = (object)null }), "a missing value is refused");
        }

        /// <summary>
        /// The owner object is read whole, three fields are changed and the whole object is saved
        /// back; the tagline is then looked for on a different screen's HTML.
        /// </summary>
        [Test]
        public void OwnerDetailsAreSavedAndTheTaglineHeadsEveryScreen()
        {
            var site = new Site();
            const string Page = "Pages/Master/Owner.aspx";
            StringAssert.Contains("Uttar Pradesh", site.Open(Page));
            JObject owner = (JObject)Call(Page, "ShowDetail");
            Assert.AreEqual("ObneLix Hospital", (string)owner["FirmName"]);
            string tag = Site.Unique("Tag");
            owner["TagLine"] = tag; owner["City"] = 2; owner["Mobile2"] = "9000000033";
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SaveOwner", new { ownerobj = owner }));
            JToken got = Call(Page, "ShowDetail");
            Assert.AreEqual(2, (int)got["City"]);
            Assert.AreEqual("9000000033", (string)got["Mobile2"]);
            StringAssert.Contains(tag, site.Open("Pages/Master/Sample.aspx"), "the master page shows the owner's tagline");
        }

        /// <summary>
        /// Only rendered HTML is checked: the ledger page for its lock checkbox, the utility page
        /// for a file input and the save button.
        /// </summary>
        [Test]
        public void LedgerAndUtilityScreensOpenWithTheirControls()
        {
            var site = new Site();
            StringAssert.Contains("chkIsLock", site.Open("Pages/Master/LedgerMaster.aspx"));
            string html = site.Open("Pages/Master/UtilityMaster.aspx");
            StringAssert.Contains("type=\"file\"", html);
            StringAssert.Contains("btnsave", html);
        }
    }
}

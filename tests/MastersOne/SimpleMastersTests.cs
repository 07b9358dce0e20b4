/*
 * Runs the same round trip against each simple master screen. Each test saves two records with
 * Site.Unique names and asks CheckCodeExist whether the first is taken. It then finds the first by
 * name or code, changes it and reads it back, deletes the second and confirms the list drops it.
 * Most tests end by checking that the Print reply names the screen's report procedure. Each
 * screen's page methods have their own argument names and reply shapes, so the casts differ per
 * test. Some replies are objects with Msg and MsgID, others a bare message or a "0"/"1" string,
 * and CheckCodeExist is a number on some screens and a string on others.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using static ObneLix.Tests.MastersOne.ScreenCall;

namespace ObneLix.Tests.MastersOne
{
    /// <summary>One test a screen of the simple masters: save two, read back, change one, delete one, one mistake.</summary>
    public class SimpleMastersTests
    {
        /// <summary>
        /// Projects one field of each element of a list reply into strings, so CollectionAssert can
        /// test membership by name or code.
        /// </summary>
        static System.Collections.Generic.List<string> Names(JToken list, string field) => list.Select(x => (string)x[field]).ToList();

        /// <summary>
        /// Both cities go under state 3 because the final check reads only that state's list: the
        /// renamed first city must appear there and the deleted second must not.
        /// </summary>
        [Test]
        public void CityMasterSavesListsChangesAndDeletesCitiesOfAState()
        {
            var site = new Site();
            const string Page = "Pages/Master/CityMaster.aspx";
            StringAssert.Contains("Maharashtra", site.Open(Page));
            string a = Site.Unique("CA"), b = Site.Unique("CB");
            int idA = (int)Call(Page, "Save", new { obj = new { CityID = 0, CityName = a, StateID = 3, IsLock = 0 } })["MsgID"];
            // The whole reply is kept so its MsgID can drive the delete below.
            JToken saved = Call(Page, "Save", new { obj = new { CityID = 0, CityName = b, StateID = 3, IsLock = 0 } });
            Assert.AreEqual("Save Successfully", (string)saved["Msg"]);
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate city is caught");
            Assert.AreEqual("Update Successfully", (string)Call(Page, "Save", new { obj = new { CityID = idA, CityName = a + "X", StateID = 3, IsLock = 1 } })["Msg"]);
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = (int)saved["MsgID"] }));
            JToken cities = Call(Page, "GetCityListByStateID", new { id = 3 });
            CollectionAssert.Contains(Names(cities, "CityName"), a + "X");
            CollectionAssert.DoesNotContain(Names(cities, "CityName"), b);
        }

        /// <summary>
        /// SaveCompany returns no key, only "0" for an insert and "1" for an update, so the first
        /// ID comes from GetCompanyByCode.
        /// </summary>
        [Test]
        public void CompanySavesFindsByCodeChangesDeletesAndPrints()
        {
            var site = new Site();
            const string Page = "Pages/Master/Company.aspx";
            site.Open(Page);
            string a = Site.Unique("CoA"), b = Site.Unique("CoB");
            Assert.AreEqual("0", (string)Call(Page, "SaveCompany", new { companyobj = new { CompanyID = 0, CompanyType = a, PPrefix = "PA", IsLock = 0 } }));
            Assert.AreEqual("0", (string)Call(Page, "SaveCompany", new { companyobj = new { CompanyID = 0, CompanyType = b, PPrefix = "PB", IsLock = 0 } }));
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate company is caught");
            JToken got = Call(Page, "GetCompanyByCode", new { Code = a });
            Assert.AreEqual("PA", (string)got["PPrefix"]);
            int idA = (int)got["CompanyID"];
            // The stored object is sent back with only SRPrefix changed; its nonzero CompanyID
            // makes the save an update.
            JObject changed = (JObject)got; changed["SRPrefix"] = "SRX";
            Assert.AreEqual("1", (string)Call(Page, "SaveCompany", new { companyobj = changed }));
            Assert.AreEqual("SRX", (string)Call(Page, "GetCompanyById", new { id = idA })["SRPrefix"]);
            int idB = (int)Call(Page, "GetCompanyByCode", new { Code = b })["CompanyID"];
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            var list = Names(Call(Page, "GetCompanyList"), "CompanyType");
            CollectionAssert.Contains(list, a);
            CollectionAssert.DoesNotContain(list, b);
            // Form number, record ID and report procedure are checked as one substring, so all
            // three must appear together in this order.
            StringAssert.Contains("@FormID=102&@ID=" + idA + "&procName=usp_REPORT_Company", (string)Call(Page, "Print", new { ID = idA }));
        }

        /// <summary>
        /// Here CheckCodeExist and the ID lookup answer with strings, so they are compared to "1"
        /// and parsed with int.Parse.
        /// </summary>
        [Test]
        public void ComplimentSavesFindsByNameChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/Compliment.aspx";
            // The opened page must offer % as an option, the CompType the first compliment uses.
            StringAssert.Contains(">%</option>", site.Open(Page));
            string a = Site.Unique("CmA"), b = Site.Unique("CmB");
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveComp", new { obj = new { ComplimentID = 0, CompCategory = a, CompType = "%", CompValue = 12.5, IsLock = false } }));
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveComp", new { obj = new { ComplimentID = 0, CompCategory = b, CompType = "Amount", CompValue = 50, IsLock = false } }));
            Assert.AreEqual("1", (string)Call(Page, "CheckCodeExist", new { ID = 0, Compliment = a }), "duplicate compliment is caught");
            int idA = int.Parse((string)Call(Page, "GetComplimentIDByCompliment", new { Compliment = a }));
            JToken got = Call(Page, "GetComplimentById", new { ComplementID = idA });
            // 12.5 is read back as a double; the update below then switches the type to Amount and
            // the value to 20.
            Assert.AreEqual(12.5, (double)got["CompValue"]);
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SaveComp", new { obj = new { ComplimentID = idA, CompCategory = a, CompType = "Amount", CompValue = 20, IsLock = true } }));
            got = Call(Page, "GetComplimentList").First(c => (int)c["ComplimentID"] == idA);
            Assert.AreEqual("Amount", (string)got["CompType"]);
            int idB = int.Parse((string)Call(Page, "GetComplimentIDByCompliment", new { Compliment = b }));
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { ComplementID = idB }));
            // After the delete, the lookup by name answers "0", so the deleted record is no longer
            // found by its name.
            Assert.AreEqual("0", (string)Call(Page, "GetComplimentIDByCompliment", new { Compliment = b }));
            StringAssert.Contains("procName=usp_REPORT_Compliment", (string)Call(Page, "Print", new { ID = idA }));
        }

        /// <summary>
        /// Records are found through GetBillTypeList by BillName, since SaveBill replies with a
        /// message only.
        /// </summary>
        [Test]
        public void BillTypeSavesReadsChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/BillType.aspx";
            // The opened page must show the FYearTag of session 1, read straight from tbSession.
            StringAssert.Contains((string)Site.Sql("SELECT FYearTag FROM tbSession WHERE SessionID = 1").Rows[0][0], site.Open(Page));
            string a = Site.Unique("BtA"), b = Site.Unique("BtB");
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveBill", new { obj = new { BillTypeId = 0, BillName = a, BPrefix = "BA", IsBSuffix = true, BCounter = 5, BCounterType = "Yearly", RPrefix = "RA", RCounter = 7 } }));
            // The second bill type leaves IsBSuffix, BCounterType and RPrefix out.
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveBill", new { obj = new { BillTypeId = 0, BillName = b, BPrefix = "BB", BCounter = 1, RCounter = 1 } }));
            Assert.AreEqual("1", (string)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate bill name is caught");
            JToken listed = Call(Page, "GetBillTypeList").First(x => (string)x["BillName"] == a);
            int idA = (int)listed["BillTypeId"];
            JToken got = Call(Page, "GetBillDetail", new { ID = idA });
            Assert.IsTrue((bool)got["IsBSuffix"]);
            Assert.AreEqual(7, (int)got["RCounter"]);
            // The update changes BPrefix to BZ and BCounter to 9 and sets IsLock; only BPrefix is
            // checked afterwards.
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SaveBill", new { obj = new { BillTypeId = idA, BillName = a, BPrefix = "BZ", BCounter = 9, RCounter = 7, IsLock = true } }));
            Assert.AreEqual("BZ", (string)Call(Page, "GetBillDetail", new { ID = idA })["BPrefix"]);
            int idB = (int)Call(Page, "GetBillTypeList").First(x => (string)x["BillName"] == b)["BillTypeId"];
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { ID = idB }));
            CollectionAssert.DoesNotContain(Names(Call(Page, "GetBillTypeList"), "BillName"), b);
            StringAssert.Contains("procName=usp_REPORT_BillType", (string)Call(Page, "Print", new { ID = idA }));
        }

        /// <summary>
        /// Both codes share the H prefix and differ by what Site.Unique adds. Like SaveCompany,
        /// SaveHSN answers "0" for an insert and "1" for an update.
        /// </summary>
        [Test]
        public void HSNMasterSavesFindsByCodeChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/HSNMaster.aspx";
            site.Open(Page);
            string a = Site.Unique("H"), b = Site.Unique("H");
            Assert.AreEqual("0", (string)Call(Page, "SaveHSN", new { hsnobj = new { HSNID = 0, HSN = a, SName = "Tablets", SGST = 2.5, CGST = 2.5, IGST = 5, HSNType = "Goods" } }));
            Assert.AreEqual("0", (string)Call(Page, "SaveHSN", new { hsnobj = new { HSNID = 0, HSN = b, SName = "Lab", IGST = 18, HSNType = "Services" } }));
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate HSN is caught");
            JToken got = Call(Page, "GetHSNByCode", new { Code = a });
            // CGST is compared as decimal 2.5m, so it must come back exactly as saved.
            Assert.AreEqual(2.5m, (decimal)got["CGST"]);
            int idA = (int)got["HSNID"];
            Assert.AreEqual("1", (string)Call(Page, "SaveHSN", new { hsnobj = new { HSNID = idA, HSN = a, SName = "Capsules", SGST = 6, CGST = 6, IGST = 12, HSNType = "Goods", IsLock = 1 } }));
            got = Call(Page, "GetHSNById", new { id = idA });
            Assert.AreEqual("Capsules", (string)got["SName"]);
            int idB = (int)Call(Page, "GetHSNByCode", new { Code = b })["HSNID"];
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            var list = Names(Call(Page, "GetHSNList"), "HSN");
            CollectionAssert.Contains(list, a);
            CollectionAssert.DoesNotContain(list, b);
            StringAssert.Contains("procName=usp_REPORT_HSN", (string)Call(Page, "Print", new { ID = idA }));
        }

        /// <summary>
        /// SaveSalt's reply gives the new SaltID directly, and DeleteSalt answers "Deleted
        /// Successfully", worded unlike the other screens' Delete.
        /// </summary>
        [Test]
        public void SaltMasterSavesFindsByCodeChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/SaltMaster.aspx";
            site.Open(Page);
            string a = Site.Unique("SaA"), b = Site.Unique("SaB");
            JToken saved = Call(Page, "SaveSalt", new { obj = new { SaltID = 0, Salt = a, Narcotic = "No", Dosage = "500 mg" } });
            Assert.AreEqual("Save Successfully", (string)saved["Msg"]);
            int idA = (int)saved["MsgID"];
            // This reply is not checked; the second salt's ID comes from GetSaltByCode before the
            // delete.
            Call(Page, "SaveSalt", new { obj = new { SaltID = 0, Salt = b, Narcotic = "No" } });
            Assert.AreEqual("1", (string)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate salt is caught");
            Assert.AreEqual(idA, (int)Call(Page, "GetSaltByCode", new { Code = a })["SaltID"]);
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SaveSalt", new { obj = new { SaltID = idA, Salt = a, Dosage = "650 mg", Narcotic = "Yes", IsLock = true } })["Msg"]);
            JToken got = Call(Page, "GetSaltById", new { SaltID = idA });
            Assert.AreEqual("650 mg", (string)got["Dosage"]);
            Assert.IsTrue((bool)got["IsLock"]);
            int idB = (int)Call(Page, "GetSaltByCode", new { Code = b })["SaltID"];
            Assert.AreEqual("Deleted Successfully", (string)Call(Page, "DeleteSalt", new { SaltID = idB }));
            var list = Names(Call(Page, "GetSaltMaster"), "Salt");
            CollectionAssert.Contains(list, a);
            CollectionAssert.DoesNotContain(list, b);
            StringAssert.Contains("procName=usp_REPORT_Salt", (string)Call(Page, "Print", new { ID = idA }));
        }

        /// <summary>
        /// Sample IDs come back as strings from GetSampleIDBySampleName and are parsed; the rename
        /// to aZ and the lock are checked through GetSampleById.
        /// </summary>
        [Test]
        public void SampleSavesFindsByNameChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/Sample.aspx";
            site.Open(Page);
            string a = Site.Unique("SmA"), b = Site.Unique("SmB");
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveSample", new { obj = new { SampleId = 0, SampleName = a } }));
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SaveSample", new { obj = new { SampleId = 0, SampleName = b } }));
            Assert.AreEqual("1", (string)Call(Page, "CheckCodeExist", new { ID = 0, Sample = a }), "duplicate sample is caught");
            int idA = int.Parse((string)Call(Page, "GetSampleIDBySampleName", new { Sample = a }));
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SaveSample", new { obj = new { SampleId = idA, SampleName = a + "Z", IsLock = true } }));
            JToken got = Call(Page, "GetSampleById", new { SampleID = idA });
            Assert.AreEqual(a + "Z", (string)got["SampleName"]);
            Assert.IsTrue((bool)got["IsLock"]);
            int idB = int.Parse((string)Call(Page, "GetSampleIDBySampleName", new { Sample = b }));
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { SampleID = idB }));
            CollectionAssert.DoesNotContain(Names(Call(Page, "GetSampleList"), "SampleName"), b);
            StringAssert.Contains("procName=usp_REPORT_Sample", (string)Call(Page, "Print", new { ID = idA }));
        }

        [Test]
        public void PanelSavesFindsByCodeChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/Panel.aspx";
            site.Open(Page);
            string a = Site.Unique("PA"), b = Site.Unique("PB");
            // TarrifRateID goes as the string "0" and IsMasterRateList as true, which the read
            // below checks before the update turns it off.
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SavePanel", new { obj = new { PanelId = 0, PanelCode = a, PanelName = "Panel " + a, Company = "Insurer", TarrifRateID = "0", IsMasterRateList = true } }));
            Assert.AreEqual("Save Successfully", (string)Call(Page, "SavePanel", new { obj = new { PanelId = 0, PanelCode = b, PanelName = "Panel " + b, TarrifRateID = "0" } }));
            Assert.AreEqual("1", (string)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");
            int idA = int.Parse((string)Call(Page, "GetPanelIDByCode", new { Code = a }));
            JToken got = Call(Page, "GetPanelById", new { PanelId = idA });
            Assert.AreEqual("Insurer", (string)got["Company"]);
            Assert.IsTrue((bool)got["IsMasterRateList"]);
            // The read object is edited in place and saved whole, so Company and the other stored
            // fields go back unchanged.
            JObject changed = (JObject)got; changed["Email"] = "panel@x.local"; changed["IsMasterRateList"] = false;
            Assert.AreEqual("Update Successfully", (string)Call(Page, "SavePanel", new { obj = changed }));
            got = Call(Page, "GetPanelList").First(p => (int)p["PanelId"] == idA);
            Assert.AreEqual("panel@x.local", (string)got["Email"]);
            Assert.IsFalse((bool)got["IsMasterRateList"]);
            int idB = int.Parse((string)Call(Page, "GetPanelIDByCode", new { Code = b }));
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { PanelId = idB }));
            // A lookup of the deleted code answers "0".
            Assert.AreEqual("0", (string)Call(Page, "GetPanelIDByCode", new { Code = b }));
            StringAssert.Contains("procName=usp_REPORT_Panel", (string)Call(Page, "Print", new { ID = idA }));
        }

        [Test]
        public void VendorSavesFindsByCodeChangesAndDeletes()
        {
            var site = new Site();
            const string Page = "Pages/Master/Vendor.aspx";
            string html = site.Open(Page);
            // The page HTML must contain the text Wholesaler.
            StringAssert.Contains("Wholesaler", html);
            string a = Site.Unique("VA"), b = Site.Unique("VB");
            // The first vendor carries Opening 100 and Discount 2.5; the second only code, name,
            // state and city.
            Assert.AreEqual("0", (string)Call(Page, "SaveVendor", new { venobj = new { VendorID = 0, VendorCode = a, VendorName = "Vendor " + a, GroupID = 1, StateID = 1, CityID = 1, GSTIN = "09AAA", Opening = 100, Discount = 2.5, Type = "Credit" } }));
            Assert.AreEqual("0", (string)Call(Page, "SaveVendor", new { venobj = new { VendorID = 0, VendorCode = b, VendorName = "Vendor " + b, StateID = 2, CityID = 3 } }));
            Assert.AreEqual(1, (int)Call(Page, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");
            JToken got = Call(Page, "GetVendorByCode", new { Code = a });
            Assert.AreEqual("09AAA", (string)got["GSTIN"]);
            int idA = (int)got["VendorID"];
            JObject changed = (JObject)got; changed["Mobile"] = "9000000022"; changed["Discount"] = 4;
            Assert.AreEqual("1", (string)Call(Page, "SaveVendor", new { venobj = changed }));
            Assert.AreEqual("9000000022", (string)Call(Page, "GetVendorById", new { id = idA })["Mobile"]);
            JToken listed = Call(Page, "GetVendorList").First(v => (int)v["VendorID"] == idA);
            // Discount was 2.5 at save and 4 after the update while Opening stays 100, so reading
            // 4 shows the list column holds the updated discount.
            Assert.AreEqual(4m, (decimal)listed["Discount"], "the list reads the discount, not the opening");
            int idB = (int)Call(Page, "GetVendorByCode", new { Code = b })["VendorID"];
            Assert.AreEqual("Delete Successfully", (string)Call(Page, "Delete", new { Id = idB }));
            CollectionAssert.DoesNotContain(Names(Call(Page, "GetVendorList"), "VendorCode"), b);
            // As with Company, record ID and procedure must appear together in the print reply.
            StringAssert.Contains("@ID=" + idA + "&procName=usp_REPORT_Vendor", (string)Call(Page, "Print", new { ID = idA }));
        }
    }
}

/*
 * Drives the medicine master and item master screens through their page methods, with one Site per
 * test, and checks each answer and the rows read back. Each test saves two records under codes
 * from Site.Unique and checks the duplicate-code query. It reads one record back and saves it
 * again under its own ID to update it, then deletes the other and checks the list. The answers
 * differ by screen: the medicine page answers message texts, while the item page's SaveItem
 * answers "0" for a new row and "1" for a changed one.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Pharmacy
{
    public class MasterTests
    {
        const string MedPage = "Pages/Master/Medicine.aspx";
        const string ItemPage = "Pages/Master/ItemMaster.aspx";

        /// <summary>
        /// Builds the obj sent to SaveMedicine, where MedID 0 adds a row and an existing ID updates
        /// it. GenricName is "G " plus the name, so a name "Med x" reads back as "G Med x".
        /// </summary>
        static object Med(int id, string code, string name, int days) =>
            new { MedID = id, MedCode = code, MedName = name, GenricName = "G " + name, SaltID = 1, MedType = "1", Dosage = "1-0-1",
                  DosageRemark = "after food", Days = days, CompanyID = 0, IsExternal = true, IsLock = false };

        /// <summary>
        /// The page is opened before any Call. B is saved only so it can be deleted and shown
        /// missing from the list while A stays.
        /// </summary>
        [Test]
        public void MedicineSavedListedChangedAndDeleted()
        {
            var site = new Site();
            site.Open(MedPage);
            string a = Site.Unique("MA"), b = Site.Unique("MB");
            Assert.AreEqual("Save Successfully", (string)site.Call(MedPage, "SaveMedicine", new { obj = Med(0, a, "Med " + a, 5) }));
            Assert.AreEqual("Save Successfully", (string)site.Call(MedPage, "SaveMedicine", new { obj = Med(0, b, "Med " + b, 3) }));
            // ID 0 stands for an unsaved record, so any row already holding code a counts, and the
            // page answers the string "1".
            Assert.AreEqual("1", (string)site.Call(MedPage, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");

            // GetMedicineIDByCode answers the ID as a string, hence int.Parse.
            int idA = int.Parse((string)site.Call(MedPage, "GetMedicineIDByCode", new { Code = a }));
            JToken got = site.Call(MedPage, "GetMedicineById", new { MedID = idA });
            Assert.AreEqual("G Med " + a, (string)got["GenricName"]);
            Assert.AreEqual(5, (int)got["Days"]);
            Assert.IsTrue((bool)got["IsExternal"]);

            // The same code under idA updates the row instead of adding one, and Days goes from 5
            // to 7.
            Assert.AreEqual("Update Successfully", (string)site.Call(MedPage, "SaveMedicine", new { obj = Med(idA, a, "Changed " + a, 7) }));
            Assert.AreEqual(7, (int)site.Call(MedPage, "GetMedicineById", new { MedID = idA })["Days"]);

            int idB = int.Parse((string)site.Call(MedPage, "GetMedicineIDByCode", new { Code = b }));
            Assert.AreEqual("Deleted Successfully", (string)site.Call(MedPage, "DeleteMed", new { MedID = idB }));
            var list = site.Call(MedPage, "GetMedicineList");
            var rowA = list.Single(m => (string)m["MedCode"] == a);
            Assert.AreEqual("Changed " + a, (string)rowA["MedName"]);
            // The list shows SaltID 1 as the salt Paracetamol, so the database must already hold
            // that salt under ID 1.
            Assert.AreEqual("Paracetamol", (string)rowA["SaltName"]);
            Assert.IsFalse(list.Any(m => (string)m["MedCode"] == b));
            // Print answers a link, not a report, and only its procName is checked here.
            StringAssert.Contains("procName=usp_REPORT_Medicine", (string)site.Call(MedPage, "Print", new { ID = idA }));

            string salt = Site.Unique("Salt");
            // SaveSalt answers an object whose Msg field holds the message, unlike SaveMedicine's
            // bare string.
            Assert.AreEqual("Save Successfully", (string)site.Call(MedPage, "SaveSalt", new { obj = new { SaltID = 0, SaltName = salt } })["Msg"]);
            Assert.AreEqual("1", (string)site.Call(MedPage, "CheckSaltExist", new { ID = 0, Salt = salt }));
            Assert.IsTrue(site.Call(MedPage, "BindComboBox", new { BindFor = "ddlSalt" }).Any(s => (string)s["SaltName"] == salt));
        }

        /// <summary>
        /// PRate and SRate follow MRP at 70% and 90%, so Item(0, code, name, 100m) sends PRate 70
        /// and SRate 90, and the test reads SRate 90 back.
        /// </summary>
        static JObject Item(int id, string code, string name, decimal mrp) =>
            JObject.FromObject(new { ItemID = id, ItemCode = code, ItemName = name, PrintName = name, ItemCompanyID = 1, TypeID = 1, HSNID = 1,
                LedgerID = 1, SaltID = 1, Packing = "10x10", Conversions = "10", BoxQty = "10", Unit = "Strip", Tax = "", GST = 12m,
                Location = "R1", IsDecimal = "0", Negative = "0", Deal = 0, Free = 0, MinStock = 5, Narcotic = "0", ScheduleH = "0",
                ScheduleH1 = "0", MRP = mrp, PRate = mrp * 0.7m, SRate = mrp * 0.9m, ApplyBatch = "1", MinExp = 3, IsLock = 0 });

        [Test]
        public void ItemsCompaniesAndTypesSavedListedChangedAndDeleted()
        {
            var site = new Site();
            site.Open(ItemPage);
            string a = Site.Unique("IA"), b = Site.Unique("IB");
            Assert.AreEqual("0", (string)site.Call(ItemPage, "SaveItem", new { Itemobj = Item(0, a, "Item " + a, 100m) }));
            Assert.AreEqual("0", (string)site.Call(ItemPage, "SaveItem", new { Itemobj = Item(0, b, "Item " + b, 50m) }));
            // Unlike the medicine page, this CheckCodeExist answers a number, so it is read as
            // int.
            Assert.AreEqual(1, (int)site.Call(ItemPage, "CheckCodeExist", new { ID = 0, Code = a }), "duplicate code is caught");

            JToken got = site.Call(ItemPage, "GetItemByCode", new { Code = a });
            // GetItemByCode answers the whole row, and its ItemID drives the update and
            // GetItemById below.
            int idA = (int)got["ItemID"];
            Assert.AreEqual(90m, (decimal)got["SRate"]);
            Assert.AreEqual(3, (int)got["MinExp"]);
            // Saving under idA with MRP 200 answers "1" for an update. GetItemById, whose
            // parameter is a lowercase id, then reads MRP 200.
            Assert.AreEqual("1", (string)site.Call(ItemPage, "SaveItem", new { Itemobj = Item(idA, a, "Changed " + a, 200m) }));
            Assert.AreEqual(200m, (decimal)site.Call(ItemPage, "GetItemById", new { id = idA })["MRP"]);

            int idB = (int)site.Call(ItemPage, "GetItemByCode", new { Code = b })["ItemID"];
            // This page's Delete answers "Delete Successfully", not the medicine page's "Deleted
            // Successfully".
            Assert.AreEqual("Delete Successfully", (string)site.Call(ItemPage, "Delete", new { Id = idB }));
            var items = site.Call(ItemPage, "GetItemList").Select(i => (string)i["ItemCode"]).ToList();
            CollectionAssert.Contains(items, a);
            CollectionAssert.DoesNotContain(items, b);

            // companies and types: save, duplicate name, rename, delete, combos
            string c = Site.Unique("Co"), t = Site.Unique("Ty");
            // MsgID in the answers of SaveCompany and SaveType is the new row's ID, which the
            // rename, combo checks and deletes use.
            int co = (int)site.Call(ItemPage, "SaveCompany", new { obj = new { ID = 0, Name = c } })["MsgID"];
            int ty = (int)site.Call(ItemPage, "SaveType", new { obj = new { ID = 0, Type = t } })["MsgID"];
            Assert.AreEqual("1", (string)site.Call(ItemPage, "CheckCompanyExist", new { ID = 0, Company = c }));
            Assert.AreEqual("1", (string)site.Call(ItemPage, "CheckTypeExist", new { ID = 0, Type = t }));
            // Renaming with IsLock true also locks the type.
            Assert.AreEqual("Update Successfully", (string)site.Call(ItemPage, "SaveType", new { obj = new { ID = ty, Type = t + "X", IsLock = true } })["Msg"]);
            Assert.IsTrue(site.Call(ItemPage, "GetTypeMaster").Any(x => (string)x["Type"] == t + "X" && (bool)x["IsLock"]));
            // GetTypeMaster still lists the locked type, but the type combo leaves it out.
            Assert.IsFalse(site.Call(ItemPage, "BindComboBox", new { BindFor = "ddlType" }).Any(x => (int)x["ID"] == ty), "locked type is no choice");
            Assert.IsTrue(site.Call(ItemPage, "BindComboBox", new { BindFor = "ddlCompany" }).Any(x => (int)x["ID"] == co));
            Assert.AreEqual("Deleted Successfully", (string)site.Call(ItemPage, "DeleteCompany", new { CompanyID = co }));
            Assert.AreEqual("Deleted Successfully", (string)site.Call(ItemPage, "DeleteType", new { TypeID = ty }));
            Assert.IsFalse(site.Call(ItemPage, "GetCompanyMaster").Any(x => (int)x["ID"] == co));
            // The HSN combo is searched as JSON text for 3004, which the database must already
            // hold, and StockTests relies on that HSN for its 12% GST.
            StringAssert.Contains("3004", site.Call(ItemPage, "BindComboBox", new { BindFor = "ddlHSN" }).ToString(), "HSN combo holds the seeded code");
        }
    }
}

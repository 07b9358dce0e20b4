/*
 * Exercises the ward master form. A ward is built with a number of rooms, each with its own rate,
 * plus an optional charge head; it is saved, reloaded by ID and then edited by removing a room and
 * changing rates. The final checks read tbRoom and tbWardCharges directly, so what the form showed
 * is compared with what was stored.
 */
using System.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersTwo
{
    public class WardTests
    {
        const string Page = "Pages/Master/Ward.aspx";

        /// <summary>
        /// Clicking btnOK after txtRoomNo makes the form render one txtRate field per room, and the
        /// rates are set in order from 100 so the rooms can be told apart; for example, 3 rooms get
        /// 100, 101 and 102.
        /// </summary>
        static Form NewWard(Site site, string name, int rooms)
        {
            var f = site.Form(Page);
            f.Set("txtWardName", name).Set("txtCharges", "500").Set("txtCheckout", "12:00").Set("txtRoomNo", rooms.ToString()).Click("btnOK");
            var rates = f.Names("txtRate");
            Assert.AreEqual(rooms, rates.Count);
            for (int i = 0; i < rooms; i++) f.SetNamed(rates[i], (100 + i).ToString());
            return f;
        }

        [Test]
        public void WardWithRoomsAndChargesSavedLoadedAndChanged()
        {
            var site = new Site();
            string a = "Ward " + Site.Unique("A"), b = "Ward " + Site.Unique("B");
            // A save with a charge but no name is refused with the name message.
            StringAssert.Contains("Ward Name is required.", site.Form(Page).Set("txtCharges", "1").Click("btnSave"));

            var f = NewWard(site, a, 3);
            // The Nursing Charges head ID is looked up in tbHeadSetting rather than assumed.
            string head = Site.Sql("SELECT HeadSettingID FROM tbHeadSetting WHERE Head='Nursing Charges'").Rows[0][0].ToString();
            f.Select("ddlHead", head).Set("txtAmount", "75").Click("btnAdd");
            StringAssert.Contains("Nursing Charges", f.Html);
            StringAssert.Contains("Save Successfully", f.Click("btnSave"));
            StringAssert.Contains("Save Successfully", NewWard(site, b, 2).Click("btnSave"));
            StringAssert.Contains("Save Successfully", NewWard(site, "Ward " + Site.Unique("C"), 1).Click("btnSave"), "a ward of one room");

            var wards = site.Call(Page, "GetWardList").ToList();
            int idA = (int)wards.Single(w => (string)w["WardName"] == a)["WardID"];
            Assert.IsTrue(wards.Any(w => (string)w["WardName"] == b));

            f = site.Form(Page);
            f.Set("hdfId", idA.ToString()).Click("btnClose");
            Assert.AreEqual(a, f.Value("txtWardName"));
            var rates = f.Names("txtRate");
            // Each rate is parsed and reprinted as a double, so a stored value like "100.00"
            // compares equal to "100".
            CollectionAssert.AreEqual(new[] { "100", "101", "102" }, rates.Select(n => f.Value(n)).Select(v => double.Parse(v).ToString()));
            Assert.AreEqual(75.0, double.Parse(f.Value(f.Names("txtAmount").Last())));

            string del = f.Names("btnDel")[2];
            // The delete control is an image button, so the click is posted as its .x and .y
            // coordinates; afterwards two rate fields remain.
            f.SetNamed(del + ".y", "1").ClickNamed(del + ".x", "1");
            Assert.AreEqual(2, f.Names("txtRate").Count);
            f.Set("txtCharges", "650");
            f.SetNamed(f.Names("txtRate")[0], "110");
            StringAssert.Contains("Save Successfully", f.Click("btnSave"));

            Assert.AreEqual(650.0, (double)site.Call(Page, "GetWardList").Single(w => (int)w["WardID"] == idA)["Charges"]);
            var rooms = Site.Sql("SELECT Rate FROM tbRoom WHERE IsDeleted=0 AND WardID=" + idA + " ORDER BY RoomId");
            // Only rooms with IsDeleted=0 are counted, so the removed third room drops out, the
            // first room reads 110 and the second keeps 101.
            CollectionAssert.AreEqual(new[] { 110.0, 101.0 }, rooms.Rows.Cast<System.Data.DataRow>().Select(r => System.Convert.ToDouble(r[0])));
            Assert.AreEqual(75.0, System.Convert.ToDouble(Site.Sql("SELECT ChargeAmount FROM tbWardCharges WHERE WardID=" + idA).Rows[0][0]));
        }
    }
}

/*
 * Checks the pharmacy stock documents (opening stock, purchase order, purchase, purchase return,
 * sale and sales return) by sending each screen's page methods from a Site session in the order
 * its script would. Each screen's grid is built row by row over several calls (AddRow, the item
 * detail call, then Modify calls), and a save or GST call acts on whatever rows the earlier calls
 * left, so the order of calls matters. Stock is read back with Left, which parses the sales
 * screen's "name # batch # left" list. NewItem, AddOpening, Buy and Sell build the items and stock
 * a test starts from.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.Pharmacy
{
    /// <summary>The stock documents, each through its own screen; the stock is read back through the sales screen's batch list.</summary>
    public class StockTests
    {
        const string Opening = "Pages/Transaction/OpeningV2.aspx", PO = "Pages/Transaction/PurchaseOrder.aspx", Purchase = "Pages/Transaction/Purchase.aspx",
            PR = "Pages/Transaction/PurchaseReturn.aspx", Sales = "Pages/Transaction/Sales.aspx", SR = "Pages/Transaction/SalesReturn.aspx";
        /// <summary>
        /// Read once when the class loads, so every document in a run carries the same dd/MM/yyyy
        /// date; the purchase test expects it back in exactly this form.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("dd/MM/yyyy");
        /// <summary>
        /// Used by every list-by-date call, so those lists show only today's documents.
        /// </summary>
        static readonly object Range = new { FDate = Today, TDate = Today };

        // An item (HSN 3004: 6% + 6%, or 12%) made through the item screen.
        static (int id, string code, string name) NewItem(Site site, int hsn = 1)
        {
            // The item's rates (MRP 10, purchase 7, sale 9) are what later totals are worked from,
            // e.g. a sale of 4 at 9 = 36.
            string code = Site.Unique("SI");
            site.Call("Pages/Master/ItemMaster.aspx", "SaveItem", new { Itemobj = new { ItemID = 0, ItemCode = code, ItemName = "Item " + code, HSNID = hsn,
                ItemCompanyID = 1, MRP = 10m, PRate = 7m, SRate = 9m, ApplyBatch = "1", IsDecimal = "0", Negative = "0" } });
            // SaveItem's answer is not read; the new ID is looked up again by the item's code.
            return ((int)site.Call("Pages/Master/ItemMaster.aspx", "GetItemByCode", new { Code = code })["ItemID"], code, "Item " + code);
        }

        // What is left of a batch, as the sales screen lists it ("name # batch # left"); 0 when it lists none.
        static int Left(Site site, string name, string batch)
        {
            // The prefix ends in " # ", so batch OB1 does not match a row for OB10. For "Item SI1
            // # OB1 # 12", Split('#')[2] is " 12", which parses to 12.
            string row = site.Call(Sales, "SalesItemList", new { CompanyID = 0 }).Select(t => (string)t).FirstOrDefault(t => t.StartsWith(name + " # " + batch + " # "));
            return row == null ? 0 : int.Parse(row.Split('#')[2].Trim());
        }

        static int AddOpening(Site site, int item, string batch, int qty)
        {
            site.Open(Opening);
            site.Call(Opening, "GetItemDetail", new { ItemID = item });
            // NetQty equals qty, so the batch's stock after saving is qty.
            site.Call(Opening, "GetDetail", new { RowIndex = 0, ItemID = item, Batch = batch, mfg = "01/26", Exp = "12/28", Qty = qty, Deal = 0, Free = 0, NetQty = qty, Rate = 5m, Total = qty * 5m });
            // MsgID of the save is the new opening's ID.
            return (int)site.Call(Opening, "SaveOpening", new { obj = new { OpeningID = 0, Dated = Today, ItemID = item, CompanyID = 1 } })["MsgID"];
        }

        static int Buy(Site site, string code, string batch, int qty)
        {
            site.Open(Purchase);
            // Sets up the purchase screen as its script does: order number, vendor 1's state, a
            // first row (RowIndex -1), then the item, its batch and its quantity.
            site.Call(Purchase, "GetOrderNumber", new { ID = 1 });
            site.Call(Purchase, "Getvendorstate", new { ID = 1 });
            site.Call(Purchase, "AddRow", new { RowIndex = -1 });
            site.Call(Purchase, "GetPurchaseItemDetail", new { ColName = "ItemCode", ColValue = code, RowIndex = 0 });
            site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Batch", ColValue = batch, RowIndex = 0 });
            site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = qty.ToString(), RowIndex = 0 });
            return SavePurchase(site, 0);
        }

        /// <summary>
        /// An id of 0 saves a new purchase; an existing id updates that one. The header amounts are
        /// fixed and do not follow the grid, since the stock checks read only quantities.
        /// </summary>
        static int SavePurchase(Site site, int id) =>
            (int)site.Call(Purchase, "SavePurchase", new { bobj = new { purchaseID = id, purchaseDate = Today, InvoiceDate = Today, VoucherNo = "P-" + id, BillNo = "B" + id,
                LedgerID = 1, StateID = 1, SubTotal = 100m, GST = 12m, Total = 112m, NetAmount = 112m, CompanyID = 1 } })["MsgID"];

        static int Sell(Site site, string name, string batch, int qty, int salesId = 0)
        {
            site.Open(Sales);
            site.Call(Sales, "AddRow", new { RowIndex = -1 });
            // The item is chosen by its list text, which carries the batch's current stock, so
            // Left is read first, e.g. "Item SI1 # SB1 # 10".
            site.Call(Sales, "GetSalesItemDetail", new { ColName = "ItemName", ColValue = name + " # " + batch + " # " + Left(site, name, batch), RowIndex = 0 });
            site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = qty.ToString(), RowIndex = 0 });
            return SaveSale(site, salesId);
        }

        /// <summary>
        /// LedgerID 0 with Detail "walk-in" makes a sale with no customer ledger; the sales test
        /// expects IGST for it.
        /// </summary>
        static int SaveSale(Site site, int id) =>
            (int)site.Call(Sales, "SaveSales", new { bobj = new { SalesID = id, SalesDate = Today, InvoiceDate = Today, VoucherNo = "S-" + id, LedgerID = 0,
                CompanyID = 1, SubTotal = 10m, NetAmount = 10m, Detail = "walk-in" } })["MsgID"];

        [Test]
        public void OpeningStockSavedListedAndExtended()
        {
            var site = new Site();
            var item = NewItem(site);
            site.Open(Opening);
            // With no opening saved yet, GetItemDetail still returns the item itself.
            Assert.AreEqual(item.code, (string)site.Call(Opening, "GetItemDetail", new { ItemID = item.id })["ItemCode"], "no opening yet: the item");
            // Saving with an empty grid is refused with "Blank Table".
            Assert.AreEqual("Blank Table", (string)site.Call(Opening, "SaveOpening", new { obj = new { OpeningID = 0, Dated = Today, ItemID = item.id, CompanyID = 1 } })["Msg"]);
            site.Call(Opening, "GetDetail", new { RowIndex = 0, ItemID = item.id, Batch = "OB1", mfg = "01/26", Exp = "12/28", Qty = 10, Deal = 2, Free = 0, NetQty = 12, Rate = 5m, Total = 50m });
            // GetBatch answers 1 for a batch already in the grid and 0 otherwise.
            Assert.AreEqual(1, (int)site.Call(Opening, "GetBatch", new { batch = "OB1" }), "batch already in the grid");
            // GetDetail returns the whole grid, two rows once OB2 is added.
            Assert.AreEqual(2, site.Call(Opening, "GetDetail", new { RowIndex = 1, ItemID = item.id, Batch = "OB2", mfg = "02/26", Exp = "01/29", Qty = 5, Deal = 0, Free = 0, NetQty = 5, Rate = 5m, Total = 25m }).Count());
            var saved = site.Call(Opening, "SaveOpening", new { obj = new { OpeningID = 0, Dated = Today, ItemID = item.id, CompanyID = 1 } });
            Assert.AreEqual("Save Successfully", (string)saved["Msg"]);
            int openingId = (int)saved["MsgID"];
            Assert.IsTrue(site.Call(Opening, "GetOpeningList").Any(o => (int)o["OpeningID"] == openingId && (int)o["ItemID"] == item.id));
            // Stock counts the net quantity: Qty 10 + Deal 2 = 12.
            Assert.AreEqual(12, Left(site, item.name, "OB1"));
            Assert.AreEqual(5, Left(site, item.name, "OB2"));

            // the item's opening comes back with its batches; a new batch is added to it
            JToken back = site.Call(Opening, "GetItemDetail", new { ItemID = item.id });
            Assert.AreEqual(openingId, (int)back["OpeningID"]);
            Assert.AreEqual("12/28", (string)back["Item"][0]["expDate"]);
            Assert.AreEqual(12m, (decimal)back["Item"][0]["TotalQty"], "the batch's net quantity, not its amount");
            // Batches reloaded from the saved opening are not reported as already in the grid.
            Assert.AreEqual(0, (int)site.Call(Opening, "GetBatch", new { batch = "OB1" }), "saved batches are not new ones");
            // RowIndex 2 follows the two rows GetItemDetail loaded back.
            site.Call(Opening, "GetDetail", new { RowIndex = 2, ItemID = item.id, Batch = "OB3", mfg = "03/26", Exp = "03/29", Qty = 7, Deal = 0, Free = 0, NetQty = 7, Rate = 5m, Total = 35m });
            Assert.AreEqual("Update Successfully", (string)site.Call(Opening, "SaveOpening", new { obj = new { OpeningID = openingId, Dated = Today, ItemID = item.id, CompanyID = 1 } })["Msg"]);
            // After the update OB1 stays at 12, not 24.
            Assert.AreEqual(12, Left(site, item.name, "OB1"), "saved batches are not counted twice");
            Assert.AreEqual(7, Left(site, item.name, "OB3"));
        }

        [Test]
        public void PurchaseOrderSavedListedLoadedChangedAndCancelled()
        {
            var site = new Site();
            var a = NewItem(site); var b = NewItem(site);
            site.Open(PO);
            // The order number ends with the financial-year tag of session 1.
            string orderNo = (string)site.Call(PO, "GetOrderNumber", new { ID = 1 })["Msg"];
            StringAssert.EndsWith(Site.Sql("SELECT FYearTag FROM tbSession WHERE SessionID = 1").Rows[0][0].ToString(), orderNo);
            site.Call(PO, "AddRow", new { RowIndex = -1 });
            Assert.AreEqual(a.name, (string)site.Call(PO, "GetItemDetail", new { ColName = "ItemCode", ColValue = a.code, RowIndex = 0 })["ItemName"]);
            site.Call(PO, "ModifyItemDetails", new { ColName = "Qty", ColValue = "10", RowIndex = 0 });
            // RowIndex 0 adds a row after the first; -1 adds the first row of an empty grid.
            site.Call(PO, "AddRow", new { RowIndex = 0 });
            site.Call(PO, "GetItemDetail", new { ColName = "ItemCode", ColValue = b.code, RowIndex = 1 });
            // The same item in a second row is refused, so row 1 keeps b.
            Assert.AreEqual("Already Exist !", (string)site.Call(PO, "GetItemDetail", new { ColName = "ItemCode", ColValue = a.code, RowIndex = 1 }));
            site.Call(PO, "ModifyItemDetails", new { ColName = "Qty", ColValue = "4", RowIndex = 1 });
            int po1 = (int)site.Call(PO, "SaveOrder", new { obj = new { POID = 0, CompanyID = 1, OrderNo = orderNo, PODate = Today, LedgerId = 1 } })["MsgID"];
            Assert.Greater(po1, 0);
            // Clears the grid so the second order holds only b.
            site.Call(PO, "EmptyRecord");
            site.Call(PO, "AddRow", new { RowIndex = -1 });
            site.Call(PO, "GetItemDetail", new { ColName = "ItemCode", ColValue = b.code, RowIndex = 0 });
            // The "X" prefix keeps the second order's number apart from the first's.
            int po2 = (int)site.Call(PO, "SaveOrder", new { obj = new { POID = 0, CompanyID = 1, OrderNo = "X" + orderNo, PODate = Today, LedgerId = 1 } })["MsgID"];

            var list = site.Call(PO, "GetOrderListByDate", Range);
            // Ledger 1 is listed under its name.
            Assert.AreEqual("General Supplier", (string)list.Single(o => (int)o["POID"] == po1)["Vendor"]);
            JToken got = site.Call(PO, "GetPurchaseByID", new { POID = po1 });
            Assert.AreEqual(2, got["Item"].Count());
            Assert.AreEqual(70m, (decimal)got["Item"][0]["TotalAmount"], "10 x the purchase rate 7");
            // GetPurchaseByID loaded po1 into the grid; removing row 1 leaves only a, which the
            // update saves.
            Assert.AreEqual("1", (string)site.Call(PO, "DeleteRow", new { RowIndex = 1 }));
            Assert.AreEqual("Update Successfully", (string)site.Call(PO, "SaveOrder", new { obj = new { POID = po1, CompanyID = 1, OrderNo = orderNo, PODate = Today, LedgerId = 1 } })["Msg"]);
            Assert.AreEqual(1, site.Call(PO, "GetPurchaseByID", new { POID = po1 })["Item"].Count());
            Assert.IsTrue((bool)site.Call(PO, "DeletePurchaseOrder", new { POID = po2.ToString() }));
            Assert.IsFalse(site.Call(PO, "GetOrderListByDate", Range).Any(o => (int)o["POID"] == po2));
            // the order loads into a purchase with its GST
            site.Open(Purchase);
            site.Call(Purchase, "Getvendorstate", new { ID = 1 });
            // Getvendorstate runs first, as on the purchase screen, before the order is loaded as
            // a purchase.
            JToken p = site.Call(Purchase, "GetPurchaseOrderByID", new { POID = po1 });
            Assert.AreEqual(10, (int)p["PurchaseItemList"][0]["Qty"]);
            // 70 × 6% CGST = 4.2.
            Assert.AreEqual(4.2m, (decimal)p["PurchaseItemList"][0]["CGSTAmt"]);
        }

        [Test]
        public void PurchaseSavedListedChangedAndCancelled()
        {
            var site = new Site();
            var item = NewItem(site);
            site.Open(Purchase);
            StringAssert.StartsWith("P/", (string)site.Call(Purchase, "GetOrderNumber", new { ID = 1 })["Msg"]);
            JToken vendor = site.Call(Purchase, "Getvendorstate", new { ID = 1 });
            Assert.AreEqual(1, (int)vendor["MsgID"], "vendor in the owner's state");
            site.Call(Purchase, "AddRow", new { RowIndex = -1 });
            JToken row = site.Call(Purchase, "GetPurchaseItemDetail", new { ColName = "ItemCode", ColValue = item.code, RowIndex = 0 });
            Assert.AreEqual("3004", (string)row["HSN"]);
            site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Batch", ColValue = "PB1", RowIndex = 0 });
            JToken grid = site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "20", RowIndex = 0 });
            // 20 units give an amount of 200, i.e. 10 a unit, and 12% of 200 is 24.
            Assert.AreEqual(200m, (decimal)grid[0]["Amount"]);
            Assert.AreEqual(24m, (decimal)grid[0]["Total"], "CGST 6% + SGST 6%");
            // GetGSTDetail sums the grid's tax per HSN; one row gives the same 24.
            Assert.AreEqual(24m, (decimal)site.Call(Purchase, "GetGSTDetail", new { RowIndex = 0 })[0]["Total"]);
            site.Call(Purchase, "AddRow", new { RowIndex = 0 });
            site.Call(Purchase, "GetPurchaseItemDetail", new { ColName = "ItemCode", ColValue = item.code, RowIndex = 1 });
            // The same item and batch in a second row is refused when the batch is entered; that
            // row is then deleted before saving.
            Assert.AreEqual("Already Exist !", (string)site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Batch", ColValue = "PB1", RowIndex = 1 }));
            site.Call(Purchase, "DeleteRow", new { RowIndex = 1 });
            int p1 = SavePurchase(site, 0);
            Assert.AreEqual(20, Left(site, item.name, "PB1"));
            int p2 = Buy(site, item.code, "PB2", 8);
            Assert.AreEqual(8, Left(site, item.name, "PB2"));

            Assert.IsTrue(site.Call(Purchase, "GetPurchaseListByDate", Range).Any(p => (int)p["purchaseID"] == p1));
            // Loads p1 into the grid, so the next Modify call changes the saved row.
            JToken got = site.Call(Purchase, "GetPurchaseByID", new { PurchaseID = p1 });
            Assert.AreEqual(Today, (string)got["purchaseDate"]);
            Assert.AreEqual(20, (int)got["PurchaseItemList"][0]["NetQty"]);
            site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "25", RowIndex = 0 });
            Assert.AreEqual(p1, SavePurchase(site, p1));
            // The stock becomes 25, not 20 + 25.
            Assert.AreEqual(25, Left(site, item.name, "PB1"), "the changed purchase replaces its quantity");

            Assert.AreEqual(1, (int)site.Call(Purchase, "CancelPurchase", new { PurchaseID = p2 })["MsgID"]);
            // Left gives 0 once the batch is no longer listed.
            Assert.AreEqual(0, Left(site, item.name, "PB2"));
            Assert.IsFalse(site.Call(Purchase, "GetPurchaseListByDate", Range).Any(p => (int)p["purchaseID"] == p2));
        }

        [Test]
        public void ReloadedPurchaseAndSaleKeepTheirGstByHsn()
        {
            var site = new Site();
            // A second HSN at 2.5% + 2.5% (5% IGST); MAX(HSNID) below picks it for the second
            // item.
            Site.Sql("INSERT INTO tbHSNMaster (HSN, SName, SGST, CGST, IGST) VALUES ('" + Site.Unique("H") + "', 'Second', 2.5, 2.5, 5)");
            var items = new[] { NewItem(site), NewItem(site, Convert.ToInt32(Site.Sql("SELECT MAX(HSNID) FROM tbHSNMaster").Rows[0][0])) };
            site.Open(Purchase);
            site.Call(Purchase, "Getvendorstate", new { ID = 1 });
            for (int row = 0; row < 2; row++)
            {
                // RowIndex is -1 for the first row and 0 for the second.
                site.Call(Purchase, "AddRow", new { RowIndex = row - 1 });
                site.Call(Purchase, "GetPurchaseItemDetail", new { ColName = "ItemCode", ColValue = items[row].code, RowIndex = row });
                // Both items use batch GB; the duplicate check is per item, so this is accepted.
                site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Batch", ColValue = "GB", RowIndex = row });
                site.Call(Purchase, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "10", RowIndex = row });
            }
            int purchase = SavePurchase(site, 0);
            // Reloading first makes the GST summary come from the saved purchase.
            site.Call(Purchase, "GetPurchaseByID", new { PurchaseID = purchase });
            // Each row is 10 × 10 = 100: 12% gives 12 and 5% gives 5.
            CollectionAssert.AreEqual(new[] { 12m, 5m }, site.Call(Purchase, "GetGSTDetail", new { RowIndex = 0 }).Select(h => (decimal)h["Total"]), "100 at 6 % + 6 %, 100 at 2.5 % + 2.5 %");

            site.Open(Sales);
            for (int row = 0; row < 2; row++)
            {
                site.Call(Sales, "AddRow", new { RowIndex = row - 1 });
                // GB has 10 left for each item from the purchase.
                site.Call(Sales, "GetSalesItemDetail", new { ColName = "ItemName", ColValue = items[row].name + " # GB # 10", RowIndex = row });
                site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "2", RowIndex = row });
            }
            int sale = SaveSale(site, 0);
            site.Call(Sales, "GetSalesByID", new { SalesID = sale });
            // Each row is 2 × 9 = 18: 12% gives 2.16 and 5% gives 0.9.
            CollectionAssert.AreEqual(new[] { 2.16m, 0.9m }, site.Call(Sales, "GetGSTDetail", new { RowIndex = 0 }).Select(h => (decimal)h["Total"]), "18 at 12 %, 18 at 5 %");
        }

        [Test]
        public void PurchaseReturnHeldToThePurchaseAndTheStock()
        {
            var site = new Site();
            var item = NewItem(site);
            int purchase = Buy(site, item.code, "RB1", 20);
            site.Open(PR);
            StringAssert.StartsWith("PR/", (string)site.Call(PR, "GetOrderNumber", new { ID = 1 })["Msg"]);
            // A purchase loaded for return starts each row at 0.
            Assert.AreEqual(0, (int)site.Call(PR, "GetPurchaseByID", new { PurchaseID = purchase })["PurchaseItemList"][0]["Qty"]);
            // 500 is capped at the 20 bought.
            Assert.AreEqual(20, (int)site.Call(PR, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "500", RowIndex = 0 })[0]["Qty"], "held to the purchase");
            Assert.AreEqual(5, (int)site.Call(PR, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "5", RowIndex = 0 })[0]["NetQty"]);
            // Reused for both returns; PRID 0 makes each a new return.
            object ret = new { PRID = 0, purchaseID = purchase, PRDate = Today, InvoiceDate = Today, VoucherNo = "PR-1", BillNo = "B", LedgerID = 1, CompanyID = 1, SubTotal = 50m, NetAmount = 50m };
            int pr1 = (int)site.Call(PR, "SavePurchaseReturn", new { bobj = ret })["MsgID"];
            // 20 - 5 returned = 15.
            Assert.AreEqual(15, Left(site, item.name, "RB1"));

            site.Call(PR, "GetPurchaseByID", new { PurchaseID = purchase });
            // After the first return only 15 remain returnable, so 100 is capped at 15.
            Assert.AreEqual(15, (int)site.Call(PR, "ModifyPurchaseItemDetails", new { ColName = "Qty", ColValue = "100", RowIndex = 0 })[0]["Qty"], "what is not yet returned");
            int pr2 = (int)site.Call(PR, "SavePurchaseReturn", new { bobj = ret })["MsgID"];
            Assert.AreEqual(0, Left(site, item.name, "RB1"));

            var list = site.Call(PR, "GetPurchaseReturnListByDate", Range);
            Assert.IsTrue(list.Any(r => (int)r["PRID"] == pr1) && list.Any(r => (int)r["PRID"] == pr2));
            JToken got = site.Call(PR, "GetPurchaseReturnByID", new { PRID = pr1 });
            Assert.AreEqual(purchase, (int)got["purchaseID"]);
            Assert.AreEqual(5, (int)got["PurchaseItemList"][0]["NetQty"]);
            Assert.AreEqual(1, (int)site.Call(PR, "CancelPurchaseReturn", new { PRID = pr2 })["MsgID"]);
            // Cancelling the second return puts its 15 back.
            Assert.AreEqual(15, Left(site, item.name, "RB1"));
        }

        [Test]
        public void SaleHeldToTheStockSavedChangedAndCancelled()
        {
            var site = new Site();
            var item = NewItem(site);
            AddOpening(site, item.id, "SB1", 10);
            site.Open(Sales);
            StringAssert.StartsWith("S/", (string)site.Call(Sales, "GetOrderNumber", new { ID = 1 })["Msg"]);
            // The opening just saved gives SB1 as the item's only batch.
            CollectionAssert.AreEqual(new[] { "SB1" }, site.Call(Sales, "SalesBatchList", new { ItemID = item.id }).Select(t => (string)t));
            site.Call(Sales, "AddRow", new { RowIndex = -1 });
            JToken row = site.Call(Sales, "GetSalesItemDetail", new { ColName = "ItemName", ColValue = item.name + " # SB1 # 10", RowIndex = 0 });
            // The sale rate is the item's SRate of 9.
            Assert.AreEqual(9m, (decimal)row["Rate"]);
            site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "3", RowIndex = 0 });
            // 50 is capped at the 10 in stock.
            Assert.AreEqual(10, (int)site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "50", RowIndex = 0 })[0]["Qty"], "held to the stock");
            JToken grid = site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "4", RowIndex = 0 });
            Assert.AreEqual(36m, (decimal)grid[0]["Amount"]);
            // 36 × 12% = 4.32.
            Assert.AreEqual(4.32m, (decimal)site.Call(Sales, "GetGSTDetail", new { RowIndex = 0 })[0]["Total"], "12% IGST: no customer state");
            int s1 = SaveSale(site, 0);
            // 10 - 4 sold = 6.
            Assert.AreEqual(6, Left(site, item.name, "SB1"));

            Assert.IsTrue(site.Call(Sales, "GetSalesListByDate", Range).Any(s => (int)s["SalesID"] == s1));
            JToken got = site.Call(Sales, "GetSalesByID", new { SalesID = s1 });
            Assert.AreEqual(4, (int)got["SalesItemList"][0]["Qty"]);
            Assert.AreEqual("walk-in", (string)got["Detail"]);
            site.Call(Sales, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "6", RowIndex = 0 });
            Assert.AreEqual(s1, SaveSale(site, s1));
            // The changed sale of 6 leaves 10 - 6 = 4, not 6 - 6.
            Assert.AreEqual(4, Left(site, item.name, "SB1"), "the changed sale replaces its quantity");

            int s2 = Sell(site, item.name, "SB1", 1);
            Assert.AreEqual(3, Left(site, item.name, "SB1"));
            // Cancelling s2 puts its one unit back: 3 + 1 = 4.
            Assert.AreEqual(1, (int)site.Call(Sales, "CancelSales", new { SalesID = s2 })["MsgID"]);
            Assert.AreEqual(4, Left(site, item.name, "SB1"));
            // An unknown UHID comes back with PID 0.
            Assert.AreEqual(0, (int)site.Call(Sales, "GetPatientByUHID", new { UHID = "NO-SUCH" })["PID"]);

            // a prescription (setup: OPD's tables) is offered as an order and loads its items
            string uhid = Site.Unique("UH");
            Site.Sql("INSERT INTO tbPatient (PRN, PatientName, StateID) VALUES ('" + uhid + "', 'Pres " + uhid + "', 1)");
            // MAX(PID) picks the patient just inserted; the medicine text begins with the item's
            // name.
            Site.Sql("INSERT INTO tbOPDPrescription (PID, UHID, OPDID, Dated, Medicine) SELECT MAX(PID), '" + uhid + "', 0, NOW(), '" + item.name + " 1-0-1' FROM tbPatient");
            // The prescription is listed among the orders under its patient's name.
            int pres = (int)site.Call(Sales, "GetOrderListByDate", Range).First(o => (string)o["PatientName"] == "Pres " + uhid)["ID"];
            JToken order = site.Call(Sales, "GetPresByID", new { POID = pres });
            Assert.AreEqual(uhid, (string)order["UHID"]);
            Assert.AreEqual(item.code, (string)order["SalesItemList"][0]["ItemCode"]);
        }

        [Test]
        public void SalesReturnHeldToTheSaleAndCancelledWithIt()
        {
            var site = new Site();
            var item = NewItem(site);
            AddOpening(site, item.id, "TB1", 10);
            // Selling 4 from the opening of 10 leaves 6.
            int sale = Sell(site, item.name, "TB1", 4);
            site.Open(SR);
            Assert.IsTrue(site.Call(SR, "GetSalesListByDate", Range).Any(s => (int)s["SalesID"] == sale));
            Assert.AreEqual(4, (int)site.Call(SR, "GetSalesByID", new { SalesID = sale })["SalesItemList"][0]["Qty"]);
            // 9 is capped at the 4 sold.
            Assert.AreEqual(4, (int)site.Call(SR, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "9", RowIndex = 0 })[0]["Qty"], "held to the sale");
            Assert.AreEqual(3, (int)site.Call(SR, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "3", RowIndex = 0 })[0]["NetQty"]);
            site.Call(SR, "GetGSTDetail", new { RowIndex = 0 });
            // The second call for the same row still gives 3 × 9 × 12% = 3.24.
            Assert.AreEqual(3.24m, (decimal)site.Call(SR, "GetGSTDetail", new { RowIndex = 0 })[0]["Total"], "a row sent again is counted once");
            // Reused for both returns; SRID 0 makes each a new return.
            object ret = new { SRID = 0, SalesID = sale, SRDate = Today, InvoiceDate = Today, VoucherNo = "SR-1", LedgerID = 0, CompanyID = 1, SubTotal = 27m, NetAmount = 27m };
            JToken saved = site.Call(SR, "SaveSales", new { bobj = ret });
            Assert.AreEqual(Convert.ToInt32(Site.Sql("SELECT MAX(SRID) FROM tbSalesReturn WHERE SalesID = " + sale).Rows[0][0]), (int)saved["MsgID"], "the new return's key");
            Assert.AreEqual("Save Successfully", (string)saved["Msg"], "a new return");
            // 6 + 3 returned = 9.
            Assert.AreEqual(9, Left(site, item.name, "TB1"));

            Assert.AreEqual(1, (int)site.Call(SR, "GetSalesByID", new { SalesID = sale })["SalesItemList"][0]["Qty"], "the sale offered again: what is not yet returned");
            // 2 is capped at the 1 left to return (4 - 3).
            Assert.AreEqual(1, (int)site.Call(SR, "ModifySalesItemDetails", new { ColName = "Qty", ColValue = "2", RowIndex = 0 })[0]["Qty"], "what is not yet returned");
            site.Call(SR, "SaveSales", new { bobj = ret });
            Assert.AreEqual(10, Left(site, item.name, "TB1"));
            Assert.AreEqual(2, Convert.ToInt32(Site.Sql("SELECT COUNT(*) FROM tbSalesReturn WHERE SalesID = " + sale).Rows[0][0]));

            // Cancelling from the return screen undoes the sale of 4 and both returns of 4 in all,
            // so the batch stays at 10.
            Assert.AreEqual(1, (int)site.Call(SR, "CancelSales", new { SalesID = sale })["MsgID"]);
            Assert.AreEqual(10, Left(site, item.name, "TB1"), "the sale and its returns are undone");
            Assert.IsFalse(site.Call(SR, "GetSalesListByDate", Range).Any(s => (int)s["SalesID"] == sale));
        }
    }
}

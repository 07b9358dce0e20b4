/*
 * Code-behind for an opening-stock entry page whose static web methods share one per-user grid
 * list kept in session under "BOItemList". Page_Load sets the page title, reads the form ID from
 * the query string, sends users without browse rights to the default page, and empties the grid
 * list on first load. GetItemDetail fills that list from an existing opening record for the chosen
 * item, or empties it. GetDetail and GridStructure insert new rows, GetBatch searches them and
 * Refresh clears them. SaveOpening must come after rows exist, because it saves the posted header
 * together with the session rows and answers "Blank Table" when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Common;

namespace ObneLix.Pages.Transaction
{
    public partial class Opening : PageBase
    {
        /// <summary>
        /// Reassigned from the master page on every load, so it never carries over between
        /// requests.
        /// </summary>
        private ScriptManager ScriptManager;

        /// <summary>
        /// Kept in ViewState so the value travels with postbacks; it reads as 0 until the first
        /// assignment.
        /// </summary>
        int LoginID
        {
            get
            {
                if (this.ViewState["LoginID"] != null)
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                this.ViewState["LoginID"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;

            this.Master.SetPageTitle("Opening Stock");
            Message.ShowMessage(this.Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;

            // A missing ID parameter makes ToString throw, and a non-numeric one makes
            // Convert.ToInt16 throw.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            // Response.Redirect(string) ends the response, so a redirected request never reaches
            // the session reset below.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {
                // Only a fresh visit drops rows left from earlier work; postbacks keep the grid
                // being built.
                HttpContext.Current.Session["BOItemList"] = null;
            }
        }

        #region Webmethods

        //Bind Combobox
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            //Check session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            //ItemName ComboBox
            if (BindFor == "ddlItemName")
            {
                // A placeholder with ID 0 is put at index 0, so the item list starts with
                // "--Select--" ahead of the loaded items.
                BOItem oBOItem = new BOItem();
                oBOItem.ItemID = 0;
                oBOItem.ItemName = "--Select--";
                BLItem oBLItem = new BLItem();
                BOItemList Item = oBLItem.GetObjectList(0);
                Item.Insert(0, oBOItem);
                return Item;
            }
            else if (BindFor == "ddlCompany")
            {
                BLCompanyMaster oBLMater = new BLCompanyMaster();
                //Company COMBOBOX
                BOCompanyMaster oBOCompanyMaster = new BOCompanyMaster(); ;
                oBOCompanyMaster.CompanyID = 0;
                oBOCompanyMaster.CompanyType = "--Select--";
                // The company list is returned exactly as GetObjectList(1) gives it.
                BOCompanyMasterList oBOCompanyMasterList = oBLMater.GetObjectList(1);
                return oBOCompanyMasterList;
            }

            // Any other BindFor value yields null.
            return null;
        }

        // Get Item Detail
        [WebMethod]
        public static object GetItemDetail(int ItemID)
        {
            //Check session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            // ItemID 0, the placeholder entry, returns null and leaves the session list unchanged.
            if (ItemID != 0)
            {


                // Fetches the OpeningID of an opening-stock row for this item that is neither
                // locked nor deleted.
                string narr = GlobalMethods.GetColumnValue("tbOpeningStock", "OpeningID", " Islock=0 and IsDeleted=0 and ItemID=" + ItemID);
                int narrVal;

                // When the lookup returns an empty or non-numeric value, TryParse leaves narrVal
                // at 0 and the item branch below is taken.
                int.TryParse(narr, out narrVal);

                if (narrVal > 0)
                {
                    BLOpeningStock oBLItem = new BLOpeningStock();
                    BOOpeningStock oBOItem = (BOOpeningStock)oBLItem.GetObject(narrVal);
                    // The rows of the existing record become the grid list, so later adds and the
                    // save work on them.
                    HttpContext.Current.Session["BOItemList"] = oBOItem.Item;
                    return oBOItem;
                }
                else
                {
                    BLItem oBLItem = new BLItem();
                    BOItem oBOItem = (BOItem)oBLItem.GetObject(ItemID);
                    // With no open record for the item, the grid starts empty.
                    HttpContext.Current.Session["BOItemList"] = null;
                    return oBOItem;
                }
            }
            return null;
        }

        // Get Batch
        [WebMethod]
        public static object GetBatch(string batch)
        {
            // The result is 0 when no row is found and 1 when the session list holds a row with
            // this exact batch text and SaltID of 0 or less.
            int MRP = 0; 
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            List<BOItem> items = (List<BOItem>)HttpContext.Current.Session["BOItemList"];
            if (items != null)
            {
                // Rows added through GetDetail carry SaltID 0, so they always count in this
                // search.
                var obj = items.Find(x => x.SaltID <= 0 &&  x.ApplyBatch == batch);
                if (obj != null)
                {
                    return MRP=1;
                }
                else
                { 
                  return MRP;
                }
            }
            return MRP;
        }


        //GridStructure For Add Button
        [WebMethod]
        public static List<BOItem> GetDetail(int RowIndex, int ItemID, string Batch, string mfg, string Exp, int Qty, int Deal, int Free, int NetQty, decimal Rate, decimal Total)
        {
            //Check session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            // The row shows Index RowIndex+1 and is placed at position RowIndex, because
            // GridStructure adds one to the RowIndex-1 it receives; for example, RowIndex 2 on a
            // five-row list inserts at position 2 with Index 3.
            GridStructure(new BOItem()
            {
                ItemID = ItemID,
                Index = RowIndex + 1,
                ApplyBatch = Batch,
                mfgDate = mfg,
                expDate = Exp,
                qty = Qty,
                Deal = Deal,
                Free = Free,
                TotalQty = NetQty,
                MRP = Rate,
                TotalAmount = Total,
                SaltID = 0,
            }, RowIndex - 1);
            {
                // Returns the whole updated list so the client can redraw the grid.
                return (List<BOItem>)HttpContext.Current.Session["BOItemList"];
            }
        }


        // Grtid Structure 
        [WebMethod]
        public static void GridStructure(BOItem oBOItem, int rowindex = 0)
        {
            List<BOItem> items = (List<BOItem>)HttpContext.Current.Session["BOItemList"];
            if (items == null)
            {
                items = new List<BOItem>();
            }           
            // A null item still writes the list back, which may be a newly created empty list.
            if (oBOItem != null)
            {
                // Out-of-range positions append instead of throwing; for example, rowindex 10 on
                // three rows gives insertAt 11, which is cut back to 3.
                int insertAt = rowindex + 1;
                if (insertAt < 0 || insertAt > items.Count)
                {
                    insertAt = items.Count;
                }
                items.Insert(insertAt, oBOItem);
            }
            // Needed when a new list was created above; an existing list is the same object that
            // is already in session.
            HttpContext.Current.Session["BOItemList"] = items;
        }

        // Refresh
        [WebMethod]
        public static object Refresh()
        {
            // After clearing the session list, 0 is returned as a plain acknowledgement.
            int MRP = 0;
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            HttpContext.Current.Session["BOItemList"] = null;
            return MRP;
        }


        // Save Data
        [WebMethod]
        public static BOResultMsg SaveOpening(BOOpeningStock obj)
        {
            //Check session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            BOResultMsg oBOResultMsg = new BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A posted OpeningID of 0 or less needs add rights, any other value needs modify
                // rights, both read for the referring page; without the right the result is null.
                if (obj.OpeningID <= 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                List<BOItem> Item = (List<BOItem>)HttpContext.Current.Session["BOItemList"];

                if (Item == null || Item.Count <= 0)
                {
                    oBOResultMsg.MsgID = 0;
                    oBOResultMsg.Msg = "Blank Table";
                    return oBOResultMsg;
                }
                 
                BLOpeningStock oBLBillBooking = new BLOpeningStock();

                BOOpeningStock oBOBillBooking = new BOOpeningStock();
                BOStockIN oBOStockIN = new BOStockIN();

                // The new header object is discarded and the posted one is used, so the fields set
                // below change obj itself.
                oBOBillBooking = obj;


                oBOBillBooking.SessionID = GlobalProperties.UserLogin.SessionID; ;
                oBOBillBooking.LoginID = GlobalProperties.UserLogin.UserID;
                oBOBillBooking.Item = Item;
                // The record carries an empty stock-in object.
                oBOBillBooking.Stock = oBOStockIN;

                // MsgID is whatever SaveData returns.
                oBOResultMsg.MsgID = oBLBillBooking.SaveData(oBOBillBooking);
                // The message is picked from OpeningID as it stands once SaveData has returned.
                if (oBOBillBooking.OpeningID == 0)
                {
                    oBOResultMsg.Msg = "Save Successfully";
                }
                else
                {
                    oBOResultMsg.Msg = "Update Successfully";
                }
                return oBOResultMsg;
            }
            catch (Exception ex)
            {
                // The exception text is logged and also sent back to the client with MsgID 0.
                GlobalMethods.WriteError(ex.Message);
                oBOResultMsg.MsgID = 0;
                oBOResultMsg.Msg = ex.Message;
                return oBOResultMsg;
            }
        }


        /// <summary>
        /// Returns every opening record from GetObjectList(0); on failure it logs the error and
        /// returns an empty list.
        /// </summary>
        [WebMethod]
        public static BOOpeningStockList GetOpeningList()
        {
            //Check session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;

            BOOpeningStockList oBOOpeningStockList = new BOOpeningStockList();

            try
            {
                BLOpeningStock oBLDist = new BLOpeningStock();
                oBOOpeningStockList = oBLDist.GetObjectList(0);
               
                return oBOOpeningStockList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOOpeningStockList;
            }
        }
        #endregion

        /// <summary>
        /// Hides the base Master with a typed cast so the title, message control and script manager
        /// members are reachable; a page under a different master type fails the cast.
        /// </summary>
        public new MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }
    }
}

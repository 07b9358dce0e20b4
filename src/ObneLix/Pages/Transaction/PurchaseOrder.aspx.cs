/*
 * Runs the purchase order entry page and its client-called web methods. Page_Load sets the title,
 * clears the message area, stores the user ID, reads the form ID and sends users without browse
 * rights to the home page. The static methods share one session entry, "BOItemList", which holds
 * the order's line items. AddRow, DeleteRow, GetItemDetail (through CheckItemIDExist and
 * GridStructure) and ModifyItemDetails edit that list, SaveOrder attaches it to the posted order,
 * and GetPurchaseByID loads it from a stored order. Most methods first check the session and
 * return null or false when that check fails.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Linq;

namespace ObneLix.Pages.Transaction
{
    public partial class PurchaseOrder : PageBase
    {

        /// <summary>
        /// Reassigned from the master page on every load, so it is not carried between requests.
        /// </summary>
        private ScriptManager ScriptManager;
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; it reads as 0 until the first
        /// assignment.
        /// </summary>
        int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included. The form ID must come from the "ID" query
        /// parameter: a missing value makes ToString throw, and text that is not a number within
        /// Int16 range makes the conversion throw.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Purchase Order");
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);

            LoginID = Common.GlobalProperties.UserLogin.UserID;
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!this.FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
            // The item list is cleared only on a first visit, so a fresh page starts with no line
            // items while postbacks keep the grid's rows.
            if (!IsPostBack)
            {

                HttpContext.Current.Session["BOItemList"] = null;
            }
        }
        #region Function
        /// <summary>
        /// For "ddlVendor", returns the vendor list with a "--Select--" entry of ID 0 at the front.
        /// For "ddlCompany", returns the company list from GetObjectList(0) as it comes back. Any
        /// other key returns null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            if (BindFor == "ddlVendor")
            {
                Masters.BusinessObjects.BOVendor objBOVendor = new Masters.BusinessObjects.BOVendor();
                objBOVendor.VendorID = 0;
                objBOVendor.VendorName = "--Select--";
                Masters.BusinessLogic.BLVendor objBLVendor = new Masters.BusinessLogic.BLVendor();
                Masters.BusinessObjects.BOVendorList objBOVendorList = objBLVendor.GetObjectList(1);
                // Putting the placeholder at index 0 makes ID 0 the unselected value.
                objBOVendorList.Insert(0, objBOVendor);
                return objBOVendorList;

            }
            else if (BindFor == "ddlCompany")
            {
                Masters.BusinessObjects.BOCompanyMaster objBOCompany = new Masters.BusinessObjects.BOCompanyMaster();
                objBOCompany.CompanyID = 0;
                objBOCompany.CompanyType = "--Select--";
                Masters.BusinessLogic.BLCompanyMaster objBLCompany = new Masters.BusinessLogic.BLCompanyMaster();
                Masters.BusinessObjects.BOCompanyMasterList objBOCompanyList = objBLCompany.GetObjectList(0);
                return objBOCompanyList;
            }

            return null;
        }
        [WebMethod]
        public static Masters.BusinessObjects.BOResultMsg GetOrderNumber(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            Masters.BusinessObjects.BOResultMsg objResult = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                // Reads the highest OrderKey stored for the given company; isnull turns "no orders
                // yet" into 0.
                int OrededrNumber = Convert.ToInt32(Common.GlobalMethods.GetColumnValue("tbpurchaseorder", "isnull(max(OrderKey),0) as OrderNumber", "companyID=" + ID));
                // Int-plus-string concatenation builds the text. With a highest key of 41 the
                // result is "42" followed by FYearTag, and with no orders it is "1" followed by
                // the tag.
                string increasedOrderNumber = OrededrNumber == 0 ? 1 + Common.GlobalProperties.UserLogin.FYearTag : (OrededrNumber + 1) + Common.GlobalProperties.UserLogin.FYearTag;
                objResult.Msg = increasedOrderNumber;
                objResult.MsgID = 1;
                return objResult;
            }
            catch (Exception ex)
            {
                // On failure MsgID is 0 and Msg carries the exception text back to the caller.
                Common.GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }
        /// <summary>
        /// Inserts a blank item just after RowIndex, creating the list if the session has none.
        /// RowIndex -1 inserts at the top. With 3 rows, RowIndex 2 appends at position 3, while
        /// RowIndex 5 makes Insert throw and the method returns "0" with the list unchanged.
        /// </summary>
        [WebMethod]
        public static string AddRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            try
            {
                List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
                if (listoBOItem == null)
                {
                    listoBOItem = new List<Masters.BusinessObjects.BOItem>();
                }
                Masters.BusinessObjects.BOItem oBOItem = new Masters.BusinessObjects.BOItem();
                listoBOItem.Insert(RowIndex + 1, oBOItem);
                HttpContext.Current.Session["BOItemList"] = listoBOItem;
                return "1";
            }
            catch (Exception)
            {
                return "0";

            }

        }
        /// <summary>
        /// Returns every ItemName from GetItemList(1), in table row order.
        /// </summary>
        [WebMethod]
        public static string[] ItemList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            DataTable _dt = new DataTable();
            Masters.BusinessLogic.BLItem objBLItem = new Masters.BusinessLogic.BLItem();
            _dt = objBLItem.GetItemList(1);

            var ItemNames = _dt.Rows.OfType<DataRow>().Select(k => k["ItemName"].ToString());
            return ItemNames.ToArray();
        }
        /// <summary>
        /// Never removes the last remaining row, so the grid always keeps at least one line. There
        /// is no try block here: a missing session list or an out-of-range index throws out to the
        /// caller.
        /// </summary>
        [WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
            if (listoBOItem.Count > 1)
            {
                listoBOItem.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOItemList"] = listoBOItem;
                return "1";
            }
            else
            {
                return "0";
            }

        }
        /// <summary>
        /// Fills row RowIndex with the item whose column ColName equals ColValue. The caller gets
        /// back either a BOItem or the string "Already Exist !".
        /// </summary>
        [WebMethod]
        public static object GetItemDetail(string ColName, string ColValue, int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            Masters.BusinessObjects.BOItem objBOItem = new Masters.BusinessObjects.BOItem();
            List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
            // The session list must already exist and hold RowIndex, otherwise indexing throws.
            objBOItem = listoBOItem[RowIndex];
            // If the row already carries this item code, it is returned unchanged and no lookup is
            // done.
            if (objBOItem.ItemCode != ColValue)
            {
                // Column names are spliced into the SQL text, so only plain identifiers are
                // allowed; anything else returns the row untouched.
                if (!System.Text.RegularExpressions.Regex.IsMatch(ColName ?? "", "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    return objBOItem;
                }
                // Single quotes in the value are doubled so the value stays inside its string
                // literal.
                string query = "SELECT * from tbitem where " + ColName + "='" + (ColValue ?? "").Replace("'", "''") + "' and isdeleted=0 and islock=0";
                DataTable dt = Common.GlobalMethods.GetDataTableByQuery(query);
                // Only the first matching row is used. If no item matches, the current row comes
                // back unchanged.
                if (dt.Rows.Count > 0)
                {
                    // The whole session list is searched, so an item already placed on any row is
                    // rejected.
                    if (!CheckItemIDExist(Convert.ToInt32(dt.Rows[0]["ItemID"])))
                    {
                        // Index is one-based for display; row 0 becomes 1.
                        objBOItem.Index = RowIndex + 1;
                        objBOItem.ItemID = Convert.ToInt32(dt.Rows[0]["ItemID"]);
                        objBOItem.ItemCode = dt.Rows[0]["ItemCode"].ToString();
                        objBOItem.ItemName = dt.Rows[0]["ItemName"].ToString();
                        objBOItem.BoxQty = "0";
                        objBOItem.Deal = 0;
                        objBOItem.TotalQty = 0;
                        // The purchase rate column becomes the row's MRP, which ModifyItemDetails
                        // later multiplies by the quantity.
                        objBOItem.MRP = Convert.ToDecimal(dt.Rows[0]["PRate"].ToString());
                        objBOItem.TotalAmount = 0;
                        // Writes the filled item back into slot RowIndex of the session list.
                        GridStructure(objBOItem, RowIndex);
                        return objBOItem;
                    }
                    else
                    {
                        return "Already Exist !";
                    }

                }
                else
                {
                    return objBOItem;

                }

            }
            else
            {
                return objBOItem;
            }
        }
        /// <summary>
        /// Updates one field of row RowIndex and recomputes the fields that depend on it. For
        /// example, with BoxQty 5, Deal 2 and MRP 10, a "Qty" edit gives TotalQty 7 and TotalAmount
        /// 50, because Deal counts toward quantity but not toward amount. "Netqty" and "Amount"
        /// overwrite their totals directly, and a later Qty, MRP or Deal edit recomputes over them.
        /// An unknown ColName changes nothing and still returns "1", while a failed conversion or
        /// bad index returns "0".
        /// </summary>
        [WebMethod]
        public static string ModifyItemDetails(string ColName, string ColValue, int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            try
            {
                List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
                if (ColName == "MRP")
                {
                    listoBOItem[RowIndex].MRP = Convert.ToDecimal(ColValue);
                    // The amount uses BoxQty only: 5 boxes at 12.50 gives 62.50.
                    listoBOItem[RowIndex].TotalAmount = Convert.ToDecimal((Convert.ToInt32(listoBOItem[RowIndex].BoxQty) * Convert.ToDecimal(listoBOItem[RowIndex].MRP)));

                }
                else if (ColName == "Qty")
                {
                    listoBOItem[RowIndex].BoxQty = ColValue;
                    listoBOItem[RowIndex].TotalQty = (Convert.ToInt32(listoBOItem[RowIndex].BoxQty) + Convert.ToInt32(listoBOItem[RowIndex].Deal));
                    listoBOItem[RowIndex].TotalAmount = Convert.ToDecimal((Convert.ToInt32(listoBOItem[RowIndex].BoxQty) * Convert.ToDecimal(listoBOItem[RowIndex].MRP)));

                }
                else if (ColName == "Deal")
                {
                    // A Deal edit changes the total quantity but leaves TotalAmount as it was.
                    listoBOItem[RowIndex].Deal = Convert.ToInt32(ColValue);
                    listoBOItem[RowIndex].TotalQty = (Convert.ToInt32(listoBOItem[RowIndex].BoxQty) + Convert.ToInt32(listoBOItem[RowIndex].Deal));

                }
                else if (ColName == "Netqty")
                {
                    listoBOItem[RowIndex].TotalQty = Convert.ToInt32(ColValue);

                }
                else if (ColName == "Amount")
                {
                    listoBOItem[RowIndex].TotalAmount = Convert.ToDecimal(ColValue);
                }
                HttpContext.Current.Session["BOItemList"] = listoBOItem;
                return "1";
            }
            catch (Exception)
            {
                return "0";

            }

        }
        /// <summary>
        /// Puts oBOItem at position rowindex, replacing the item already there or appending when
        /// rowindex equals the count. With 3 rows and rowindex 1, the old item 1 is removed and the
        /// new one is inserted in its place. Unlike the other methods, this one does no session
        /// check.
        /// </summary>
        [WebMethod]
        public static void GridStructure(Masters.BusinessObjects.BOItem oBOItem, int rowindex = 0)
        {
            List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
            if (listoBOItem == null)
            {
                listoBOItem = new Masters.BusinessObjects.BOItemList();
            }
            if (listoBOItem != null)
            {
                // When rowindex is past the end nothing is removed, and the Insert that follows
                // throws if rowindex is greater than the count.
                if (listoBOItem.Count > rowindex)
                {
                    listoBOItem.RemoveAt(rowindex);
                }
                listoBOItem.Insert(rowindex, oBOItem);
            }
            HttpContext.Current.Session["BOItemList"] = listoBOItem;
        }
        /// <summary>
        /// Returns true when any row in the session list already has this ItemID. It returns false
        /// when the session check fails or no list exists yet.
        /// </summary>
        [WebMethod]
        public static bool CheckItemIDExist(int ItemID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return false; }
            List<Masters.BusinessObjects.BOItem> listoOrderItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
            if (listoOrderItem != null)
            {
                if (listoOrderItem.Any(w => w.ItemID == ItemID))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Drops the session item list, so the next AddRow or GridStructure call starts a new one.
        /// </summary>
        [WebMethod]
        public static bool EmptyRecord()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return false; }
            try
            {
                HttpContext.Current.Session["BOItemList"] = null;
                return true;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Passes the date strings unchanged to the business layer, together with the login's
        /// SessionID.
        /// </summary>
        [WebMethod]
        public static List<Masters.BusinessObjects.BOPurchaseOrder> GetOrderListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            List<Masters.BusinessObjects.BOPurchaseOrder> listoBOOder = new List<Masters.BusinessObjects.BOPurchaseOrder>();
            Masters.BusinessLogic.BLPurchaseOrder objBLOrder = new Masters.BusinessLogic.BLPurchaseOrder();
            listoBOOder = objBLOrder.GetObjectList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return listoBOOder;
        }
        /// <summary>
        /// Saves the posted order header together with the line items held in session. If no list
        /// exists, Item is set to null.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOResultMsg SaveOrder(Masters.BusinessObjects.BOPurchaseOrder obj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            Masters.BusinessObjects.BOResultMsg objResult = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objFormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // An order with POID of zero or less counts as new and needs add rights; any other
                // needs modify rights. These rights come from the referring page's form, and when
                // they are lacking the result is null.
                if (obj.POID <= 0 ? !objFormAuthority.CanAdd : !objFormAuthority.CanModify)
                    return null;
                Masters.BusinessObjects.BOPurchaseOrder objBOPOrder = new Masters.BusinessObjects.BOPurchaseOrder();
                Masters.BusinessLogic.BLPurchaseOrder objBLPOrder = new Masters.BusinessLogic.BLPurchaseOrder();
                List<Masters.BusinessObjects.BOItem> listoBOItem = (List<Masters.BusinessObjects.BOItem>)HttpContext.Current.Session["BOItemList"];
                // This refers to the posted object itself, so the fields set below are written
                // onto obj.
                objBOPOrder = obj;
                objBOPOrder.Item = listoBOItem;
                objBOPOrder.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                objBOPOrder.LoginID = Common.GlobalProperties.UserLogin.UserID;
                objResult.MsgID = objBLPOrder.SaveData(objBOPOrder);
                // POID is read after SaveData returns, and only a value of exactly 0 gives the
                // "Save" message.
                if (objBOPOrder.POID == 0)
                {
                    objResult.Msg = "Save Successfully";
                }
                else
                {
                    objResult.Msg = "Update Successfully";
                }
                return objResult;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }
        /// <summary>
        /// Loads an order and, when it has line items, makes them the session list so later grid
        /// calls edit them. Without items, the previous session list stays in place.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOPurchaseOrder GetPurchaseByID(int POID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            Masters.BusinessObjects.BOPurchaseOrder objBOPO = new Masters.BusinessObjects.BOPurchaseOrder();
            try
            {
                Masters.BusinessLogic.BLPurchaseOrder objBLOrder = new Masters.BusinessLogic.BLPurchaseOrder();
                objBOPO = objBLOrder.GetPurchaseObject(POID);
                if (objBOPO.Item != null)
                {
                    HttpContext.Current.Session["BOItemList"] = objBOPO.Item;
                }
                // The form ID is the text after the last '=' in the referring URL's query, so
                // "?ID=12" gives "12". A missing referrer or a non-numeric tail throws, which
                // lands in the catch block.
                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();

                Security.BusinessLogic.UserAccess.UserFormAuthority objFormAuthority = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                // Tells the client whether this user may edit the loaded order.
                objBOPO.CanModify = objFormAuthority.CanModify;

                return objBOPO;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                // Returns whatever objBOPO holds at failure time: either the empty object created
                // above or the order already loaded.
                return objBOPO;
            }
        }
        /// <summary>
        /// Looks up the display name for a company or vendor ID and returns "" for any other key.
        /// Because ValueID is an int, the condition holds only digits. On failure the exception
        /// text comes back in place of a name.
        /// </summary>
        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return null; }
            try
            {
                if (ValueFor == "ddlCompany")
                {
                    return Common.GlobalMethods.GetColumnValue("tbcompany", "CName", "CompanyID=" + ValueID);
                }
                else if (ValueFor == "ddlVendor")
                {
                    return Common.GlobalMethods.GetColumnValue("tbVendor ", "VendorName", "VendorID=" + ValueID);
                }
                else
                {
                    return "";
                }
           
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Needs delete rights on the referring page's form. A POID that is not a number throws in
        /// Convert and returns false. Only the reply "Done" from the business layer counts as
        /// success, and only then is the session item list cleared.
        /// </summary>
        [WebMethod]
        public static bool DeletePurchaseOrder(string POID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) { return false; }
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objFormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objFormAuthority.CanDelete)
                    return false;
                Masters.BusinessLogic.BLPurchaseOrder objBLorder = new Masters.BusinessLogic.BLPurchaseOrder();
                string ReturnValue = objBLorder.DeletePurchaseOrder(Convert.ToInt32(POID), Common.GlobalProperties.UserLogin.UserID);
                if (ReturnValue == "Done")
                {
                    HttpContext.Current.Session["BOItemList"] = null;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Hides the base Master with the typed master page so its script manager, title and
        /// message members can be reached. The cast throws if the page runs under a different
        /// master type.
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

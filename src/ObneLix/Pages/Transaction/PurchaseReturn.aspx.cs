/*
 * Serves the AJAX endpoints of a purchase-return page. A purchase or an existing return is loaded
 * into session state ("BOPurchase", "BOPurchaseItemList", "Vendorid"), and later calls read and
 * edit those session objects by row index. Quantity edits are capped at what is still returnable
 * for the purchase and then checked against current stock. Tax amounts use CGST and SGST when the
 * vendor's state matches the owner's state, and IGST otherwise. SavePurchaseReturn attaches the
 * edited session item list to the posted header before saving. EmptyRecord and the first page load
 * clear that state so a new document can start.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Security.BusinessLogic.UserAccess;
using Masters.DataAccessLayer;
using Common;
using Database.DatabaseHelper;
using Database.Common;

namespace ObneLix.Pages.Transaction
{
    public partial class PurchaseReturn : PageBase
    {
        ScriptManager ScriptManager;

        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Kept in ViewState so it survives postbacks; reads as 0 until Page_Load first assigns it.
        /// </summary>
        private int LoginID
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
        /// Runs on every request: it sets up the master page, records the user and form ID, and
        /// redirects users who lack browse rights. Session document state is reset only on the
        /// first GET, so postbacks keep an edit in progress.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Purchase Order");
            Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The request needs an "ID" query-string value; without it, ToString on the null entry
            // throws before the authority check runs.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            if (!IsPostBack)
            {
                HttpContext.Current.Session["BOPurchase"] = null;
                HttpContext.Current.Session["BOPurchaseItemList"] = null;
                HttpContext.Current.Session["BOHSNList"] = null;
            }
        }

        /// <summary>
        /// Returns the data for one client drop-down, picked by control name. Any name that is not
        /// matched returns null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            // The vendor list gets a placeholder entry with VendorID 0 at index 0, so a vendor
            // selection of 0 means nothing has been chosen.
            if (BindFor == "ddlVendor")
            {
                BOVendor boNext = new BOVendor();
                boNext.VendorID = 0;
                boNext.VendorName = "--Select--";

                BLVendor obll = new BLVendor();
                BOVendorList objList = obll.GetObjectList(1);
                objList.Insert(0, boNext);
                return objList;
            }

            else if (BindFor == "ddlCompany")
            {
                BOCompanyMaster boNext = new BOCompanyMaster();
                boNext.CompanyID = 0;
                boNext.CompanyType = "--Select--";

                BLCompanyMaster obll = new BLCompanyMaster();
                BOCompanyMasterList objList = obll.GetObjectList(0);
                return objList;
            }

            else if (BindFor == "ddlPayMode")
            {
                BOComboDetails boNext = new BOComboDetails();
                boNext.ComboItem = "0";
                boNext.ComboItem = "--Select--";
                BOComboDetailsList objList = GlobalMethods.GetComboItemList("Paymode");
                objList.Insert(0, boNext);
                return objList;
            }

            return null;
        }

        /// <summary>
        /// Loads a purchase as the base of a new return. It seeds the session header, vendor and
        /// item list that the row-editing, stock-check and save methods read later.
        /// </summary>
        [WebMethod]
        public static BOPurchase GetPurchaseByID(int PurchaseID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOPurchase bo = new BOPurchase();

            BLPurchase bAL = new BLPurchase();

            bo = bAL.GetObjectPurchaseByID(PurchaseID, "");
            HttpContext.Current.Session["BOPurchase"] = bo;
            HttpContext.Current.Session["Vendorid"] = bo.LedgerID;
            HttpContext.Current.Session["BOPurchaseItemList"] = bo.PurchaseItemList;
            return bo;
        }

        /// <summary>
        /// Loads an existing return into the same session keys used for a purchase. Because of
        /// this, "BOPurchase" can hold a BOPurchaseReturn, which validqty handles with its fallback
        /// cast.
        /// </summary>
        [WebMethod]
        public static BOPurchaseReturn GetPurchaseReturnByID(int PRID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOPurchaseReturn bo = new BOPurchaseReturn();

            BLPurchaseReturn bAL = new BLPurchaseReturn();

            bo = bAL.GetObjectPurchaseByID(PRID);
            HttpContext.Current.Session["BOPurchase"] = bo;
            HttpContext.Current.Session["Vendorid"] = bo.LedgerID;
            HttpContext.Current.Session["BOPurchaseItemList"] = bo.PurchaseItemList;
            return bo;
        }

        /// <summary>
        /// Writes one grid row into the session list at rowindex. An existing row at that index is
        /// replaced; otherwise the row is inserted. Example: with 3 rows, index 1 replaces the
        /// second row and index 3 appends a fourth row. An index above Count makes Insert throw.
        /// </summary>
        [WebMethod]
        public static void GridStructure(BOStockIN objPurchaseitem, int rowindex = 0)
        {
            BOStockINList objPurchaseItemList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            if (objPurchaseItemList == null)
            {
                objPurchaseItemList = new BOStockINList();
            }
            if (objPurchaseItemList != null)
            {
                if (objPurchaseItemList.Count > rowindex)
                {
                    objPurchaseItemList.RemoveAt(rowindex);
                }
                objPurchaseItemList.Insert(rowindex, objPurchaseitem);
            }
            HttpContext.Current.Session["BOPurchaseItemList"] = objPurchaseItemList;
        }

        /// <summary>
        /// Applies one cell edit to the session item row and returns the whole updated list. The
        /// row's dependent values are recomputed depending on the column. Any exception, such as a
        /// missing session list, a bad RowIndex or a non-numeric value, makes the method return
        /// null.
        /// </summary>
        [WebMethod]
        public static object ModifyPurchaseItemDetails(string ColName, string ColValue, int RowIndex)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            object obj;
            try
            {
                BOPurchase objB = (BOPurchase)HttpContext.Current.Session["BOPurchase"];
                BOStockINList objBOPurchaseItemList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
                // Batch is stored as text, and nothing else is recomputed. The Qty and Deal
                // branches read it later when they look up returnable and stock quantities.
                if (ColName == "Batch")
                {
                    objBOPurchaseItemList[RowIndex].Batch = ColValue;
                }

                else if (ColName == "MRP")
                {
                    // Amount = Qty × Rate. Example: Qty 10 at rate 12.50 gives 125.00.
                    objBOPurchaseItemList[RowIndex].Rate = Convert.ToDecimal(ColValue);
                    objBOPurchaseItemList[RowIndex].Amount = Convert.ToInt32(objBOPurchaseItemList[RowIndex].Qty) * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].Rate);
                    // When GSTApply is false (vendor state differs from owner state, or the
                    // session is invalid), only IGSTAmt is recomputed. Otherwise CGSTAmt and
                    // SGSTAmt are recomputed. Example: Amount 125 with CGST 6 gives CGSTAmt 7.50.
                    // Total is then set to the sum of the three tax amounts, and a tax amount that
                    // is not recomputed keeps its earlier value.
                    if (GSTApply(Convert.ToInt32(HttpContext.Current.Session["Vendorid"])) == false)
                    {
                        //IGST
                        if (objBOPurchaseItemList[RowIndex].IGST != 0)
                        {
                            objBOPurchaseItemList[RowIndex].IGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].IGST)) / 100;
                        }

                    }
                    else
                    {
                        //CGST
                        if (objBOPurchaseItemList[RowIndex].CGST != 0)
                        {
                            objBOPurchaseItemList[RowIndex].CGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].CGST)) / 100;
                        }
                        //SGST
                        if (objBOPurchaseItemList[RowIndex].SGST != 0)
                        {
                            objBOPurchaseItemList[RowIndex].SGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].SGST)) / 100;
                        }
                    }
                    //Total
                    objBOPurchaseItemList[RowIndex].Total = objBOPurchaseItemList[RowIndex].IGSTAmt + objBOPurchaseItemList[RowIndex].SGSTAmt + objBOPurchaseItemList[RowIndex].CGSTAmt;
                }
                else if (ColName == "Qty")
                {
                    // Qty and Deal together make up the returned quantity, so the requested total
                    // is the new Qty plus the row's current Deal.
                    int ItemID = objBOPurchaseItemList[RowIndex].ItemID;
                    string Batch = objBOPurchaseItemList[RowIndex].Batch;
                    int Qty = Convert.ToInt32(ColValue) + objBOPurchaseItemList[RowIndex].Deal;
                    // PRExist gives the quantity of this item and batch that can still be returned
                    // against the purchase.
                    string prqty = PRExist(objB.purchaseID, ItemID, Batch, Qty.ToString());
                    // Caps the request at the returnable quantity. Example: returnable 15, entered
                    // Qty 14 and Deal 3 gives requested 17, so Qty becomes 15 − 3 = 12. If Deal
                    // alone is above the limit (Deal 18, limit 15), Qty becomes 0 and Deal drops
                    // to 15.
                    if (Convert.ToInt32(prqty) < Qty)
                    {
                        Qty = Convert.ToInt32(prqty);
                        int qty = Qty - objBOPurchaseItemList[RowIndex].Deal;
                        ColValue = (qty).ToString();
                        if (Convert.ToInt32(ColValue) < 0)
                        {
                            objBOPurchaseItemList[RowIndex].Deal = objBOPurchaseItemList[RowIndex].Deal + Convert.ToInt32(ColValue);
                            ColValue = "0";
                        }
                    }
                    // The capped total must also fit the current stock. If it does not, Qty is
                    // zeroed and the amounts are left as they were.
                    if (validqty(ItemID, Batch, Qty) == false)
                    {
                        objBOPurchaseItemList[RowIndex].Qty = 0;
                    }
                    else
                    {
                        objBOPurchaseItemList[RowIndex].Qty = Convert.ToInt32(ColValue);
                        objBOPurchaseItemList[RowIndex].Amount = Convert.ToInt32(objBOPurchaseItemList[RowIndex].Qty) * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].Rate);
                        objBOPurchaseItemList[RowIndex].NetQty = Convert.ToInt32(objBOPurchaseItemList[RowIndex].Qty) + Convert.ToInt32(objBOPurchaseItemList[RowIndex].Deal);
                        if (GSTApply(Convert.ToInt32(HttpContext.Current.Session["Vendorid"])) == false)
                        {
                            //IGST
                            if (objBOPurchaseItemList[RowIndex].IGST != 0)
                            {
                                objBOPurchaseItemList[RowIndex].IGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].IGST)) / 100;
                            }

                        }
                        else
                        {
                            //CGST
                            if (objBOPurchaseItemList[RowIndex].CGST != 0)
                            {
                                objBOPurchaseItemList[RowIndex].CGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].CGST)) / 100;
                            }
                            //SGST
                            if (objBOPurchaseItemList[RowIndex].SGST != 0)
                            {
                                objBOPurchaseItemList[RowIndex].SGSTAmt = (objBOPurchaseItemList[RowIndex].Amount * Convert.ToDecimal(objBOPurchaseItemList[RowIndex].SGST)) / 100;
                            }
                        }
                        //Total
                        objBOPurchaseItemList[RowIndex].Total = objBOPurchaseItemList[RowIndex].IGSTAmt + objBOPurchaseItemList[RowIndex].SGSTAmt + objBOPurchaseItemList[RowIndex].CGSTAmt;
                    }
                }
                else if (ColName == "Deal")
                {
                    // Mirrors the Qty branch with the roles swapped: the request is the new Deal
                    // plus the current Qty, and any overflow is taken off Qty. A stock failure
                    // also zeroes Qty here, not Deal.
                    int ItemID = objBOPurchaseItemList[RowIndex].ItemID;
                    string Batch = objBOPurchaseItemList[RowIndex].Batch;
                    int Qty = Convert.ToInt32(ColValue) + objBOPurchaseItemList[RowIndex].Qty;
                    string prqty = PRExist(objB.purchaseID, ItemID, Batch, Qty.ToString());
                    if (Convert.ToInt32(prqty) < Qty)
                    {
                        Qty = Convert.ToInt32(prqty);
                        ColValue = (Qty - objBOPurchaseItemList[RowIndex].Qty).ToString();
                        if (Convert.ToInt32(ColValue) < 0)
                        {
                            objBOPurchaseItemList[RowIndex].Qty = objBOPurchaseItemList[RowIndex].Qty + Convert.ToInt32(ColValue);
                            ColValue = "0";
                        }
                    }
                    if (validqty(ItemID, Batch, Qty) == false)
                    {
                        objBOPurchaseItemList[RowIndex].Qty = 0;
                    }
                    else
                    {
                        objBOPurchaseItemList[RowIndex].Deal = Convert.ToInt32(ColValue);
                        objBOPurchaseItemList[RowIndex].NetQty = Convert.ToInt32(objBOPurchaseItemList[RowIndex].Qty) + Convert.ToInt32(objBOPurchaseItemList[RowIndex].Deal);
                    }
                }
                else if (ColName == "Netqty")
                {
                    // NetQty and Amount edits are stored as given, and no other field is
                    // recomputed.
                    objBOPurchaseItemList[RowIndex].NetQty = Convert.ToInt32(ColValue);
                }
                else if (ColName == "Amount")
                {
                    objBOPurchaseItemList[RowIndex].Amount = Convert.ToDecimal(ColValue);
                }
                HttpContext.Current.Session["BOPurchaseItemList"] = objBOPurchaseItemList;
                obj = objBOPurchaseItemList;
            }
            catch (Exception)
            {
                obj = null;
            }
            return obj;
        }

        /// <summary>
        /// Returns the quantity still returnable for an item and batch of a purchase. It takes the
        /// purchase stock-in NetQty (type 'P') and subtracts the NetQty already returned under type
        /// 'PR'. Example: 20 purchased and 5 returned gives "15". The incoming Qty argument is not
        /// read; it is overwritten with the result.
        /// </summary>
        [WebMethod]
        public static string PRExist(int PurchaseID,int itemid, string batch, string Qty)
        {
            // Doubles single quotes so that a batch containing an apostrophe stays inside its SQL
            // string literal.
            string safeBatch = (batch ?? "").Replace("'", "''");
            string PR = GlobalMethods.GetColumnValue("tbstockout", "isnull(sum(NetQty),0)", " transid IN (select PRID from tbpurchasereturn where PurchaseID=" + PurchaseID + ") and transtype='PR' and itemid=" + itemid + " and batch='" + safeBatch + "'");
            string prqty = GlobalMethods.GetColumnValue("tbstockin", "netqty", "  transid IN (select PurchaseID from tbpurchase where PurchaseID=" + PurchaseID + ") and transtype='P' and itemid=" + itemid + " and batch='" + safeBatch + "'");
            Qty = (Convert.ToInt32(prqty) - Convert.ToInt32(PR)).ToString();
            return Qty;
        }

        /// <summary>
        /// Reports whether current stock for the item and batch, in the company of the loaded
        /// document, is at least Qty. Stock is (PQty + Opening) − (SaleQty + SaleReturnQty), summed
        /// over the matching rows. An invalid session returns false.
        /// </summary>
        [WebMethod]
        public static bool validqty(int itemid, string batch, int Qty)
        {
            if (!UserSession.CheckSession())
            {
                return false;
            }
            int compid = 0;
            BOStockINList objBOPurchaseItemList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            // The session header is a BOPurchase after GetPurchaseByID but a BOPurchaseReturn
            // after GetPurchaseReturnByID. A failed cast falls through to the second type to read
            // CompanyID.
            try
            {
                BOPurchase objB = (BOPurchase)HttpContext.Current.Session["BOPurchase"];
                compid = objB.CompanyID;
            }
            catch
            {
                BOPurchaseReturn objPR = (BOPurchaseReturn)HttpContext.Current.Session["BOPurchase"];
                compid = objPR.CompanyID;
            }
            string safeBatch = (batch ?? "").Replace("'", "''");
            string stockqty = GlobalMethods.GetColumnValue("tbcurrentstock", "sum((PQty+Opening)-(SaleQty+SaleReturnQty))", " companyid=" + compid + " and itemid=" + itemid + " and batch='" + safeBatch + "'");
            if (Convert.ToInt32(stockqty) >= Qty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves the posted return header together with the item list edited in session. Returns
        /// null when the session is invalid or the user lacks the needed right. A failed save is
        /// logged and reported as MsgID 0 with the exception text.
        /// </summary>
        [WebMethod]
        public static BOResultMsg SavePurchaseReturn(BOPurchaseReturn bobj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOResultMsg objResult = new BOResultMsg();
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                // A new return (PRID 0) needs add rights and an existing one needs modify rights,
                // both read from the referring page's form authority.
                if (bobj.PRID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;

                BOPurchaseReturn objNext = new BOPurchaseReturn();

                BOStockINList objList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
                // objNext refers to the posted object itself, so the item list, session and login
                // are set directly on bobj before SaveData.
                objNext = bobj;
                objNext.PurchaseItemList = objList;
                objNext.SessionID = GlobalProperties.UserLogin.SessionID;
                objNext.LoginID = GlobalProperties.UserLogin.UserID;
                BLPurchaseReturn objBL = new BLPurchaseReturn();
                objResult.MsgID = objBL.SaveData(objNext);
                if (bobj.purchaseID == 0)
                {
                    objResult.Msg = "Purchase Return Update Successfully";
                }
                else
                {
                    objResult.Msg = "Purchase Return Successfully";
                }
                return objResult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }

        /// <summary>
        /// Clears the document, vendor and vendor-state keys so the next load starts empty.
        /// "CompanyState" is left in place.
        /// </summary>
        [WebMethod]
        public static bool EmptyRecord()
        {
            if (!UserSession.CheckSession())
            {
                return false;
            }
            try
            {
                HttpContext.Current.Session["BOPurchaseItemList"] = null;
                HttpContext.Current.Session["BOPurchase"] = null;
                HttpContext.Current.Session["Vendorid"] = null;
                HttpContext.Current.Session["VendorState"] = null;
                return true;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Order List
        /// </summary>
        [WebMethod]
        public static List<BOPurchaseOrder> GetOrderListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            List<BOPurchaseOrder> objList = new List<BOPurchaseOrder>();
            BLPurchaseOrder obll = new BLPurchaseOrder();
            objList = obll.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Purchase List
        /// </summary>
        [WebMethod]
        public static List<BOPurchase> GetPurchaseListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            List<BOPurchase> objList = new List<BOPurchase>();
            BLPurchase obll = new BLPurchase();
            objList = obll.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        #region Cancel Purchase
        /// <summary>
        /// Cancels a return through a stored procedure, passing the return ID and the current user.
        /// Success gives MsgID 1. Missing modify rights, or any exception from the call, gives
        /// MsgID 0 with the same "Not Done" message.
        /// </summary>
        [WebMethod]
        public static BOResultMsg CancelPurchaseReturn(int PRID)
        {
            string Query = "";
            BOResultMsg objResult = new BOResultMsg();
            ParameterList objpl = new ParameterList();
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (!objAuthority.CanModify)
                {
                    objResult.Msg = "Purchase Return Cancel Not Done";
                    objResult.MsgID = 0;
                    return objResult;
                }
                Query = "[Pharmacy_CancelPurchaseReturn]";
                objpl.Add(new SQLParameter("@PRID", PRID));
                objpl.Add(new SQLParameter("@LoginID", GlobalProperties.UserLogin.UserID));
                ExecuteQuery.ExecuteNonQuery(Query, objpl);
                objResult.Msg = "Purchase Return Cancel Successfully";
                objResult.MsgID = 1;
            }
            catch (Exception)
            {
                objResult.Msg = "Purchase Return Cancel Not Done";
                objResult.MsgID = 0;
            }
            return objResult;
        }
        #endregion

        /// <summary>
        /// Removes one row from the session list but never the last one. Returns "1" when a row was
        /// removed and "0" when only one row remains.
        /// </summary>
        [WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            if(!UserSession.CheckSession())
            {
                return null;
            }
            BOStockINList objL = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            if (objL.Count > 1)
            {
                objL.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOPurchaseItemList"] = objL;
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// Builds the next return number from a pattern stored as three '*'-separated parts. The
        /// prefix and suffix are used as written, and the middle part is a DateTime format string
        /// applied to the current date. Example: a middle part of "yyyy" inserts the current year.
        /// A pattern with fewer than three parts throws, which is reported as MsgID 0.
        /// </summary>
        [WebMethod]
        public static BOResultMsg GetOrderNumber(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            // Caches the owner's state in session; nothing else in this class reads it back.
            HttpContext.Current.Session["CompanyState"] = GlobalMethods.GetColumnValue("tbOwner", "State", "");
            BOResultMsg objResult = new BOResultMsg();
            try
            {
                DLPurchase objData = new DLPurchase();
                string OrderNo = objData.getPurchaseNo(ID, "PR");
                string[] str = OrderNo.Split('*');
                string FirstPrefix = str[0];
                string FinancialYear = DateTime.Now.ToString(str[1]);
                string LastPrefix = str[2];
                objResult.Msg = FirstPrefix + FinancialYear + LastPrefix;
                objResult.MsgID = 1;
                return objResult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }

        /// <summary>
        /// Returns false when any purchase-return row already references this purchase ID, that is,
        /// when GetColumnValue finds a PRID. Returns true otherwise. An invalid session also
        /// returns false.
        /// </summary>
        public static bool PurchaseOrder(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return false;
            }
            string Checkpaymentrcvid = GlobalMethods.GetColumnValue("tbpurchasereturn", "PRID", "purchaseid=" + ID);
            if (Checkpaymentrcvid != "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Purchase Return List
        /// </summary>
        [WebMethod]
        public static List<BOPurchaseReturn> GetPurchaseReturnListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            List<BOPurchaseReturn> objList = new List<BOPurchaseReturn>();
            BLPurchaseReturn obll = new BLPurchaseReturn();
            objList = obll.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Returns "StateName/GSTIN" for the vendor in Msg and stores the vendor's state ID in
        /// session. MsgID follows the same rule as GSTApply: 1 when the vendor's state ID equals
        /// the owner's state, 0 when it differs or a lookup fails.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Getvendorstate(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOResultMsg objResult = new BOResultMsg();
            try
            {
                string VendorGSTIN= "";
                string VendorState = GlobalMethods.GetColumnValue("tbVendor INNER JOIN tbState ON tbVendor.StateID = tbState.stateID", "tbState.StateName", " tbvendor.vendorID=" + ID);
                HttpContext.Current.Session["VendorState"] = GlobalMethods.GetColumnValue("tbVendor", "stateID", "vendorID=" + ID);
                string CompanyState = GlobalMethods.GetColumnValue("tbOwner", "state", "");
                string VendorGSTIN1 = GlobalMethods.GetColumnValue("tbVendor", "GSTIN", "vendorID=" + ID);
                VendorGSTIN = VendorState + "/" + VendorGSTIN1;
                objResult.Msg = VendorGSTIN;
                if (Convert.ToInt32(HttpContext.Current.Session["VendorState"]) != Convert.ToInt32(CompanyState))
                {
                    objResult.MsgID = 0;
                }
                else
                {
                    objResult.MsgID = 1;
                }
                return objResult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }

        /// <summary>
        /// Decides which tax applies. True (same state) selects CGST and SGST in
        /// ModifyPurchaseItemDetails, and false selects IGST. An empty state value makes
        /// Convert.ToInt32 throw, which ModifyPurchaseItemDetails turns into a null result.
        /// </summary>
        public static bool GSTApply(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return false;
            }
            string CompanyState = GlobalMethods.GetColumnValue("tbOwner", "State", "");
            string VendorState = GlobalMethods.GetColumnValue("tbvendor", "StateID", "vendorid=" + ID);
            if (Convert.ToInt32(CompanyState) != Convert.ToInt32(VendorState))
            {
                return false;
            }
            return true;
        }

        [WebMethod]
        public static bool PurchaseReturnExist()
        {
            try
            {
                BOPurchase objB = (BOPurchase)HttpContext.Current.Session["BOPurchase"];
                int PurchaseID = objB.purchaseID;
                // Sums the NetQty of every stock-out row with type 'PR' that belongs to a return
                // against the purchase held in session.
                string PR = GlobalMethods.GetColumnValue("tbstockout", "isnull(sum(NetQty),0)", " transid IN (select PRID from tbpurchasereturn where PurchaseID=" + PurchaseID + ") and transtype='PR'");
                decimal PR1 = Convert.ToDecimal(PR);
                if (PR1 > 0)
                {
                    return true;
                }
                else { return true; }

            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}

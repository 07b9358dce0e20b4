/*
 * Backs a sales-return entry page: Page_Load prepares the page, and static web methods called from
 * client script keep the return's item grid in the session under "BOSalesReturnItemList". A loaded
 * return (GetSalesByID or GetSalesOrderByID) puts its header in "BOSalesReturn" and its lines in
 * that list. Rows are added or replaced through GetSalesItemDetail and GridStructure, edited cell
 * by cell in ModifySalesItemDetails, summarised per HSN by GetGSTDetail and written by SaveSales.
 * "CompanyState" (set by GetOrderNumber) and "CustomerState" (set by Getvendorstate) decide
 * whether tax is split into CGST and SGST or charged as IGST, so those two calls should come
 * before any rate or quantity edit. Returnable quantities come from SRExist, which subtracts
 * earlier returns from what was sold on the sale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace ObneLix.Pages.Transaction
{
    public partial class SalesReturn : PageBase
    {
        #region Form EVENTS

        /// <summary>
        /// Holds the master page's script manager for this request; it is set at the start of every
        /// Page_Load.
        /// </summary>
        private ScriptManager ScriptManager;
        /// <summary>
        /// Runs on every request: it sets the title, clears the master's message area, records the
        /// user and form, checks browse rights and, on a first visit only, empties the session
        /// grids.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Sales Order");

            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);

            // Kept in ViewState, so the value travels with the page across postbacks.
            LoginID = Common.GlobalProperties.UserLogin.UserID;

            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            // A user without browse rights is sent to the home page before the session state below
            // is touched.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
            // Only a fresh visit clears the item grid and the HSN summary, so a return in progress
            // survives postbacks but is not carried into a new visit of the page.
            if (!IsPostBack)
            {
                HttpContext.Current.Session["BOSalesReturnItemList"] = null;
                HttpContext.Current.Session["BOHSNList"] = null;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Typed access to the master page; the cast throws InvalidCastException if the page runs
        /// under any other master.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }
        /// <summary>
        /// Reads 0 when nothing has been stored in ViewState yet.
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
            set { ViewState["LoginID"] = value; }
        }
        #endregion

        #region Service Methods

        /// <summary>
        /// Returns the data source for a drop-down named by BindFor, or null when the session check
        /// fails or the name is not one of the three handled here.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            // Customer list with a "--Select--" entry of PID 0 put first, so the first choice in
            // the list carries no customer.
            if (BindFor == "ddlCustomer")
            {
                Masters.BusinessObjects.BOPatient objfirst = new Masters.BusinessObjects.BOPatient();
                objfirst.PID = 0;
                objfirst.PatientName = "--Select--";
                Masters.BusinessLogic.BLPatient objReg = new Masters.BusinessLogic.BLPatient();
                Masters.BusinessObjects.BOPatientList objList = objReg.GetObjectList();
                objList.Insert(0, objfirst);
                return objList;


            }
            else if (BindFor == "ddlCompany")
            {
                Masters.BusinessObjects.BOCompanyMaster objfirst = new Masters.BusinessObjects.BOCompanyMaster();
                objfirst.CompanyID = 0;
                objfirst.CompanyType = "--Select--";
                Masters.BusinessLogic.BLCompanyMaster objReg = new Masters.BusinessLogic.BLCompanyMaster();
                // The company list is returned as the business layer gives it, with no placeholder
                // added.
                Masters.BusinessObjects.BOCompanyMasterList objList = objReg.GetObjectList(0);
                return objList;
            }
            else if (BindFor == "ddlPayMode")
            {
                Masters.BusinessObjects.BOComboDetails objfirst = new Masters.BusinessObjects.BOComboDetails();
                objfirst.ComboItem = "0";
                objfirst.ComboItem = "--Select--";
                // Payment modes come from the shared combo items stored under "Paymode", with the
                // placeholder row inserted ahead of them.
                Masters.BusinessObjects.BOComboDetailsList objList = Common.GlobalMethods.GetComboItemList("Paymode");
                objList.Insert(0, objfirst);
                return objList;

            }
            // Reached only when BindFor matches none of the handled names.
            return null;
        }

        /// <summary>
        /// Builds the next return number and also stores the owner's state in the session as
        /// "CompanyState", which the tax split in ModifySalesItemDetails compares with
        /// "CustomerState".
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOResultMsg GetOrderNumber(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }

            HttpContext.Current.Session["CompanyState"] = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
            Masters.BusinessObjects.BOResultMsg TObj = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                Masters.DataAccessLayer.DLSales objDl = new Masters.DataAccessLayer.DLSales();

                // The pattern string is expected to hold three '*'-separated parts: a prefix, a
                // DateTime format string and a postfix.
                string sNumber = objDl.getSalesNo(ID, "SR");

                string[] sArr = sNumber.Split('*');
                string sPrefix = sArr[0];
                string sValue = System.DateTime.Now.ToString(sArr[1]);
                string sPostFix = sArr[2];

                TObj.Msg = sPrefix + sValue + sPostFix;
                TObj.MsgID = 1;

                return TObj;

            }
            catch (Exception Ex)
            {

                Common.GlobalMethods.WriteError(Ex.Message);
                TObj.MsgID = 0;
                TObj.Msg = (string)Ex.Message;
                return TObj;
            }
        }
        /// <summary>
        /// Returns the customer's state name, state ID and PRN joined by '/', and sets MsgID to 1
        /// when the customer's state equals the owner's state and to 0 otherwise. MsgID 0 also
        /// comes back from the catch, where Msg then holds the error text.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOResultMsg Getvendorstate(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOResultMsg TObj = new Masters.BusinessObjects.BOResultMsg();

            try
            {

                string Product = Common.GlobalMethods.GetColumnValue("tbPatient INNER JOIN tbState ON tbPatient.StateID = tbState.stateID", "tbState.StateName", " tbPatient.PID="+ID+"");
                // Stored in the session because ModifySalesItemDetails reads "CustomerState" on
                // every rate or quantity change to choose CGST/SGST or IGST.
                HttpContext.Current.Session["CustomerState"] = Common.GlobalMethods.GetColumnValue("tbPatient", "stateID", "PID=" + ID + "");
                string state = Common.GlobalMethods.GetColumnValue("tbOwner", "state", "");
                string GSTIN = Common.GlobalMethods.GetColumnValue("tbPatient", "PRN", "PID=" + ID + "");
                TObj.Msg = Product + "/" + HttpContext.Current.Session["CustomerState"].ToString() + "/" + GSTIN;              
                    // An owner state that is not a number makes Convert.ToInt32 throw, so the
                    // caller gets MsgID 0 with the exception text rather than a state comparison.
                    if (Convert.ToInt32(HttpContext.Current.Session["CustomerState"]) != Convert.ToInt32(state))
                {
                    TObj.MsgID = 0;
                }
                else
                {
                    TObj.MsgID = 1;
                }
                                         
                return TObj;

            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                TObj.MsgID = 0;
                TObj.Msg = (string)Ex.Message;
                return TObj;
            }
        }
        /// <summary>
        /// Inserts an empty row directly after RowIndex in the session grid, creating the grid if
        /// needed. For an empty grid the client passes -1 so the row goes in at position 0. Returns
        /// "1" on success and "0" if the insert throws.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string AddRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            try
            {
                // The same session key is shared by every grid method in this page, so all of them
                // see and change this one list.
                Masters.BusinessObjects.BOStockINList objSalesitemlist = (Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
                if (objSalesitemlist == null)
                {
                    objSalesitemlist = new Masters.BusinessObjects.BOStockINList();
                }
                Masters.BusinessObjects.BOStockIN objpurchaseitem = new Masters.BusinessObjects.BOStockIN();
                objSalesitemlist.Insert(RowIndex + 1, objpurchaseitem);
                HttpContext.Current.Session["BOSalesReturnItemList"] = objSalesitemlist;
                return "1";
            }
            catch (Exception)
            {
                return "0";
            }

        }

        /// <summary>
        /// Offers item choices as "ItemName # Batch # RemainQty" strings; GetSalesItemDetail splits
        /// a chosen string on '#' to get the three parts back.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string[] SalesItemList(int CompanyID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            DataTable dt = new DataTable();
            Masters.BusinessLogic.BLSalesReturn objItem = new Masters.BusinessLogic.BLSalesReturn();
            dt = objItem.GetItemList(1,CompanyID);
            string[] StrItemName = (dt.Rows.OfType<DataRow>().Select(k => k["ItemName"].ToString() + " # " + k["Batch"].ToString() + " # " + k["RemainQty"].ToString())).ToArray();
            return StrItemName;
        }

        /// <summary>
        /// Batch names of one item; the empty string passed as the batch is handed to the business
        /// layer unchanged.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string[] SalesBatchList(int ItemID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            DataTable dt = new DataTable();
            Masters.BusinessLogic.BLSalesReturn objItem = new Masters.BusinessLogic.BLSalesReturn();
            dt = objItem.GetBatchList(ItemID,"");
            string[] StrItemName = (dt.Rows.OfType<DataRow>().Select(k => k["Batch"].ToString())).ToArray();
            return StrItemName;
        }

        /// <summary>
        /// Looks up an item by any tbitem column and writes it into the grid at RowIndex. It
        /// returns the new row, a blank row when the value has no '#' or no item matches, or a
        /// message string when the same item and batch are already in the grid.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object GetSalesItemDetail(string ColName, string ColValue, int RowIndex)
        {
            string batchs = "";
            int Quantity = 0;
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOSalesReturn objSalesitem = new Masters.BusinessObjects.BOSalesReturn();
            Masters.BusinessObjects.BOStockIN objsalesitem = new Masters.BusinessObjects.BOStockIN();
            // For an item picked from SalesItemList, "Tab A # B1 # 40" gives ColValue "Tab A",
            // batch "B1" and quantity 40; Convert.ToInt32 accepts the surrounding spaces.
            if (ColName == "ItemName")
            {
                string[] lists = ColValue.Split('#');
                
                // Text typed without any '#' returns an empty row, and nothing is stored in the
                // session.
                if (lists.Length <= 1)
                {
                    return objsalesitem;
                }

                ColValue = lists[0].Trim().ToString();
                batchs = lists[1].Trim().ToString();
                Quantity = Convert.ToInt32(lists[2]);
               
            }
            else
            {
                ColValue = ColValue; ;
            }
            // The column name is wrapped in brackets with ']' doubled, and the value is quoted
            // with single quotes doubled, so both reach SQL as one identifier and one literal.
            string Query = "SELECT * from tbitem where [" + (ColName ?? "").Replace("]", "]]") + "]='" + (ColValue ?? "").Replace("'", "''") + "'";
            DataTable dtItem = Common.GlobalMethods.GetDataTableByQuery(Query);
            
            if (dtItem.Rows.Count > 0)
            {
                // The same item in the same batch may appear in the grid only once; a repeat gets
                // a message asking the user to raise that row's quantity instead.
                if (!CheckItemIDExist(Convert.ToInt32(dtItem.Rows[0]["ItemID"]), batchs))
                {
                    // The HSN's CGST, SGST and IGST percentages are copied onto the row here;
                    // later tax amounts are computed from these rates, and if no HSN row matches
                    // they keep their default values.
                    objsalesitem.HSNID = Convert.ToInt32(dtItem.Rows[0]["HSNID"].ToString());

                    Query = "SELECT * from tbhsnMaster where HSNID='" + objsalesitem.HSNID + "'";
                    DataTable dtHSN = Common.GlobalMethods.GetDataTableByQuery(Query);
                    if (dtHSN.Rows.Count > 0)
                    {
                        objsalesitem.HSN = dtHSN.Rows[0]["HSN"].ToString();
                        objsalesitem.CGST = Convert.ToDecimal(dtHSN.Rows[0]["CGST"].ToString());
                        objsalesitem.IGST = Convert.ToDecimal(dtHSN.Rows[0]["IGST"].ToString());
                        objsalesitem.SGST = Convert.ToDecimal(dtHSN.Rows[0]["SGST"].ToString());
                    }
                    // Index is one-based for display, while RowIndex stays the zero-based position
                    // in the session list.
                    objsalesitem.Index = RowIndex + 1;
                    objsalesitem.ItemID = Convert.ToInt32(dtItem.Rows[0]["ItemID"]);
                    objsalesitem.ItemCode = dtItem.Rows[0]["ItemCode"].ToString();
                    objsalesitem.ItemName = dtItem.Rows[0]["ItemName"].ToString();
                    // Both manufacturing and expiry dates start as the current month in MM/yy
                    // form.
                    objsalesitem.MfgDate = System.DateTime.Now.ToString("MM/yy");
                    objsalesitem.ExpDate = System.DateTime.Now.ToString("MM/yy");

                    objsalesitem.Batch = batchs;
                    objsalesitem.Qty = Quantity;
                    objsalesitem.Deal = 0;
                    objsalesitem.NetQty = 0;
                    objsalesitem.CGSTAmt = 0;
                    objsalesitem.SGSTAmt = 0;
                    objsalesitem.IGSTAmt = 0;
                    objsalesitem.Total = 0;
                    objsalesitem.NetQty = 0;
                    // The starting rate is the item's SRate; all amounts and tax amounts start at
                    // 0 until a rate or quantity edit recalculates them.
                    objsalesitem.Rate = Convert.ToDecimal(dtItem.Rows[0]["SRate"].ToString());
                    objsalesitem.Amount = 0;
                    // Stores the row in the session grid at RowIndex, replacing whatever row is
                    // already there.
                    GridStructure(objsalesitem, RowIndex);
                    return objsalesitem;
                }
                else
                {
                    // Nothing is stored when this message is returned, so the grid keeps its
                    // earlier rows.
                    return "Already Exist Increase Quantity There !";
                }
               
            }
            // No tbitem row matched: the blank row goes back to the client and is not added to the
            // grid.
            return objsalesitem;
        }

     
        /// <summary>
        /// True when a row in the session grid already has this ItemID and exactly this Batch text
        /// (case-sensitive). It is false when the grid is empty or missing, and also false when the
        /// session check fails.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static bool CheckItemIDExist(int ItemID,string Batch)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return false; }
           Masters.BusinessObjects.BOStockINList objBOSalesitemlist =(Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
            if (objBOSalesitemlist != null)
            {
                if (objBOSalesitemlist.Any(w => w.ItemID == ItemID && w.Batch == Batch))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Puts objSalesitem at rowindex, replacing the existing row there or appending when
        /// rowindex equals the row count. For a grid of 3 rows, index 1 is replaced in place and
        /// index 3 is appended.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static void GridStructure(Masters.BusinessObjects.BOStockIN objSalesitem, int rowindex = 0)
        {
            Masters.BusinessObjects.BOStockINList objBOSalesitemlist =(Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
            if (objBOSalesitemlist == null)
            {
                objBOSalesitemlist = new Masters.BusinessObjects.BOStockINList();
            }
            if (objBOSalesitemlist != null)
            {
                // Removing first and then inserting keeps the grid length unchanged on a replace,
                // so the positions of the other rows do not shift.
                if (objBOSalesitemlist.Count > rowindex)
                {
                    objBOSalesitemlist.RemoveAt(rowindex);
                }
                objBOSalesitemlist.Insert(rowindex, objSalesitem);
            }
            HttpContext.Current.Session["BOSalesReturnItemList"] = objBOSalesitemlist;
        }

        /// <summary>
        /// Stock left in one item batch, read from the first row the business layer returns:
        /// Opening + PQty + SaleReturnQty − (PReturnQty + SaleQty). For example, 10 + 50 + 5 − (3 +
        /// 20) gives 42. It has no WebMethod attribute, so only server code calls it.
        /// </summary>
        public static int CheckQty(int ItemID,string Batch)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return 0; }
            DataTable dt = new DataTable();
            Masters.BusinessLogic.BLSalesReturn objItem = new Masters.BusinessLogic.BLSalesReturn();
            dt = objItem.GetBatchList(ItemID, Batch);
            
                int totalqty = (Convert.ToInt32(dt.Rows[0]["Opening"].ToString()) +
                    Convert.ToInt32(dt.Rows[0]["PQty"].ToString()) +
                   Convert.ToInt32(dt.Rows[0]["SaleReturnQty"].ToString()));
                int remainqty = Convert.ToInt32(dt.Rows[0]["PReturnQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleQty"].ToString());
                int RemainQty= (totalqty - remainqty);
            return RemainQty;
        }
        /// <summary>
        /// Quantity of an item batch still open for return on one sale: NetQty sold on that sale in
        /// tbstockout (type 'S') minus the summed NetQty of every return already booked against the
        /// sale in tbstockin (type 'SR'). The incoming Qty is ignored and replaced by the result.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string SRExist(int SRID, int itemid, string batch, string Qty)
        {
            string safeBatch = (batch ?? "").Replace("'", "''");
            // Despite its name, SRID is matched against SalesID in both subqueries, so it must
            // hold the sale's ID. isnull gives 0 when nothing has been returned yet.
            string saleqty = Common.GlobalMethods.GetColumnValue("tbstockin", "isnull(sum(NetQty),0)", " transid IN (select SRID from tbsalesreturn where SalesID=" + SRID + ") and transtype='SR' and itemid=" + itemid + " and batch='" + safeBatch + "'");
            string purchaseqty = Common.GlobalMethods.GetColumnValue("tbstockout", "netqty", "  transid IN (select SalesID from tbsales where SalesID=" + SRID + ") and transtype='S' and itemid=" + itemid + " and batch='" + safeBatch + "'");          
            // Sold 20 with 5 already returned across earlier returns gives "15".
            Qty = (Convert.ToInt32(purchaseqty) - Convert.ToInt32(saleqty)).ToString();
            return Qty;
        }

        /// <summary>
        /// Applies one cell edit (Batch, MRP, Qty, Deal, Netqty or Amount) to the session row at
        /// RowIndex and returns the whole grid, "Already Exist !" when ColValue matches an existing
        /// batch of that row's item, or null on any exception.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object ModifySalesItemDetails(string ColName, string ColValue, int RowIndex)
        {
            // The return header loaded by GetSalesByID or GetSalesOrderByID; the Qty branch needs
            // its SRID, so without a loaded header that branch ends in the catch and the method
            // returns null.
            Masters.BusinessObjects.BOSalesReturn objSalesBO = (Masters.BusinessObjects.BOSalesReturn)HttpContext.Current.Session["BOSalesReturn"];
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }

            try
            {
                Masters.BusinessObjects.BOStockINList objBOSalesitemlist = (Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
                // ColValue is checked as a batch of this row's item for every column, so an edit
                // is refused whenever its text equals a batch already in the grid for that item.
                if (!CheckItemIDExist(Convert.ToInt32(objBOSalesitemlist[RowIndex].ItemID), ColValue))
                {
                    // A new batch sets Qty to the stock CheckQty gives unless the current Qty is
                    // already lower. A row of 30 against a stock of 25 becomes 25.
                    if (ColName == "Batch")
                    {
                        objBOSalesitemlist[RowIndex].Batch = ColValue;
                        int qty = CheckQty(Convert.ToInt32(objBOSalesitemlist[RowIndex].ItemID), ColValue);
                        if (objBOSalesitemlist[RowIndex].Qty < qty)
                        {
                            objBOSalesitemlist[RowIndex].Qty = objBOSalesitemlist[RowIndex].Qty;
                        }
                        else
                        {
                            objBOSalesitemlist[RowIndex].Qty = qty;
                        }
                    }
                    // This is a separate if, so a Batch edit falls past the else-if chain below
                    // without recalculating amounts or tax.
                    if (ColName == "MRP")
                    {
                        
                        objBOSalesitemlist[RowIndex].Rate = Convert.ToDecimal(ColValue);
                        // Qty is converted to int before multiplying, so the amount is a whole
                        // quantity times the rate.
                        objBOSalesitemlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objBOSalesitemlist[RowIndex].Qty) * Convert.ToDecimal(objBOSalesitemlist[RowIndex].Rate));

                        objBOSalesitemlist[RowIndex].CGSTAmt = 0;
                        objBOSalesitemlist[RowIndex].SGSTAmt = 0;
                        objBOSalesitemlist[RowIndex].IGSTAmt = 0;
                        // Same state for owner and customer charges CGST plus SGST; different
                        // states charge IGST only. When both session values are missing, each
                        // converts to 0, so they compare equal and CGST plus SGST is charged.
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["CustomerState"]))
                        {

                            if (objBOSalesitemlist[RowIndex].CGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].CGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].CGST)) / 100;
                            }
                            if (objBOSalesitemlist[RowIndex].SGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].SGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].SGST)) / 100;
                            }
                        }
                        else
                        {
                            if (objBOSalesitemlist[RowIndex].IGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].IGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].IGST)) / 100;
                            }
                        }
                        // Total holds only the tax. For Qty 4 at rate 25 with 6% CGST and 6% SGST,
                        // Amount is 100, the two taxes are 6 each and Total is 12.
                        objBOSalesitemlist[RowIndex].Total = objBOSalesitemlist[RowIndex].IGSTAmt + objBOSalesitemlist[RowIndex].SGSTAmt + objBOSalesitemlist[RowIndex].CGSTAmt;
                        // TaxType carries the line value including tax as text, 112 in the example
                        // above.
                        objBOSalesitemlist[RowIndex].TaxType = (objBOSalesitemlist[RowIndex].Total + objBOSalesitemlist[RowIndex].Amount).ToString();

                    }
                    else if (ColName == "Qty")
                    {
                        // A quantity edit is limited by what the sale still has open for return,
                        // counting the free Deal units as part of the request.
                        int ItemID = objBOSalesitemlist[RowIndex].ItemID;
                        string batch = objBOSalesitemlist[RowIndex].Batch;
                        int qty = Convert.ToInt32(ColValue) + objBOSalesitemlist[RowIndex].Deal;
                        string remainqty = SRExist(objSalesBO.SRID, ItemID, batch, qty.ToString());
                        // When the request exceeds what remains, the paid quantity is cut to the
                        // remainder minus Deal. If that goes negative, Deal absorbs the shortfall
                        // and the paid quantity becomes 0: remaining 1 with Deal 2 leaves Deal 1
                        // and quantity 0.
                        if (Convert.ToInt32(remainqty) < qty)
                        {
                            qty = Convert.ToInt32(remainqty);
                            ColValue = (qty - objBOSalesitemlist[RowIndex].Deal).ToString();
                            if (Convert.ToInt32(ColValue) < 0)
                            {
                                objBOSalesitemlist[RowIndex].Deal = objBOSalesitemlist[RowIndex].Deal + Convert.ToInt32(ColValue);
                                ColValue = "0";
                            }
                        }
                        // Qty can only go down here: a value at or above the current Qty leaves it
                        // unchanged. Qty 10, Deal 2 and input 10 against a remainder of 8 give a
                        // limit of 6, so Qty becomes 6 and NetQty becomes 8.
                        if (objBOSalesitemlist[RowIndex].Qty <= Convert.ToInt32(ColValue))
                        {
                            objBOSalesitemlist[RowIndex].Qty = objBOSalesitemlist[RowIndex].Qty;
                        }
                        else
                        {
                            objBOSalesitemlist[RowIndex].Qty = Convert.ToInt32(ColValue);
                        }
                        
                        // Amount and tax are recalculated from the limited Qty in the same way as
                        // in the MRP branch.
                        objBOSalesitemlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objBOSalesitemlist[RowIndex].Qty) * Convert.ToDecimal(objBOSalesitemlist[RowIndex].Rate));
                        objBOSalesitemlist[RowIndex].NetQty = Convert.ToInt32(objBOSalesitemlist[RowIndex].Qty) + Convert.ToInt32(objBOSalesitemlist[RowIndex].Deal);
                        objBOSalesitemlist[RowIndex].CGSTAmt = 0;
                        objBOSalesitemlist[RowIndex].SGSTAmt = 0;
                        objBOSalesitemlist[RowIndex].IGSTAmt = 0;
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["CustomerState"]))
                        {

                            if (objBOSalesitemlist[RowIndex].CGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].CGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].CGST)) / 100;
                            }
                            if (objBOSalesitemlist[RowIndex].SGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].SGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].SGST)) / 100;
                            }
                        }
                        else
                        {
                            if (objBOSalesitemlist[RowIndex].IGST != 0)
                            {
                                objBOSalesitemlist[RowIndex].IGSTAmt = (objBOSalesitemlist[RowIndex].Amount * (objBOSalesitemlist[RowIndex].IGST)) / 100;
                            }
                        }
                        objBOSalesitemlist[RowIndex].Total = objBOSalesitemlist[RowIndex].IGSTAmt + objBOSalesitemlist[RowIndex].SGSTAmt + objBOSalesitemlist[RowIndex].CGSTAmt;
                        objBOSalesitemlist[RowIndex].TaxType = (objBOSalesitemlist[RowIndex].Total + objBOSalesitemlist[RowIndex].Amount).ToString();
                    }
                    else if (ColName == "Deal")
                    {
                        // Deal and NetQty change, but Amount and tax are left as they were.
                        objBOSalesitemlist[RowIndex].Deal = Convert.ToInt32(ColValue);
                        objBOSalesitemlist[RowIndex].NetQty = Convert.ToInt32(objBOSalesitemlist[RowIndex].Qty) + Convert.ToInt32(objBOSalesitemlist[RowIndex].Deal); ;
                    }
                    else if (ColName == "Netqty")
                    {
                        // The column name is matched exactly as "Netqty", and NetQty is set as
                        // given without checking it against Qty + Deal.
                        objBOSalesitemlist[RowIndex].NetQty = Convert.ToInt32(ColValue);
                    }
                    else if (ColName == "Amount")
                    {
                        objBOSalesitemlist[RowIndex].Amount = Convert.ToDecimal(ColValue);
                    }
                }

                else
                {
                    return "Already Exist !";
                }
                // The list is saved back to the session so later calls and SaveSales see the
                // edited row.
                HttpContext.Current.Session["BOSalesReturnItemList"] = objBOSalesitemlist;
                return objBOSalesitemlist;
            }
            catch (Exception)
            {
                // Parse failures, a missing grid, an index outside the grid or a missing header
                // for a Qty edit all end here with null.
                return null;
            }
        }


        /// <summary>
        /// Sums the session grid's tax amounts per HSN and returns the summary, which is also
        /// stored as "BOHSNList". RowIndex is ignored, because the loop reuses it as its counter.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static object GetGSTDetail(int RowIndex)
        {
            int check = 0;
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOStockINList objBOSalesitemlist = (Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
            // the summary is made again from every row, so a row edited and sent again is not counted twice
            Masters.BusinessObjects.BOStockINList objBOHSNlist = null;
            // The summary always starts with one blank entry; rows whose HSN and HSNID equal that
            // blank entry's values are added into it instead of getting their own entry.
            Masters.BusinessObjects.BOStockIN hsnlist = new Masters.BusinessObjects.BOStockIN();
            if (objBOHSNlist == null)
            {
                objBOHSNlist = new Masters.BusinessObjects.BOStockINList();
                Masters.BusinessObjects.BOStockIN objHSHbasetax = new Masters.BusinessObjects.BOStockIN();
                objBOHSNlist.Insert(0, objHSHbasetax);
                HttpContext.Current.Session["BOHSNList"] = objBOHSNlist;
            }
            // For each grid row, its tax amounts are added to the summary entry with the same HSN
            // and HSNID, or a new entry is made for that HSN.
            for (RowIndex = 0; RowIndex < objBOSalesitemlist.Count; RowIndex++)
            {
            check = 0;
            int cnt = objBOHSNlist.Count;
            for (int i = 0; i < cnt; i++)
            {
                // An entry matches only when both the HSN code and HSNID are equal.
                if (objBOSalesitemlist[RowIndex].HSN == objBOHSNlist[i].HSN && objBOSalesitemlist[RowIndex].HSNID == objBOHSNlist[i].HSNID)
                {
                    check = 1;
                    objBOHSNlist[i].CGSTAmt = objBOHSNlist[i].CGSTAmt + objBOSalesitemlist[RowIndex].CGSTAmt;
                    objBOHSNlist[i].SGSTAmt = objBOHSNlist[i].SGSTAmt + objBOSalesitemlist[RowIndex].SGSTAmt;
                    objBOHSNlist[i].IGSTAmt = objBOHSNlist[i].IGSTAmt + objBOSalesitemlist[RowIndex].IGSTAmt;
                    objBOHSNlist[i].Total = objBOHSNlist[i].Total + objBOSalesitemlist[RowIndex].Total;
                }


            }
            if (check == 0)
            {
                hsnlist = new Masters.BusinessObjects.BOStockIN();
                hsnlist.HSNID = objBOSalesitemlist[RowIndex].HSNID;
                hsnlist.HSN = objBOSalesitemlist[RowIndex].HSN;
                hsnlist.CGST = objBOSalesitemlist[RowIndex].CGST;
                hsnlist.SGST = objBOSalesitemlist[RowIndex].SGST;
                hsnlist.IGST = objBOSalesitemlist[RowIndex].IGST;
                hsnlist.CGSTAmt = objBOSalesitemlist[RowIndex].CGSTAmt;
                hsnlist.SGSTAmt = objBOSalesitemlist[RowIndex].SGSTAmt;
                hsnlist.IGSTAmt = objBOSalesitemlist[RowIndex].IGSTAmt;
                hsnlist.Total = objBOSalesitemlist[RowIndex].Total;
                // New entries go in just before the last one, so the blank starting entry stays at
                // the end: [blank] becomes [A, blank], and then [A, B, blank].
                objBOHSNlist.Insert(cnt - 1, hsnlist);
            }
            }
            HttpContext.Current.Session["BOHSNList"] = objBOHSNlist;


            return objBOHSNlist;

        }
        /// <summary>
        /// Saves a new return when SRID is 0 and updates an existing one otherwise, taking the
        /// lines from the session grid rather than from the client object.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOResultMsg SaveSales(Masters.BusinessObjects.BOSalesReturn bobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOResultMsg resultObj = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // Rights are taken from the referring page's form: adding needs CanAdd and
                // updating needs CanModify, and a user lacking the right gets null.
                if (bobj.SRID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                Masters.BusinessObjects.BOSalesReturn objBillingBO = new Masters.BusinessObjects.BOSalesReturn();
                Masters.BusinessObjects.BOStockINList objBOSalesitemlist = (Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
             
                objBillingBO = bobj;
                // The grid sent to the business layer is whatever the session holds at this
                // moment, after all edits made through the methods above.
                objBillingBO.SalesItemList = objBOSalesitemlist;                
                objBillingBO.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                objBillingBO.LoginID = Common.GlobalProperties.UserLogin.UserID;
                Masters.BusinessLogic.BLSalesReturn objBLBO = new Masters.BusinessLogic.BLSalesReturn();
                resultObj.MsgID = objBLBO.SaveData(objBillingBO);
                // The text depends only on SRID, so it reads as saved or updated whatever MsgID
                // the business layer returns.
                if (bobj.SRID == 0)
                {
                    resultObj.Msg = "Save Successfully";
                }
                else
                {
                    resultObj.Msg = "Update Successfully";
                }
                return resultObj;

            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                resultObj.MsgID = 0;
                resultObj.Msg = (string)Ex.Message;
                return resultObj;
            }

        }

        /// <summary>
        /// Clears only the item grid; the header, the HSN summary and the state values stay in the
        /// session.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static bool EmptyRecord()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return false; }
            try
            {
                HttpContext.Current.Session["BOSalesReturnItemList"] = null;

                return true;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The date strings go to the business layer unchanged, together with the user's session
        /// ID.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static List<Masters.BusinessObjects.BOSalesReturn> GetSalesListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            List<Masters.BusinessObjects.BOSalesReturn> List = new List<Masters.BusinessObjects.BOSalesReturn>();
            Masters.BusinessLogic.BLSalesReturn objBO = new Masters.BusinessLogic.BLSalesReturn();
            List = objBO.GetObjectList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return List;

        }
        /// <summary>
        /// Loads a saved return, makes its header and lines the session's current return, and caps
        /// each line by what its sale still has open.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOSalesReturn GetSalesByID(int SalesID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOSalesReturn objSales = new Masters.BusinessObjects.BOSalesReturn();
            Masters.BusinessLogic.BLSalesReturn objBO = new Masters.BusinessLogic.BLSalesReturn();
            objSales = objBO.GetObjectSalesByID(SalesID);
            // Both keys are set before the loop, because SRExist uses the header's SRID and
            // ModifySalesItemDetails edits the session list by index.
            HttpContext.Current.Session["BOSalesReturn"] = objSales;
            HttpContext.Current.Session["BOSalesReturnItemList"] = objSales.SalesItemList;
            // what was returned before is not offered again: a line is held to what is not yet returned
            for (int i = 0; i < objSales.SalesItemList.Count; i++)
                if (Convert.ToInt32(SRExist(objSales.SRID, objSales.SalesItemList[i].ItemID, objSales.SalesItemList[i].Batch, "")) < objSales.SalesItemList[i].NetQty)
                    ModifySalesItemDetails("Qty", objSales.SalesItemList[i].Qty.ToString(), i);
            return objSales;
        }

        /// <summary>
        /// Cancels a sale through a stored procedure, passing the sale ID and the current user. It
        /// needs CanModify on the referring form and returns null without that right.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOResultMsg CancelSales(int SalesID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            string spName = "";
            Masters.BusinessObjects.BOResultMsg result = new Masters.BusinessObjects.BOResultMsg();
            Database.Common.ParameterList lstParm = new Database.Common.ParameterList();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanModify)
                    return null;
                spName = "[Pharmacy_Sales_CancelSales]";
                lstParm.Add(new Database.Common.SQLParameter("@SalesID", SalesID));
                lstParm.Add(new Database.Common.SQLParameter("@LoginID", Common.GlobalProperties.UserLogin.UserID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(spName, lstParm, 0);
                result.Msg = "Sales Cancel Successfully";
                result.MsgID = 1;
            }
            catch (Exception)
            {
                // Any failure gives this fixed message with MsgID 0, and the exception is not
                // written to the error log.
                result.Msg = "Sales Cancel Not Done";
                result.MsgID = 0;
            }
            return result;
        }
        /// <summary>
        /// Loads a return through GetSalesObject and makes it the session's current return. Its
        /// lines are put in the grid without the SRExist cap that GetSalesByID applies.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOSalesReturn GetSalesOrderByID(int POID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOSalesReturn objSales = new Masters.BusinessObjects.BOSalesReturn();
            Masters.BusinessObjects.BOSalesReturn objSales1 = new Masters.BusinessObjects.BOSalesReturn();
            Masters.BusinessLogic.BLSalesReturn objBO = new Masters.BusinessLogic.BLSalesReturn();
            objSales = objBO.GetSalesObject(POID);
            HttpContext.Current.Session["BOSalesReturn"] = objSales;
            HttpContext.Current.Session["BOSalesReturnItemList"] = objSales.SalesItemList;
            return objSales;
        }
        /// <summary>
        /// Removes one grid row, but only while more than one row is left, so the grid keeps at
        /// least one row and deleting the last one returns "0".
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string DeleteRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOStockINList objSalesitemlist = (Masters.BusinessObjects.BOStockINList)HttpContext.Current.Session["BOSalesReturnItemList"];
            if (objSalesitemlist.Count > 1)
            {
                objSalesitemlist.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOSalesReturnItemList"] = objSalesitemlist;
                return "1";
            }
            else
            {
                return "0";
            }

        }
        /// <summary>
        /// Finds a patient by PRN and returns that record, or an empty patient when no PRN matches
        /// or an error occurs.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static Masters.BusinessObjects.BOPatient GetPatientByUHID(string UHID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            { return null; }
            Masters.BusinessObjects.BOPatient objPatient = new Masters.BusinessObjects.BOPatient();

            try
            {
                // The UHID is trimmed and its single quotes are doubled before being put into the
                // filter.
                string PatientID = Common.GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + UHID.Trim().Replace("'", "''") + "'");
                if (PatientID != "")
                {
                    Masters.BusinessLogic.BLPatient objBL = new Masters.BusinessLogic.BLPatient();
                    objPatient = objBL.GetObject(Convert.ToInt32(PatientID));

                }
                return objPatient;
            }
            catch (Exception Ex)
            {
                // The error is logged and the patient object is returned as it stands, either
                // blank or whatever was loaded before the failure.
                Common.GlobalMethods.WriteError(Ex.Message);
                return objPatient;
            }

        }




        #endregion

    }
}

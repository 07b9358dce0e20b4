/*
 * Runs a sales-order screen. On the first load it clears three session slots. After that, the
 * browser calls the static page methods to fill dropdowns, pick items, edit grid rows, build the
 * HSN-wise tax summary, save, cancel or reload sales. The shared state is the working list of
 * BOStockOut rows in Session["BOSalesItemList"]. AddRow, GetSalesItemDetail,
 * ModifySalesItemDetails and DeleteRow edit it, and the load methods replace it. SaveSales
 * attaches it to the submitted header. Each row's tax is split into CGST plus SGST, or IGST alone,
 * depending on whether Session["CompanyState"] (set by GetOrderNumber) equals
 * Session["CustomerState"] (set by Getvendorstate). Session["BOSales"], set by GetSalesByID,
 * changes how quantity increases are checked against stock.
 */
#region Using...
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Web.Configuration;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using Masters.DataAccessLayer;

#endregion

namespace ObneLix.Pages.Transaction
{
    public partial class Sales : PageBase
    {
        #region Private Member's...
        /// <summary>
        /// Kept in ViewState so the value survives postbacks of this page. It reads as 0 until
        /// Page_Load assigns it.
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
        #endregion

        #region Controls...

        /// <summary>
        /// Filled from the master page on every load, so it is only usable after Page_Load has run.
        /// </summary>
        private ScriptManager ScriptManager;

        /// <summary>
        /// The order matters here: the master's title and message area are set first, then the
        /// login and form ID, and only then are the browse rights read. FormID comes from the ID
        /// query value, and ToString on a missing value throws before the authority check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Sales Order");
            
            // Shows an empty Normal message on every request, so text left over from an earlier
            // request is cleared.
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            // Users without browse rights are sent to Default.aspx; the session reset below does
            // not run for them.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            
            // Only on the first GET are the loaded sale, the working item list and the HSN summary
            // dropped. A fresh screen therefore starts as a new sale, while postbacks keep
            // whatever the page methods stored.
            if (!IsPostBack)
            {
                Session["BOSales"] = null;
                Session["BOSalesItemList"] = null;
                Session["BOHSNList"] = null;
            }
        }
        /// <summary>
        /// Hides base.Master with a typed cast so that MasterScriptManager, SetPageTitle and
        /// MasterMessageControl can be reached. The cast throws if the page runs under a different
        /// master page.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((ObneLix.MasterPages.MasterPageMain)base.Master);
            }
        }
        /// <summary>
        /// Server control fields matching IDs in the page markup; ASP.NET assigns them when it
        /// builds the control tree.
        /// </summary>
        protected HiddenField hdfSalesID;
        protected HiddenField hdfstate;        

        #region Header Part...
        protected HiddenField hdfpid;
        protected HiddenField hdfCompany;
        protected TextBox txtvouchernumber;
        protected TextBox txtbillno;
        protected TextBox txtUHID;
        protected TextBox txtGSTIN;
        protected TextBox txtDetails;
        protected TextBox txtstate;
        protected TextBox txtdate;
        #endregion

        #region Sales Part...
        protected TextBox txtAmount;
        protected TextBox txtTotalGST;
        protected TextBox txtfrieght;
        protected TextBox txtGSTPer;
        protected DropDownList ddlDiscBy;
        protected TextBox txtDisPer; 
        protected TextBox txtDisAmt;
        protected TextBox txtNet;
        protected TextBox txtBalance;
        protected DropDownList ddladjtype;
        protected TextBox txtadjamt;
        protected TextBox txtPaid;
        #endregion

        #region Buttons and CheckBox...
        protected CheckBox chkmoveall;
        protected CheckBox chkIsPrint;
        protected CheckBox chcklock;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        #endregion       
        
        #region  Load Prescription pOP up Method's...
        
        protected HiddenField hdfPOID;
        protected HiddenField hdfOPDID;
        protected TextBox txtOPDFDate;
        protected TextBox txtOPDTDate;
        #endregion

        #region Load Sales Pop Up Method's
        protected HiddenField hdfpopSalesID;
        protected TextBox txtPFDate;
        protected TextBox txtPTDate;
        protected TextBox txtUFDate;
        protected TextBox txtUTDate;

        #endregion

        #endregion

        #region WebMethods
        /// <summary>
        /// Chooses the list by the client control name it receives. For the customer, doctor and
        /// pay-mode lists, a "--Select--" entry goes in at index 0 so the dropdown starts with
        /// nothing picked. A name not handled below returns null, which is also what a failed
        /// session check returns.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            if (BindFor == "ddlCustomer")
            {
                // The placeholder has PID 0, so a client that reads 0 as "no customer" can tell it
                // apart from real patients.
                Masters.BusinessObjects.BOPatient objsetup = new Masters.BusinessObjects.BOPatient();
                objsetup.PID = 0;
                objsetup.PatientName = "--Select--";

                Masters.BusinessLogic.BLPatient blsetup = new Masters.BusinessLogic.BLPatient();
                BOPatientList boslist = blsetup.GetObjectList();
                boslist.Insert(0, objsetup);
                return boslist;
            }
            else if (BindFor == "ddlCompany")
            {
                Masters.BusinessObjects.BOCompanyMaster objsetup = new Masters.BusinessObjects.BOCompanyMaster();
                objsetup.CompanyID = 0;
                objsetup.CompanyType = "--Select--";

                Masters.BusinessLogic.BLCompanyMaster blsetup = new Masters.BusinessLogic.BLCompanyMaster();
                BOCompanyMasterList boslist = blsetup.GetObjectList(0);
                return boslist;
            }

            else if (BindFor == "ddlDoctor")
            {
                Masters.BusinessObjects.BODoctor objsetup = new Masters.BusinessObjects.BODoctor();
                objsetup.ID = 0;
                objsetup.DoctorName = "--Select--";

                Masters.BusinessLogic.BLDoctor blsetup = new Masters.BusinessLogic.BLDoctor();
                BODoctorList boslist = blsetup.GetObjectList(0);
                boslist.Insert(0, objsetup);
                return boslist;
            }
            else if (BindFor == "ddlPayMode")
            {
                Masters.BusinessObjects.BOComboDetails objscombo = new Masters.BusinessObjects.BOComboDetails();
                objscombo.ComboItem = "0";
                objscombo.ComboItem = "--Select--";
                // Pay modes come from the shared combo list named Paymode rather than from a table
                // of their own.
                Masters.BusinessObjects.BOComboDetailsList boslistcombo = Common.GlobalMethods.GetComboItemList("Paymode");
                boslistcombo.Insert(0, objscombo);
                return boslistcombo;
            }
            
            return null;
        }

        /// <summary>
        /// Builds the next voucher number and also caches the owner's state for the tax split used
        /// later in ModifySalesItemDetails.
        /// </summary>
        [WebMethod]
        public static BOResultMsg GetOrderNumber(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            // Runs before the try, so the company state is cached even when building the number
            // fails.
            HttpContext.Current.Session["CompanyState"] = Common.GlobalMethods.GetColumnValue("tbOwner", "State", "");
            BOResultMsg objResult = new BOResultMsg();
            try
            {
                Masters.DataAccessLayer.DLSales daLayer = new Masters.DataAccessLayer.DLSales();
                // The data layer returns three parts separated by '*': a prefix, a .NET date
                // format string and a suffix. For "A*yy*-15", the result is "A", then the current
                // two-digit year, then "-15". A reply with fewer than three parts throws
                // IndexOutOfRange, which the catch turns into MsgID 0.
                string ordnew = daLayer.getSalesNo(ID, "S");
                string[] arrProp = ordnew.Split(new char[] { '*' });
                string ord1 = arrProp[0];
                string ord2 = DateTime.Now.ToString(arrProp[1]);
                string ord3 = arrProp[2];
                objResult.Msg = ord1+ord2+ord3;
                objResult.MsgID = 1;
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
        /// Looks up the patient's state name, state ID and PRN and returns them as
        /// "StateName/stateID/PRN". MsgID 1 means the patient is in the owner's state, and 0 means
        /// a different state or a failure. For example, owner state 5 and patient state 7 give
        /// MsgID 0, and later rows then take IGST.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Getvendorstate(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objResult = new BOResultMsg();
            try
            {
                string state = Common.GlobalMethods.GetColumnValue("tbPatient INNER JOIN tbState ON tbPatient.StateID = tbState.stateID", "tbState.StateName", " tbPatient.PID=" + ID);
                // Stored in the session because ModifySalesItemDetails compares it with
                // CompanyState on each quantity or rate edit. Picking another customer therefore
                // changes the split for rows edited afterwards.
                HttpContext.Current.Session["CustomerState"] = Common.GlobalMethods.GetColumnValue("tbPatient", "stateID", "PID=" + ID);
                string cstate = Common.GlobalMethods.GetColumnValue("tbOwner", "state", "");
                string prn = Common.GlobalMethods.GetColumnValue("tbPatient", "PRN", "PID=" + ID);
                objResult.Msg = state + "/" + HttpContext.Current.Session["CustomerState"].ToString() + "/" + prn;
                // If either state value is not numeric, Convert throws, and the catch reports
                // MsgID 0 with the exception text.
                if (Convert.ToInt32(HttpContext.Current.Session["CustomerState"]) != Convert.ToInt32(cstate))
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

                Common.GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }
        #region Sales Item List...
        /// <summary>
        /// To Add Row Method
        /// </summary>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static string AddRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                // Creates the working list the first time a row is added. The blank row goes
                // directly after RowIndex, so RowIndex -1 puts it at the top.
                BOStockOutList objStockitemlist = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
                if (objStockitemlist == null)
                    objStockitemlist = new BOStockOutList();
                BOStockOut objStockitem = new BOStockOut();
                // Insert needs RowIndex+1 to be no more than Count. On an empty list, RowIndex -1
                // works, but RowIndex 0 throws ArgumentOutOfRange, which returns "0" and leaves
                // the session unchanged.
                objStockitemlist.Insert(RowIndex + 1, objStockitem);
                HttpContext.Current.Session["BOSalesItemList"] = objStockitemlist;
                return "1";
            }
            catch (Exception)
            {
                return "0";
            }
        }
        /// <summary>
        /// To Bind SALES i.e StockOut Item List
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        [WebMethod]
        public static string[] SalesItemList(int CompanyID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            DataTable dt = new DataTable();
            string[] itemList = null;
           BLSales item = new BLSales();
            dt = item.GetItemList(1, CompanyID);
            // Each entry has the form "ItemName # Batch # RemainQty". GetSalesItemDetail splits
            // the chosen entry on '#', so the two formats must stay in step.
            itemList = dt.Rows.Cast<DataRow>().Select(k => k["ItemName"].ToString() + " # " + k["Batch"].ToString() + " # " + k["RemainQty"].ToString()).ToArray();
            return itemList;
        }

        /// <summary>
        /// To Bind Batch List w.r to Item ID
        /// </summary>
        /// <param name="ItemID"></param>
        /// <returns></returns>
        [WebMethod]
        public static string[] SalesBatchList(int ItemID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            DataTable dt = new DataTable();
            string[] Batch = null;
            BLSales item = new BLSales();
            // Returns only the batch names for the item, for example to fill a batch picker for a
            // row.
            dt = item.GetBatchList(ItemID, "");
            Batch = dt.Rows.Cast<DataRow>().Select(k => k["Batch"].ToString()).ToArray();
            return Batch;
        }
        
        /// <summary>
        /// To Get Sales Item
        /// </summary>
        /// <param name="ColName"></param>
        /// <param name="ColValue"></param>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static object GetSalesItemDetail(string ColName, string ColValue, int RowIndex)
        {
            string Batch = "";
            int qty = 0;
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOStockOut objSalesitem = new BOStockOut();
            // The row must already exist in the session list, normally created by AddRow; it is
            // changed in place and then put back through GridStructure.
            BOStockOutList objSalesitemlist = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
            objSalesitem = objSalesitemlist[RowIndex];
            // For ItemName, the value is expected in the SalesItemList form. "ItemA # B12 # 40"
            // gives the name "ItemA", batch "B12" and quantity 40. A value without '#' returns the
            // row unchanged.
            if (ColName == "ItemName")
            {
                string[] HSNNAME = ColValue.Split(new char[] { '#' });
                if (HSNNAME.Length > 1)
                {
                    ColValue = HSNNAME[0].Trim().ToString();
                    Batch = HSNNAME[1].Trim().ToString();
                    qty = Convert.ToInt32(HSNNAME[2]);
                }
                else
                {

                    return objSalesitem;
                }

            }
            // The column name goes straight into the SQL text, so only letters, digits and
            // underscores are accepted; anything else returns the row unchanged. The value is
            // quoted with any single quotes doubled.
            if (string.IsNullOrEmpty(ColName) || !ColName.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                return objSalesitem;
            }
            string selectqry = "SELECT * from tbitem where " + ColName + "='" + (ColValue ?? "").Replace("'", "''") + "'";
            DataTable GetObjectCMB = Common.GlobalMethods.GetDataTableByQuery(selectqry);
            // With no matching tbitem row, the row is returned as it was. Only the first match is
            // used.
            if (GetObjectCMB.Rows.Count > 0)
            {
                // A second row with the same item and batch is refused with a message string
                // instead of a row object, so the client has to handle both shapes of reply.
                if (!CheckItemIDExist(Convert.ToInt32(GetObjectCMB.Rows[0]["ItemID"]), Batch))
                {
                    // The tax rates come from the item's HSN entry. If no HSN entry is found, the
                    // row keeps whatever CGST, SGST and IGST it already had.
                    objSalesitem.HSNID = Convert.ToInt32(GetObjectCMB.Rows[0]["HSNID"].ToString());
                    selectqry = "SELECT * from tbhsnMaster where HSNID='" + objSalesitem.HSNID + "'";
                    DataTable GetObjectCMB1 = Common.GlobalMethods.GetDataTableByQuery(selectqry);
                    if (GetObjectCMB1.Rows.Count > 0)
                    {
                        objSalesitem.HSN = GetObjectCMB1.Rows[0]["HSN"].ToString();
                        objSalesitem.CGST = Convert.ToDecimal(GetObjectCMB1.Rows[0]["CGST"].ToString());
                        objSalesitem.IGST = Convert.ToDecimal(GetObjectCMB1.Rows[0]["IGST"].ToString());
                        objSalesitem.SGST = Convert.ToDecimal(GetObjectCMB1.Rows[0]["SGST"].ToString());
                    }
                    // Index is one-based for display, while RowIndex is the zero-based list
                    // position.
                    objSalesitem.Index = RowIndex + 1;
                    objSalesitem.ItemID = Convert.ToInt32(GetObjectCMB.Rows[0]["ItemID"]);
                    objSalesitem.ItemCode = GetObjectCMB.Rows[0]["ItemCode"].ToString();
                    objSalesitem.ItemName = GetObjectCMB.Rows[0]["ItemName"].ToString();
                    // Both dates are set to the current month in MM/yy form.
                    objSalesitem.MfgDate = DateTime.Now.ToString("MM/yy");
                    objSalesitem.ExpDate = DateTime.Now.ToString("MM/yy");
                    objSalesitem.Batch = Batch;
                    objSalesitem.Qty = qty;
                    // All amounts start at zero, and tax is only calculated once the Qty or MRP
                    // column is edited through ModifySalesItemDetails. Qty, however, takes the
                    // remaining stock parsed from the picked entry.
                    objSalesitem.Deal = 0;
                    objSalesitem.NetQty = 0;
                    objSalesitem.CGSTAmt = 0;
                    objSalesitem.SGSTAmt = 0;
                    objSalesitem.IGSTAmt = 0;
                    objSalesitem.Total = 0;
                    objSalesitem.NetQty = 0;
                    // The selling rate is read from the item's SRate column.
                    objSalesitem.Rate = Convert.ToDecimal(GetObjectCMB.Rows[0]["SRate"].ToString());
                    objSalesitem.Amount = 0;
                    // Writes the filled row back at the same position in the session list.
                    GridStructure(objSalesitem, RowIndex);
                    return objSalesitem;
                }
                else
                {
                    return "Already Exist Increase Quantity There !";
                }
            }
            return objSalesitem;
        }
        /// <summary>
        /// To Check Item ID Exist in GridView
        /// </summary>
        /// <param name="ItemID"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        [WebMethod]
        public static bool CheckItemIDExist(int ItemID, string Batch)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return false;
            }
            BOStockOutList boitemsale = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
            if (boitemsale != null)
            {
                if (boitemsale.Any(w => w.ItemID == ItemID && w.Batch == Batch) == true)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        /// <summary>
        /// To Place Sales Item In Session Item List At Row Index
        /// </summary>
        /// <param name="objSalesitem"></param>
        /// <param name="rowindex"></param>
        [WebMethod]
        public static void GridStructure(BOStockOut objSalesitem, int rowindex = 0)
        {
            BOStockOutList boitemsale = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
            if (boitemsale == null)
            {
                boitemsale = new BOStockOutList();
            }
            if (boitemsale != null)
            {
                if (boitemsale.Count > rowindex)
                    boitemsale.RemoveAt(rowindex);
                boitemsale.Insert(rowindex, objSalesitem);
            }
            HttpContext.Current.Session["BOSalesItemList"] = boitemsale;
        }

       
        /// <summary>
        ///To Check Quantity w.r.to Item ID & Batch
        /// </summary>
        /// <param name="ItemID"></param>
        /// <param name="Batch"></param>
        /// <returns></returns>
        public static int CheckQty(int ItemID, string Batch)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return 0;
            }
            DataTable dt = new DataTable();
            BLSales item = new BLSales();
            dt = item.GetBatchList(ItemID, Batch);
            int Instk1 = Convert.ToInt32(dt.Rows[0]["Opening"].ToString()) + Convert.ToInt32(dt.Rows[0]["PQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleReturnQty"].ToString());
            int OutStk1 = Convert.ToInt32(dt.Rows[0]["PReturnQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleQty"].ToString());
            int stk1 = Instk1 - OutStk1;
            return stk1;
        }
        /// <summary>
        /// Uses the same stock formula and returns the smaller of the request and the stock. With
        /// stock 85, a request of 100 gives 85 and a request of 20 gives 20.
        /// </summary>
        public static int CheckQtyExist(int ItemID, string Batch, int Col)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return 0;
            }
            DataTable dt = new DataTable();
            BLSales item = new BLSales();
            dt = item.GetBatchList(ItemID, Batch);
            int Instk1 = Convert.ToInt32(dt.Rows[0]["Opening"].ToString()) + Convert.ToInt32(dt.Rows[0]["PQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleReturnQty"].ToString());
            int OutStk1 = Convert.ToInt32(dt.Rows[0]["PReturnQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleQty"].ToString());
            int stk1 = Instk1 - OutStk1;
            if (Col > stk1)
            {
                return stk1;
            }
            else
            {
                return Col;
            }
        }
        /// <summary>
        /// To Check Qty Exist
        /// </summary>
        /// <param name="ItemID"></param>
        /// <param name="Batch"></param>
        /// <param name="Col"></param>
        /// <returns></returns>
        public static bool CheckQtyExistupdate(int ItemID, string Batch, int Col)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return true;
            }
            DataTable dt = new DataTable();
            BLSales item = new BLSales();
            dt = item.GetBatchList(ItemID, Batch);
            int Instk1 = Convert.ToInt32(dt.Rows[0]["Opening"].ToString()) + Convert.ToInt32(dt.Rows[0]["PQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleReturnQty"].ToString());
            int OutStk1 = Convert.ToInt32(dt.Rows[0]["PReturnQty"].ToString()) + Convert.ToInt32(dt.Rows[0]["SaleQty"].ToString());
            int stk1 = Instk1 - OutStk1;
            if (Col > stk1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// To Modify WholeSale Item Detail w.r.to Change of Qty & Rate
        /// </summary>
        /// <param name="ColName"></param>
        /// <param name="ColValue"></param>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static object ModifySalesItemDetails(string ColName, string ColValue, int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOStockOutList objSalesitemlist;
            try
            {
                objSalesitemlist = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
                // Before any edit, the list is searched for a row with this row's ItemID and a
                // batch equal to ColValue, whatever the column. A match returns "Already Exist !"
                // and changes nothing.
                if (!CheckItemIDExist(Convert.ToInt32(objSalesitemlist[RowIndex].ItemID), ColValue))
                {
                    if (ColName == "Batch")
                    {
                        // A new batch limits the quantity to that batch's remaining stock. Qty 30
                        // with 20 left becomes 20, while qty 10 stays 10.
                        objSalesitemlist[RowIndex].Batch = ColValue;
                        int remainqty = CheckQty(Convert.ToInt32(objSalesitemlist[RowIndex].ItemID), ColValue);
                        if (objSalesitemlist[RowIndex].Qty < remainqty)
                        {
                            objSalesitemlist[RowIndex].Qty = objSalesitemlist[RowIndex].Qty;
                        }
                        else
                        {
                            objSalesitemlist[RowIndex].Qty = remainqty;
                        }
                    }
                    // This branch sets Rate, then recomputes Amount = Qty × Rate and the taxes.
                    // Qty 2 at 50 gives Amount 100.
                    if (ColName == "MRP")
                    {
                        objSalesitemlist[RowIndex].Rate = Convert.ToDecimal(ColValue);

                        objSalesitemlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objSalesitemlist[RowIndex].Qty) * Convert.ToDecimal(objSalesitemlist[RowIndex].Rate));
                        objSalesitemlist[RowIndex].CGSTAmt = 0;
                        objSalesitemlist[RowIndex].SGSTAmt = 0;
                        objSalesitemlist[RowIndex].IGSTAmt = 0;
                        // Same state means CGST plus SGST, otherwise IGST. If neither state is in
                        // the session, both convert to 0 and the same-state branch is taken. A
                        // zero rate leaves its amount at 0.
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["CustomerState"]))
                        {
                            if (objSalesitemlist[RowIndex].CGST != 0)
                            {
                                objSalesitemlist[RowIndex].CGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].CGST / 100;
                            }
                            if (objSalesitemlist[RowIndex].SGST != 0)
                            {
                                objSalesitemlist[RowIndex].SGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].SGST / 100;
                            }
                            }
                            else
                        {
                            if (objSalesitemlist[RowIndex].IGST != 0)
                            {
                                objSalesitemlist[RowIndex].IGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].IGST / 100;
                            }
                            }
                            // Total holds only the tax, and TaxType holds Amount plus tax as text.
                            // With Amount 100 at 6% CGST and 6% SGST, Total is 12 and TaxType
                            // shows 112.
                            objSalesitemlist[RowIndex].Total = objSalesitemlist[RowIndex].IGSTAmt + objSalesitemlist[RowIndex].SGSTAmt + objSalesitemlist[RowIndex].CGSTAmt;
                        objSalesitemlist[RowIndex].TaxType = (objSalesitemlist[RowIndex].Total+objSalesitemlist[RowIndex].Amount).ToString();
                    }
                    else if (ColName == "Qty")
                    {
                        // Only increases are checked against stock. For a new sale, the request is
                        // capped at stock. For a sale loaded through GetSalesByID, only the
                        // increase is tested: current 10, new 15 and stock 3 gives an increase of
                        // 5, which is more than 3, so the quantity stays 10. Decreases are taken
                        // as entered.
                        if (objSalesitemlist[RowIndex].Qty < Convert.ToInt32(ColValue))
                        {
                            if (HttpContext.Current.Session["BOSales"] == null)
                            {
                                int ItemID = objSalesitemlist[RowIndex].ItemID;
                                string Batch = objSalesitemlist[RowIndex].Batch;
                                int CheckQty = CheckQtyExist(ItemID, Batch, Convert.ToInt32(ColValue));
                                objSalesitemlist[RowIndex].Qty = CheckQty;
                            }
                            else
                            {
                                int ItemID = objSalesitemlist[RowIndex].ItemID;
                                string Batch = objSalesitemlist[RowIndex].Batch;
                                bool CheckQty = CheckQtyExistupdate(ItemID, Batch, Convert.ToInt32(ColValue)-objSalesitemlist[RowIndex].Qty);
                                if (CheckQty == true)
                                {
                                    objSalesitemlist[RowIndex].Qty = Convert.ToInt32(ColValue); ;
                                }
                                else
                                {
                                    objSalesitemlist[RowIndex].Qty = objSalesitemlist[RowIndex].Qty;
                                }
                            }
                            
                        }
                        else
                        {
                            objSalesitemlist[RowIndex].Qty = Convert.ToInt32(ColValue);
                        }
                        // Amount, NetQty (Qty plus Deal) and tax are rebuilt from the final Qty,
                        // whichever branch set it.
                        objSalesitemlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objSalesitemlist[RowIndex].Qty) * Convert.ToDecimal(objSalesitemlist[RowIndex].Rate));
                        objSalesitemlist[RowIndex].NetQty = Convert.ToInt32(objSalesitemlist[RowIndex].Qty) + Convert.ToInt32(objSalesitemlist[RowIndex].Deal);
                        objSalesitemlist[RowIndex].CGSTAmt = 0;
                        objSalesitemlist[RowIndex].SGSTAmt = 0;
                        objSalesitemlist[RowIndex].IGSTAmt = 0;
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["CustomerState"]))
                        {
                            if (objSalesitemlist[RowIndex].CGST != 0)
                            {
                                objSalesitemlist[RowIndex].CGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].CGST / 100;
                            }
                            if (objSalesitemlist[RowIndex].SGST != 0)
                            {
                                objSalesitemlist[RowIndex].SGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].SGST / 100;
                            }
                        }
                        else
                        {
                            if (objSalesitemlist[RowIndex].IGST != 0)
                            {
                                objSalesitemlist[RowIndex].IGSTAmt = objSalesitemlist[RowIndex].Amount * objSalesitemlist[RowIndex].IGST / 100;
                            }
                        }
                        objSalesitemlist[RowIndex].Total = objSalesitemlist[RowIndex].IGSTAmt + objSalesitemlist[RowIndex].SGSTAmt + objSalesitemlist[RowIndex].CGSTAmt;
                        objSalesitemlist[RowIndex].TaxType = (objSalesitemlist[RowIndex].Total + objSalesitemlist[RowIndex].Amount).ToString();
                    }
                    else if (ColName == "Deal")
                    {
                        // Deal only changes NetQty; Amount and tax stay as they were.
                        objSalesitemlist[RowIndex].Deal = Convert.ToInt32(ColValue);
                        objSalesitemlist[RowIndex].NetQty = Convert.ToInt32(objSalesitemlist[RowIndex].Qty) + Convert.ToInt32(objSalesitemlist[RowIndex].Deal);
                    }
                    else if (ColName == "Netqty")
                    {
                        // Netqty and Amount edits overwrite the stored value directly and do not
                        // recalculate tax, Total or TaxType.
                        objSalesitemlist[RowIndex].NetQty = Convert.ToInt32(ColValue);
                    }
                    else if (ColName == "Amount")
                    {
                        objSalesitemlist[RowIndex].Amount = Convert.ToDecimal(ColValue);
                    }
                }
                else
                {
                    return "Already Exist !";
                }
                // Writes the changed list back to the session and returns all rows, not just the
                // edited one.
                HttpContext.Current.Session["BOSalesItemList"] = objSalesitemlist;
                return objSalesitemlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// To Convert Item List to Data Table for HSN Grouping
        /// </summary>
        /// <param name="iList"></param>
        /// <returns></returns>
        public static DataTable ConvertListToDataTable(BOStockOutList iList)
        {
            DataTable Table = new DataTable();

            PropertyDescriptorCollection PropertyCollection = TypeDescriptor.GetProperties(typeof(BOStockOut));
            for (int i = 0; i < PropertyCollection.Count; i++)
            {
                PropertyDescriptor prop = PropertyCollection[i];
                Type DataType = prop.PropertyType;
                // DataTable columns cannot be typed as Nullable<T>, so the underlying type is used
                // instead, for example int for int?.
                if (DataType.IsGenericType && DataType.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    DataType = Nullable.GetUnderlyingType(DataType);
                }
                Table.Columns.Add(prop.Name, DataType);
            }

            // The value array is reused for every item; Rows.Add copies the values into a new row,
            // so later items do not overwrite earlier rows. An empty list gives a table with
            // columns and no rows.
            object[] Values = new object[PropertyCollection.Count];
            foreach (BOStockOut item in iList)
            {
                for (int i = 0; i < Values.Length; i++)
                {
                    Values[i] = PropertyCollection[i].GetValue(item);
                }
                Table.Rows.Add(Values);
            }

            return Table;
        }
        /// <summary>
        /// HSN Wise Calculation for GST
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static DataTable calculatehsn(DataTable dt)
        {
            DataTable dtGST = new DataTable();            
            dtGST = SetGSTGridStructure(dtGST);
            var groupedData = dt.AsEnumerable().GroupBy(r => r.Field<int>("HSNID"))
                                .Select(n => new { HSNID = n.Key, ItemID = n.FirstOrDefault()["ItemID"].ToString(), HSN = n.FirstOrDefault()["HSN"].ToString(), SGSTAmt = n.Sum(s => s.Field<decimal>("SGSTAmt")), CGSTAmt = n.Sum(s => s.Field<decimal>("CGSTAmt")), IGSTAmt = n.Sum(s => s.Field<decimal>("IGSTAmt")) });
            dtGST.Rows.Clear();
            string total;
            string HSN;
            foreach (var item in groupedData)
            {
                // A group is dropped when its first row has an ItemID of 0 or less.
                if (Convert.ToDouble(item.ItemID) > 0)
                {
                    // The amounts are formatted as "0.00" strings and converted back when stored
                    // in the double columns. For example, SGST 6 + CGST 6 + IGST 0 gives "12.00".
                    total = ((item.SGSTAmt + item.CGSTAmt + item.IGSTAmt)).ToString("0.00");
                    HSN = item.HSN;
                    dtGST.Rows.Add(item.HSNID, HSN, item.SGSTAmt.ToString("0.00"), item.CGSTAmt.ToString("0.00"), item.IGSTAmt.ToString("0.00"), total);
                }
            }
            
            return dtGST;
        }
        /// <summary>
        /// To Set HSN Structure In Data Table
        /// </summary>
        /// <param name="dtGST"></param>
        /// <returns></returns>
        private static DataTable SetGSTGridStructure(DataTable dtGST)
        {
            
            dtGST = new DataTable();
            dtGST.Columns.Add("HSNID", typeof(int)).DefaultValue = 0;
            dtGST.Columns.Add("HSN", typeof(string)).DefaultValue = "";
            dtGST.Columns.Add("SGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("CGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("IGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("Total", typeof(double)).DefaultValue = 0;
            return dtGST;
        }
        /// <summary>
        /// To Get HSN Wise Calculation In Sales Order
        /// </summary>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static object GetGSTDetail(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOStockOut objBOGEN = new BOStockOut();
            BOStockOutList objBOGENList = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
            DataTable dt = new DataTable();
            dt = ConvertListToDataTable(objBOGENList);
            DataTable dtGST = calculatehsn(dt);
            // The old summary is cleared before the new one is stored, so a stale list is not left
            // behind once this point is reached.
            HttpContext.Current.Session["BOHSNList"] = null;
            BOStockOutList objBListGEN = new BOStockOutList();

            if (Convert.ToInt32(dtGST.Rows.Count) > 0)
            {
                for (int i = 0; i < dtGST.Rows.Count; i++)
                {
                    objBOGEN = new BOStockOut();
                    objBOGEN.HSNID = Convert.ToInt32(dtGST.Rows[i]["HSNID"].ToString());
                    objBOGEN.HSN = dtGST.Rows[i]["HSN"].ToString();
                    objBOGEN.CGSTAmt = Convert.ToDecimal(dtGST.Rows[i]["CGSTAmt"].ToString());                    
                    objBOGEN.SGSTAmt = Convert.ToDecimal(dtGST.Rows[i]["SGSTAmt"].ToString());
                    objBOGEN.IGSTAmt = Convert.ToDecimal(dtGST.Rows[i]["IGSTAmt"].ToString());
                    objBOGEN.Total = Convert.ToDecimal(dtGST.Rows[i]["Total"].ToString());
                    objBListGEN.Add(objBOGEN);
                }
            }
            HttpContext.Current.Session["BOHSNList"] = objBListGEN;
            return objBListGEN;
        }
        
        /// <summary>
        /// To Save Sales Order
        /// </summary>
        /// <param name="bobj"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOResultMsg SaveSales(BOSales bobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objResult = new BOResultMsg();
            try
            {
                // Rights are read for the referring page. A new sale needs add rights and an
                // update needs modify rights. Without them the reply is null, the same as a failed
                // session check.
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (bobj.SalesID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                BOSales objSales = new BOSales();
                BOStockOutList objstockOuttList = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];

                // The posted header object itself is reused, with the session item list and the
                // current session and user IDs attached before saving.
                objSales = bobj;
                objSales.SalesItemList = objstockOuttList;
                objSales.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                objSales.LoginID = Common.GlobalProperties.UserLogin.UserID;
                BLSales objBLSales = new BLSales();
                // MsgID is whatever SaveData returns, while the success text depends only on
                // SalesID. A failure inside SaveData is reported through MsgID, and the catch
                // handles thrown errors.
                objResult.MsgID = objBLSales.SaveData(objSales);
                if (bobj.SalesID == 0)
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
        /// To Delete Sales Item Row Method
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public static bool EmptyRecord()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return false;
            }
            try
            {
                HttpContext.Current.Session["BOSalesItemList"] = null;
                return true;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }
        #endregion

        #region Load Recent Sales
        /// <summary>
        /// To Load Sales List WRT Date Filter
        /// </summary>
        /// <param name="FDate"></param>
        /// <param name="TDate"></param>
        /// <returns></returns>
        [WebMethod]
        public static List<BOSales> GetSalesListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<BOSales> boCombolist = new List<BOSales>();
            BLSales objBLSales = new BLSales();
            boCombolist = objBLSales.GetObjectList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return boCombolist;
        }

        /// <summary>
        /// To Get Sales By SalesID
        /// </summary>
        /// <param name="SalesID"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOSales GetSalesByID(int SalesID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOSales boSales = new BOSales();
            BLSales objBLSales = new BLSales();
            boSales = objBLSales.GetObjectSalesByID(SalesID);
            HttpContext.Current.Session["BOSales"] = boSales;
            HttpContext.Current.Session["BOSalesItemList"] = boSales.SalesItemList;
            return boSales;
        }

        /// <summary>
        /// To Cancel Sales
        /// </summary>
        /// <param name="SalesID"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOResultMsg CancelSales(int SalesID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            string spName = "";
            BOResultMsg objResult = new BOResultMsg();
            Database.Common.ParameterList objParamList = new Database.Common.ParameterList();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanModify)
                    return null;
                spName = "[Pharmacy_Sales_CancelSales]";
                objParamList.Add(new Database.Common.SQLParameter("@SalesID", SalesID));
                objParamList.Add(new Database.Common.SQLParameter("@LoginID", Common.GlobalProperties.UserLogin.UserID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(spName, objParamList, Database.Common.CommandType.StoredProcedure);
                objResult.Msg = "Sales Cancel Successfully";
                objResult.MsgID = 1;
            }
            catch (Exception)
            {
                objResult.Msg = "Sales Cancel Not Done";
                objResult.MsgID = 0;

            }
            return objResult;
        }
        #endregion

        #region Load Sales Order
        /// <summary>
        /// To Get Sales Order By ID
        /// </summary>
        /// <param name="POID"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOSales GetSalesOrderByID(int POID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOSales boSO = new BOSales();
            BOSales boSalesItemlst = new BOSales();
            BLSales objBLSales = new BLSales();
             boSalesItemlst = objBLSales.GetSalesObject(POID);
            HttpContext.Current.Session["BOSalesItemList"] = boSalesItemlst.SalesItemList;
            return boSalesItemlst;
        }
        #endregion

        #region Load Prescription
        /// <summary>
        /// To Delete Row in Sales
        /// </summary>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOStockOutList objSalesitemlist = (BOStockOutList)HttpContext.Current.Session["BOSalesItemList"];
            if (objSalesitemlist.Count > 1)
            {
                objSalesitemlist.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOSalesItemList"] = objSalesitemlist;
                return "1";
            }
            else
                return "0";

        }
        /// <summary>
        /// To Get Patient w.r.to UHID
        /// </summary>
        /// <param name="UHID"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOPatient GetPatientByUHID(string UHID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOPatient boPatient = new BOPatient();
            try
            {
                string PID = Common.GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + UHID.Trim().Replace("'", "''") + "'");
                if (PID != "")
                {
                    BLPatient objbl = new BLPatient();
                    boPatient = objbl.GetObject(Convert.ToInt32(PID));
                }
                return boPatient;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return boPatient;
            }
        }
        /// <summary>
        ///  To Load OPD List WRT Date
        /// </summary>
        /// <param name="FDate"></param>
        /// <param name="TDate"></param>
        /// <returns></returns>
        [WebMethod]
        public static List<BOOPDPrescription> GetOrderListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<BOOPDPrescription> boCombolist = new List<BOOPDPrescription>();
            BLSales objBLSales = new BLSales();
            boCombolist = objBLSales.GetOPDList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return boCombolist;
        }
        /// <summary>
        /// To Load Pres
        /// </summary>
        /// <param name="POID"></param>
        /// <returns></returns>
        [WebMethod]
        public static BOSales GetPresByID(int POID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOSales bopres = new BOSales();
            BOSales boPreslst = new BOSales();
            BLSales objBLSales = new BLSales();
            boPreslst = objBLSales.GetPresObject(POID);
            HttpContext.Current.Session["BOSalesItemList"] = boPreslst.SalesItemList;
            return boPreslst;
        }
        #endregion
        #endregion

       
    }
}

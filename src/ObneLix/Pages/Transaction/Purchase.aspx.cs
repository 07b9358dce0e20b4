/*
 * Serves a purchase entry page whose browser script edits a grid of stock-in lines through static
 * page methods, with the grid kept in session under "BOPurchaseItemList" instead of being posted
 * back. Page_Load clears that list and the HSN summary on the first request, and GetPurchaseByID
 * or GetPurchaseOrderByID can seed it from a stored record. AddRow, GetPurchaseItemDetail,
 * ModifyPurchaseItemDetails and DeleteRow then change rows by index, and GetGSTDetail groups the
 * rows into per-HSN tax totals. SavePurchase sends the session rows with the header to the
 * business layer. Tax math compares "CompanyState", set by GetOrderNumber, with "VendorState", set
 * by Getvendorstate, so both should run before quantities or rates are edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlTypes;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Web.Security;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data.SqlClient;
using Database.Common;
using Database.DatabaseHelper;
using Common;
using System.Web.Services;
using System.ComponentModel;
namespace ObneLix.Pages.Transaction
{
    public partial class Purchase : PageBase
    {
                #region Default Template Code :-

        /// <summary>
        /// Holds the master page's script manager; it is reassigned on every load.
        /// </summary>
        private ScriptManager ScriptManager;
        /// <summary>
        /// Kept in ViewState so the value survives postbacks of this page; it reads as 0 until
        /// Page_Load assigns it.
        /// </summary>
        private int LoginID
        {
            get 
            {
                if (this.ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }

            set
            {
                ViewState["LoginID"] = value;
            }
        }
        #endregion

        #region Page Properties
        
        /// <summary>
        /// Runs on every request, postbacks included: sets the title, clears the shared message
        /// control, and records the user and form ID before the browse check.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Purchase Order");           
            Message.ShowMessage(this.Master.MasterMessageControl, string.Empty, MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The "ID" query value is required here; ToString on a missing value throws before any
            // check runs.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());  
            if (FormAuthority.CanBrowse == false)
            {
                // Users without browse rights are sent to the site root, so nothing below runs for
                // them.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            // Only on the first request are the session grid and HSN summary cleared, so each
            // fresh visit starts an empty order while postbacks keep the rows being edited.
            if (!IsPostBack)
            {
                System.Web.HttpContext.Current.Session["BOPurchaseItemList"] = null;
                System.Web.HttpContext.Current.Session["BOHSNList"] = null;
            }
           
        }
        #endregion

        #region Bind ComboBox Method
        /// <summary>
        /// Returns the list for the drop-down named in BindFor, or null for an unknown name or an
        /// expired session. The vendor list gets a "--Select--" entry with ID 0 at index 0, so the
        /// client can treat 0 as "nothing chosen".
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            if (BindFor == "ddlVendor")
            {
                BOVendor objVendor = new BOVendor();
                objVendor.VendorID = 0;
                objVendor.VendorName = "--Select--";
                BLVendor objblVendor = new BLVendor();
                BOVendorList objBoVendorList = objblVendor.GetObjectList(1);
                objBoVendorList.Insert(0, objVendor);
                return objBoVendorList;
            }
            else if (BindFor == "ddlCompany")
            {
                BOCompanyMaster objCompany = new BOCompanyMaster();
                objCompany.CompanyID = 0;
                objCompany.CompanyType = "--Select--";
                BLCompanyMaster objblCompanyMaster = new BLCompanyMaster();
                // The company list is returned as the business layer builds it, without the
                // placeholder object created above.
                BOCompanyMasterList objBoCompanyMasterList = objblCompanyMaster.GetObjectList(0);
                return objBoCompanyMasterList;
            }
            else if (BindFor == "ddlPayMode")
            {
                BOComboDetails objcompany = new BOComboDetails();
                objcompany.ComboItem = "0";
                objcompany.ComboItem = "--Select--";
                // Payment modes come from the shared combo table under the "Paymode" key, with the
                // placeholder put first.
                BOComboDetailsList objBOComboDetailsList = GlobalMethods.GetComboItemList("Paymode");
                objBOComboDetailsList.Insert(0, objcompany);
                return objBOComboDetailsList;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Get Order Number
        /// <summary>
        /// Builds the next document number and also caches the owner's state in session as
        /// "CompanyState", which the tax branches in ModifyPurchaseItemDetails compare against; if
        /// this never runs, that value converts to 0.
        /// </summary>
        [WebMethod]
        public static BOResultMsg GetOrderNumber(int ID)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            HttpContext.Current.Session["CompanyState"] = GlobalMethods.GetColumnValue("tbOwner", "State", "");  
           
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                DLPurchase objorder = new DLPurchase();
                string FormatNo = objorder.getPurchaseNo(ID, "P");
                // The stored format is three '*'-separated parts: a prefix, a .NET date format,
                // and a trailing number. For example "A*yyyy*7" gives "A", then today's year, then
                // "7". A value with fewer than two '*' throws here and comes back as MsgID 0 with
                // the error text.
                string[] FormatNoArray = FormatNo.Split('*');
                string FormatValue = FormatNoArray[0];
                string DateValue = DateTime.Now.ToString(FormatNoArray[1]);
                string AttributionNo = FormatNoArray[2];
                objresult.Msg = FormatValue + DateValue + AttributionNo;
                objresult.MsgID = 1;
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objresult.MsgID = 0;
                objresult.Msg = ex.Message;
                return objresult;
            }
        }
        #endregion

        /// <summary>
        /// Returns "StateName/GSTIN" for the vendor in Msg, with MsgID 1 when the vendor's state ID
        /// equals the owner's state and 0 otherwise. On error, MsgID is also 0 but Msg holds the
        /// exception text.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Getvendorstate(int ID)
         {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                string Vendorstate = GlobalMethods.GetColumnValue("tbVendor INNER JOIN tbState ON tbVendor.StateID = tbState.stateID", "tbState.StateName", " tbvendor.vendorID=" + ID);                
                // The vendor's state ID is cached in session as "VendorState" for the intra-state
                // or inter-state tax choice made when quantities or rates change.
                HttpContext.Current.Session["VendorState"] = GlobalMethods.GetColumnValue("tbVendor", "stateID", "vendorID=" + ID);  
                string Companystate= GlobalMethods.GetColumnValue("tbOwner", "state", "");  
                string Gstin =  GlobalMethods.GetColumnValue("tbVendor", "GSTIN", "vendorID=" + ID);  
                objresult.Msg = Vendorstate + "/" + Gstin;
                // Convert.ToInt32 turns a null session value into 0, so a missing vendor state
                // only matches an owner state of 0.
                if (Convert.ToInt32(HttpContext.Current.Session["VendorState"]) != Convert.ToInt32(Companystate))
                {
                    objresult.MsgID = 0;
                }
                else
                {
                    objresult.MsgID = 1;
                }
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objresult.MsgID = 0;
                objresult.Msg = ex.Message;
                return objresult;
            }
        }

        #region Get ItemList For AutoComplete Textbox

        // Generate item List For working Of Auto Completeion Texbox
        #region Add A new Row after
        /// <summary>
        /// Function Add a New row after the Given row index
        /// </summary>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        [WebMethod]
        public static string AddRow(int RowIndex)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                BOStockINList Lstitem = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
                if (Lstitem == null)
                {
                    Lstitem = new BOStockINList();
                }
                BOStockIN objentity = new BOStockIN();
                Lstitem.Insert(RowIndex + 1, objentity);
                HttpContext.Current.Session["BOPurchaseItemList"] = Lstitem;
                return "1";
            }
            catch (Exception)
            {
                return "0";
            }
        }

        #endregion        

        /// <summary>
        /// Supplies every item name from the item list for the client's auto-complete box; an
        /// expired session gets null instead of an array.
        /// </summary>
        [WebMethod]
        public static string[] PurchaseItemList()
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;System.Data.DataTable dttestlist = new DataTable();
            BLItem objblitem = new BLItem();
            dttestlist = objblitem.GetItemList(1);
            // Only the ItemName column is projected, so the client matches on names alone and
            // later resolves the item through GetPurchaseItemDetail.
            string[] arrItemname = (from DataRow dr in dttestlist.Rows select dr["ItemName"].ToString()).ToArray();
            return arrItemname;
        }

        #endregion

        /// <summary>
        /// Fills the session row at RowIndex from the first item whose ColName column equals
        /// ColValue. The session list must already exist and hold that index. If no item matches,
        /// the row comes back unchanged.
        /// </summary>
        [WebMethod]
        public static object GetPurchaseItemDetail(string ColName, string ColValue, int RowIndex)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOPurchase objPurchase = new BOPurchase();
            BOStockIN objItems = new BOStockIN();
            BOStockINList objitemlist = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            objItems = objitemlist[RowIndex];
            // Column names are limited to letters, digits and underscores because ColName goes
            // into the SQL text as is; anything else returns the row untouched.
            if (string.IsNullOrEmpty(ColName) || !ColName.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
            {
                return objItems;
            }
            // The value is quoted with single quotes doubled, so "O'Neil" is sent as 'O''Neil'.
            // Deleted or locked items never match.
            string selectQuery = "SELECT * from tbitem where " + ColName + "='" + (ColValue ?? "").Replace("'", "''") + "' and IsDeleted=0 and IsLock=0";
            DataTable dtitemList = GlobalMethods.GetDataTableByQuery(selectQuery);
            if (dtitemList.Rows.Count > 0)
            {
                objItems.HSNID = Convert.ToInt32(dtitemList.Rows[0]["HSNID"].ToString());
                selectQuery = "SELECT * from tbhsnMaster where HSNID='" + objItems.HSNID + "'and IsDeleted=0 and IsLock=0";
                DataTable dtgstList = GlobalMethods.GetDataTableByQuery(selectQuery);
                // GST percentages come from the item's HSN record. When that record is missing or
                // deleted, the row keeps its earlier HSN and rates.
                if (dtgstList.Rows.Count > 0)
                {
                    objItems.HSN = dtgstList.Rows[0]["HSN"].ToString();
                    objItems.CGST = Convert.ToDecimal(dtgstList.Rows[0]["CGST"].ToString());
                    objItems.IGST = Convert.ToDecimal(dtgstList.Rows[0]["IGST"].ToString());
                    objItems.SGST = Convert.ToDecimal(dtgstList.Rows[0]["SGST"].ToString());

                }
                // Index is the 1-based display number of the row, so grid row 0 shows as 1.
                objItems.Index = RowIndex + 1;
                objItems.ItemID = Convert.ToInt32(dtitemList.Rows[0]["ItemID"]);
                objItems.ItemCode = dtitemList.Rows[0]["ItemCode"].ToString();
                objItems.ItemName = dtitemList.Rows[0]["ItemName"].ToString();
                objItems.MfgDate = System.DateTime.Now.ToString("MM/yy");
                objItems.ExpDate = System.DateTime.Now.ToString("MM/yy");
                objItems.Batch = "";
                // All quantities, tax amounts and totals restart at zero for the newly chosen
                // item. Rate starts at the item's MRP, and mfg and expiry dates default to the
                // current month as MM/yy.
                objItems.Qty = 0;
                objItems.Deal = 0;
                objItems.NetQty = 0;
                objItems.CGSTAmt = 0;
                objItems.SGSTAmt = 0;
                objItems.IGSTAmt = 0;
                objItems.Total = 0;
                objItems.NetQty = 0;
                objItems.ApplyBatch = dtitemList.Rows[0]["ApplyBatch"].ToString();
                objItems.Rate = Convert.ToDecimal(dtitemList.Rows[0]["MRP"].ToString());
                objItems.Amount = 0;
                // objItems is already the object at RowIndex in the session list, so GridStructure
                // removes it and puts it back at the same position; the list's order and count do
                // not change.
                GridStructure(objItems, RowIndex);
                return objItems;
            }
            else
            {
                return objItems;
            }
        }

        /// <summary>
        /// Reports whether any session row has this ItemID and exactly this Batch string. A missing
        /// list or expired session gives false, so callers treat it as "not a duplicate".
        /// </summary>
        [WebMethod]
        public static Boolean CheckItemIDExist(int ItemID, string Batch)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return false;
            BOStockINList ObjPurchaseList = new BOStockINList();
            ObjPurchaseList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            if (ObjPurchaseList != null)
            {
                if (ObjPurchaseList.Any(w => w.ItemID == ItemID && w.Batch == Batch))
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
        /// Puts objPurchaseitem at rowindex in the session list, replacing any row already there.
        /// With rowindex equal to Count it appends, and a larger index makes Insert throw to the
        /// caller.
        /// </summary>
        [WebMethod]
        public static void GridStructure(BOStockIN objPurchaseitem, int rowindex = 0)
        {
            BOStockINList objpurchaseitemlist = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            if (objpurchaseitemlist == null)
            {
                objpurchaseitemlist = new BOStockINList();
            }
            if (objpurchaseitemlist != null)
            {
                if (objpurchaseitemlist.Count > rowindex)
                {
                    objpurchaseitemlist.RemoveAt(rowindex);
                }
                objpurchaseitemlist.Insert(rowindex, objPurchaseitem);
            }
            HttpContext.Current.Session["BOPurchaseItemList"] = objpurchaseitemlist;
        }

        /// <summary>
        /// Applies one cell edit to the session row at RowIndex and returns the whole list. It
        /// returns "Already Exist !" when the duplicate check fails, null on any exception, and
        /// null for an expired session. Column names not handled below leave the row unchanged but
        /// still return the list.
        /// </summary>
        [WebMethod]
        public static object ModifyPurchaseItemDetails(string ColName, string ColValue, int RowIndex)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                BOStockINList objstockinlist = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
                // The duplicate check always passes ColValue as the batch, whatever the edited
                // column is. The edit proceeds only when no row has this row's ItemID and a Batch
                // equal to ColValue.
                if (!CheckItemIDExist(Convert.ToInt32(objstockinlist[RowIndex].ItemID), ColValue))
                {
                    if (ColName == "Batch")
                    {
                        objstockinlist[RowIndex].Batch = ColValue;
                    }
                    if (ColName == "MRP")
                    {
                        objstockinlist[RowIndex].Rate = Convert.ToDecimal(ColValue);
                        // Amount is Qty times Rate, with Qty truncated to an int first. For
                        // example Qty 10 at Rate 25 gives 250.
                        objstockinlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objstockinlist[RowIndex].Qty) * Convert.ToDecimal(objstockinlist[RowIndex].Rate));

                       

                        // A vendor in the same state as the owner is charged CGST and SGST, and
                        // any other vendor is charged IGST. A zero percentage leaves that tax
                        // amount at its earlier value.
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["VendorState"]))
                        {
                            if (objstockinlist[RowIndex].CGST != 0)
                            { objstockinlist[RowIndex].CGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].CGST) / 100; }
                            if (objstockinlist[RowIndex].SGST != 0)
                            { objstockinlist[RowIndex].SGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].SGST) / 100; }
                        }
                        else
                        {
                            if (objstockinlist[RowIndex].IGST != 0)
                            {
                                objstockinlist[RowIndex].IGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].IGST) / 100;
                            }
                        }

                        // Total holds only the tax sum, and TaxType holds the tax-inclusive line
                        // value as text. For example, an Amount of 250 at CGST 6% and SGST 6%
                        // gives 15 + 15, so Total is 30 and TaxType is "280".
                        objstockinlist[RowIndex].Total = objstockinlist[RowIndex].IGSTAmt + objstockinlist[RowIndex].SGSTAmt + objstockinlist[RowIndex].CGSTAmt;
                        objstockinlist[RowIndex].TaxType = (objstockinlist[RowIndex].Total + objstockinlist[RowIndex].Amount).ToString();
                    }
                    else if (ColName == "Qty")
                    {
                        // Convert.ToInt32 throws on non-numeric or fractional text such as "2.5";
                        // the catch below then returns null and the session list is left as it was
                        // before this call.
                        objstockinlist[RowIndex].Qty = Convert.ToInt32(ColValue);
                        objstockinlist[RowIndex].Amount = Convert.ToDecimal(Convert.ToInt32(objstockinlist[RowIndex].Qty) * Convert.ToDecimal(objstockinlist[RowIndex].Rate));
                      

                        // NetQty is paid quantity plus free quantity, for example Qty 10 with Deal
                        // 2 gives 12.
                        objstockinlist[RowIndex].NetQty = Convert.ToInt32(objstockinlist[RowIndex].Qty) + Convert.ToInt32(objstockinlist[RowIndex].Deal);
                        if (Convert.ToInt32(HttpContext.Current.Session["CompanyState"]) == Convert.ToInt32(HttpContext.Current.Session["VendorState"]))
                        {
                            if (objstockinlist[RowIndex].CGST != 0)
                            {
                                objstockinlist[RowIndex].CGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].CGST) / 100;
                            }
                            if (objstockinlist[RowIndex].SGST != 0)
                            {
                                objstockinlist[RowIndex].SGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].SGST) / 100;
                            }
                        }
                        else
                        {

                            if (objstockinlist[RowIndex].IGST != 0)
                            {
                                objstockinlist[RowIndex].IGSTAmt = (objstockinlist[RowIndex].Amount * objstockinlist[RowIndex].IGST) / 100;
                            }
                        }

                        objstockinlist[RowIndex].Total = objstockinlist[RowIndex].IGSTAmt + objstockinlist[RowIndex].SGSTAmt + objstockinlist[RowIndex].CGSTAmt;
                        objstockinlist[RowIndex].TaxType = (objstockinlist[RowIndex].Total + objstockinlist[RowIndex].Amount).ToString();
                    }
                    else if (ColName == "Deal")
                    {
                        // Changing Deal only updates NetQty. Amount and taxes are left alone,
                        // because the free quantity is not priced.
                        objstockinlist[RowIndex].Deal = Convert.ToInt32(ColValue);
                        objstockinlist[RowIndex].NetQty = Convert.ToInt32(objstockinlist[RowIndex].Qty) + Convert.ToInt32(objstockinlist[RowIndex].Deal);
                    }
                    else if (ColName == "Netqty")
                    {
                        // NetQty and Amount can also be overwritten directly, and this does not
                        // recompute taxes or totals.
                        objstockinlist[RowIndex].NetQty = Convert.ToInt32(ColValue);
                    }
                    else if (ColName == "Amount")
                    {
                        objstockinlist[RowIndex].Amount = Convert.ToDecimal(ColValue);

                    }


                }
                else
                {
                    return "Already Exist !";
                }
                // Stores the list back in session so the next edit, GetGSTDetail and SavePurchase
                // see the change.
                HttpContext.Current.Session["BOPurchaseItemList"] = objstockinlist;
                return objstockinlist;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region GenerateHSN
        /// <summary>
        /// Turns the grid rows into a DataTable with one column per public property of BOStockIN,
        /// named and typed after the property. Nullable property types are unwrapped because
        /// DataTable columns cannot be declared as Nullable&lt;T&gt;.
        /// </summary>
        public static DataTable ConvertListToDataTable(BOStockINList iList)
        {
            DataTable dataTable = new DataTable();
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(typeof(BOStockIN));
            for (int i = 0; i < propertyDescriptorCollection.Count; ++i)
            {
                PropertyDescriptor propertyDescriptor = propertyDescriptorCollection[i];
                Type type = propertyDescriptor.PropertyType;

                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    type = Nullable.GetUnderlyingType(type);


                dataTable.Columns.Add(propertyDescriptor.Name, type);
            }

            // A single values buffer is reused for every row; DataRowCollection.Add copies it into
            // the new row, so overwriting it on the next item does not change rows already added.
            object[] values = new object[propertyDescriptorCollection.Count];
            foreach (BOStockIN iListItem in iList)
            {
                for (int i = 0; i < values.Length; ++i)
                    values[i] = propertyDescriptorCollection[i].GetValue(iListItem);

                dataTable.Rows.Add(values);
            }



            return dataTable;

        }

        /// <summary>
        /// Groups the line table by HSNID and sums the three tax amounts per group into the GST
        /// summary layout. HSN text and ItemID are taken from the first row of each group.
        /// </summary>
        public static DataTable calculatehsn(DataTable dt)
        {

            var data = new DataTable();
            data = SetGSTGridStructure(data);

            // Field<int> and Field<decimal> require HSNID to be stored as int and the tax amounts
            // as decimal, matching the column types that ConvertListToDataTable takes from
            // BOStockIN.
            var query = from r in dt.AsEnumerable()
                        group r by r.Field<int>("HSNID") into n
                        select new
                        {
                            HSNID = n.Key,
                            ItemID = n.FirstOrDefault()["ItemID"].ToString(),
                            HSN = n.FirstOrDefault()["HSN"].ToString(),
                            SGSTAmt = n.Sum(s => s.Field<decimal>("SGSTAmt")),
                            CGSTAmt = n.Sum(s => s.Field<decimal>("CGSTAmt")),
                            IGSTAmt = n.Sum(s => s.Field<decimal>("IGSTAmt"))
                        };
            data.Rows.Clear();
            foreach (var item in query)
            {
                // A group is dropped when its first row has an ItemID that is not above zero, such
                // as a row left blank by AddRow without a chosen item.
                if (Convert.ToDouble(item.ItemID) > 0)
                {
                    // For example, two rows under one HSN with CGSTAmt 15 and 7.5 and SGSTAmt 15
                    // and 7.5 give CGST "22.50", SGST "22.50" and Tax "45.00". The text values are
                    // converted to the double columns when the row is added.
                    var Total = item.SGSTAmt + item.CGSTAmt + item.IGSTAmt;
                    string Tax = Total.ToString("0.00");
                    string HSN = item.HSN;
                    data.Rows.Add(item.HSNID, HSN, item.SGSTAmt.ToString("0.00"), item.CGSTAmt.ToString("0.00"), item.IGSTAmt.ToString("0.00"), Tax);
                }
            }
            return data;
        }


        /// <summary>
        /// The incoming table is replaced, not changed. The six columns are created in the order
        /// calculatehsn passes values to Rows.Add, so the two must change together.
        /// </summary>
        private static DataTable SetGSTGridStructure(DataTable dtGST)
        {
            dtGST = new DataTable();
            dtGST.Columns.Add("HSNID", typeof(Int32)).DefaultValue = 0;
            dtGST.Columns.Add("HSN", typeof(string)).DefaultValue = "";
            dtGST.Columns.Add("SGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("CGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("IGSTAmt", typeof(double)).DefaultValue = 0;
            dtGST.Columns.Add("Total", typeof(double)).DefaultValue = 0;
            return dtGST;
        }

        /// <summary>
        /// Rebuilds the per-HSN tax summary from the whole session grid, stores it in session as
        /// "BOHSNList" and returns it. The RowIndex argument does not affect the result.
        /// </summary>
        [WebMethod]
        public static object GetGSTDetail(int RowIndex)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOStockIN objGST = new BOStockIN();
            BOStockINList objItemList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];

            DataTable dtIndentItem = ConvertListToDataTable(objItemList);
            DataTable dtHSNList = calculatehsn(dtIndentItem);
            // The old summary is cleared first, and then replaced with the new list, which can be
            // empty.
            HttpContext.Current.Session["BOHSNList"] = null;
            BOStockINList objold = new BOStockINList();
            if (dtHSNList.Rows.Count > 0)
            {
                for (int i = 0; i < dtHSNList.Rows.Count; i++)
                {
                    objGST = new BOStockIN();
                    // Each summary row is rebuilt as a BOStockIN carrying only the HSN fields, the
                    // tax amounts and Total, where Total is the tax sum.
                    objGST.HSNID = Convert.ToInt32(dtHSNList.Rows[i]["HSNID"].ToString());
                    objGST.HSN = dtHSNList.Rows[i]["HSN"].ToString();
                    objGST.CGSTAmt = Convert.ToDecimal(dtHSNList.Rows[i]["CGSTAmt"].ToString());
                    objGST.SGSTAmt = Convert.ToDecimal(dtHSNList.Rows[i]["SGSTAmt"].ToString());
                    objGST.IGSTAmt = Convert.ToDecimal(dtHSNList.Rows[i]["IGSTAmt"].ToString());
                    objGST.Total = Convert.ToDecimal(dtHSNList.Rows[i]["Total"].ToString());
                    objold.Add(objGST);
                }
            }
            HttpContext.Current.Session["BOHSNList"] = objold;
            return objold;

        }

        #endregion

        #region Save/Edit Data
        /// <summary>
        /// Saves or updates the header sent by the client, together with the item rows held in
        /// session. A purchaseID of 0 means a new purchase.
        /// </summary>
        [WebMethod]
        public static BOResultMsg SavePurchase(BOPurchase bobj)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;

            BOResultMsg objResult = new BOResultMsg();
            try
            {
                // Rights are read from the referring page's form, so saving a new purchase needs
                // add rights and saving an existing one needs modify rights. Without them the
                // client gets null, not an error message.
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (bobj.purchaseID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                BOPurchase objPurchase = new BOPurchase();
                BOStockINList BOStockINList = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
                objPurchase = bobj;
                // The client header does not carry the lines; they always come from the session
                // list, so the grid must have been built or loaded in this session.
                objPurchase.PurchaseItemList = BOStockINList;
                objPurchase.SessionID = GlobalProperties.UserLogin.SessionID;
                objPurchase.LoginID = GlobalProperties.UserLogin.UserID;
                BLPurchase objBLPurchase = new BLPurchase();
                // MsgID is whatever SaveData returns, while the text is chosen only by whether
                // purchaseID was 0, and does not depend on that result.
                objResult.MsgID = objBLPurchase.SaveData(objPurchase);
                if (bobj.purchaseID == 0)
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
                GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }
        #endregion

        #region Empty Purchase Session
         /// <summary>
         /// Clears only the session item list, so a new purchase can start. The HSN summary in
         /// "BOHSNList" is left as it is.
         /// </summary>
         [WebMethod]
         public static bool EmptyRecord()
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return false;
            try
            {
                HttpContext.Current.Session["BOPurchaseItemList"] = null;
                return true;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }

        }
        #endregion

        #region GetListdByDate
        /// <summary>
        /// Lists purchase orders between the two dates. The dates are passed as strings and the
        /// results are limited to the current login session ID.
        /// </summary>
        [WebMethod]
        public static List<BOPurchaseOrder> GetOrderListByDate(string FDate, string TDate)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<BOPurchaseOrder> objlist = new List<BOPurchaseOrder>();
            BLPurchaseOrder objorder = new BLPurchaseOrder();
            objlist = objorder.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objlist;
        }
        #endregion

        #region GetListdByDate
        /// <summary>
        /// Lists purchases between the two dates in the same way, limited to the current session
        /// ID.
        /// </summary>
        [WebMethod]
        public static List<BOPurchase> GetPurchaseListByDate(string FDate, string TDate)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<BOPurchase> objlist = new List<BOPurchase>();
            BLPurchase objblpurchase = new BLPurchase();
            objlist = objblpurchase.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objlist;
        }
        #endregion

        #region GetObjectByID
        /// <summary>
        /// Loads a stored purchase of type "P" and puts its lines into the session grid, so later
        /// row edits and SavePurchase work on that record.
        /// </summary>
        [WebMethod]
        public static BOPurchase GetPurchaseByID(int PurchaseID)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOPurchase objpurchaseorder = new BOPurchase();
            BLPurchase objblpurchaseorder = new BLPurchase();
            objpurchaseorder = objblpurchaseorder.GetObjectPurchaseByID(PurchaseID, "P");
            HttpContext.Current.Session["BOPurchaseItemList"] = objpurchaseorder.PurchaseItemList;
            return objpurchaseorder;
        }
        #endregion

        #region Cancel Purchase
        /// <summary>
        /// Cancels a purchase through a stored procedure that receives the purchase ID and the
        /// current user. It needs modify rights on the referring form; without them the client gets
        /// null. Any database error is reported only as MsgID 0 with a fixed text and is not
        /// logged.
        /// </summary>
        [WebMethod]
        public static BOResultMsg CancelPurchase(int PurchaseID)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            string sqlCmd = "";
            BOResultMsg objMsg = new BOResultMsg();
            ParameterList objParameterList = new ParameterList();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanModify)
                    return null;
                sqlCmd = "[Pharmacy_CancelPurchase]";
                objParameterList.Add(new SQLParameter("@PurchaseID", PurchaseID));
                objParameterList.Add(new SQLParameter("@LoginID", GlobalProperties.UserLogin.UserID));
                ExecuteQuery.ExecuteNonQuery(sqlCmd, objParameterList, 0);
                objMsg.Msg = "Purchase Cancel Successfully";
                objMsg.MsgID = 1;
            }
            catch (Exception)
            {
                objMsg.Msg = "Purchase Cancel Not Done";
                objMsg.MsgID = 0;
            }
            return objMsg;
        }
        #endregion
                
        #region Get Purchase Order/View Order
        /// <summary>
        /// Loads the purchase built from the given purchase order ID and puts its lines into the
        /// session grid, so the order can be turned into a purchase by editing and saving.
        /// </summary>
        [WebMethod]
        public static BOPurchase GetPurchaseOrderByID(int POID)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOPurchase objpurchaseorder = new BOPurchase();
            BOPurchase objorder = new BOPurchase();
            BLPurchase objblpurchase = new BLPurchase();
            objorder = objblpurchase.GetPurchaseObject(POID);
            HttpContext.Current.Session["BOPurchaseItemList"] = objorder.PurchaseItemList;
            return objorder;

        }
        #endregion

        #region Delete Add Row Function
        [WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            //Check Session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOStockINList lstPOItem = (BOStockINList)HttpContext.Current.Session["BOPurchaseItemList"];
            // The last remaining row is never removed; "0" tells the client so, which keeps at
            // least one editable row in the grid.
            if (lstPOItem.Count > 1)
            {
                lstPOItem.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOPurchaseItemList"] = lstPOItem;
                return "1";
            }
            else
            {
                return "0";
            }           
        }
        #endregion
        
    }
}

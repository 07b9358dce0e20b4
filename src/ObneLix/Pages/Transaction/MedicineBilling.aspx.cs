/*
 * Runs the pharmacy billing page, whose item grid is kept in Session["BOMedicineBillingItemList"]
 * on the server while the browser edits it through static page methods. On first load, Page_Load
 * fills the dropdowns, applies defaults from the settings, shows the next reg no and barcode, and
 * empties the session list. GetTestDetail, GridStructure, AddRow, DeleteRow and ModifyTestDetails
 * then change that list row by row. SaveMedicineBilling reads the list back, joins it with the
 * patient and receipt objects the client sends, and passes the bundle to
 * BLMedicineBilling.SaveData. GetOPDProcedureByID loads a saved bill's items into the same list,
 * and EmptyRecord clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Security.BusinessLogic.UserAccess;
using Common;
using ObneLix.MasterPages;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Globalization;
using System.Web.Services;
using System.Web.Configuration;
using System.Web.Script.Serialization;


namespace ObneLix.Pages.Transaction
{
    public partial class MedicineBilling : PageBase
    {
        #region Page Events
        /// <summary>
        /// Hides the base Master property so the page can call SetPageTitle on the layout. The cast
        /// throws InvalidCastException if the page runs under a master page that is not a
        /// MasterPageMain.
        /// </summary>
        public new MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Sets the title, reads the form ID, and sends users without browse rights to
        /// Default.aspx. Only on the first GET does it reset the item list and fill the form, so
        /// postbacks keep what the user entered.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Master.SetPageTitle("Pharmacy Billing");
            // If the ID key is missing, ToString on the null value throws NullReferenceException.
            // A value outside -32768..32767 makes Convert.ToInt16 throw OverflowException, and
            // non-numeric text throws FormatException.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (FormAuthority.CanBrowse == false)
            {
                // Response.Redirect with one argument ends the response, so none of the setup
                // below runs for a user who may not browse.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
            if (!IsPostBack)
            {
                // Drops any item list left in this session by an earlier bill, so the grid methods
                // below start from an empty list when a new bill is opened.
                HttpContext.Current.Session["BOMedicineBillingItemList"] = null;
                HttpContext.Current.Session["BOMedicineBillingItemList"] = null;
                BindAllCombobox();
                ddlPInitial.Focus();
                // The dd/MM/yyyy pattern is the same one SaveMedicineBilling uses with ParseExact
                // on MedicineDate for the back-date check, so this default always parses.
                txtDate.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                // The list holds the next reg no at [0], the next barcode at [1] and the next UHID
                // at [2]. Only the first two are shown. The barcode is written both to the textbox
                // and to the label.
                List<string> List = GetMaxRegNo_Barcode_UHID(txtDate.Text);
                txtRegNo.Text = List[0];
                txtBarcode.Text = List[1];
                lblBarcode.InnerText = List[1];
                // Must run after BindAllCombobox: FormSettings sets ddlPayMode.SelectedValue,
                // which only works once the pay mode items have been bound.
                FormSettings();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads GlobalProperties.Settings entries named "OPDPROCEDURE ..." and turns them into
        /// initial control states. Each entry counts only when it is present and its Value is true.
        /// Most also need IsDefault true and a non-empty DefaultValue. The empty catch swallows any
        /// exception, so a failure in one block leaves every later block unapplied.
        /// </summary>
        private void FormSettings()
        {
            try
            {
                String str = "";
                //PayMode
                if (GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE PAYMODE"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").DefaultValue != "")
                            {
                                // If DefaultValue matches no bound pay mode item, the DropDownList
                                // setter throws ArgumentOutOfRangeException. The catch then skips
                                // the report, column and report-type defaults as well.
                                ddlPayMode.SelectedValue = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").DefaultValue;
                            }
                        }
                    }
                }
                //Report
                if (GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").DefaultValue != "")
                            {
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").DefaultValue;
                                // The comparisons are exact and case-sensitive. "RECEIPT+DEPTSLIP"
                                // ticks both boxes. Any other text leaves both checkboxes as they
                                // were.
                                if (str == "DEPTSLIP")
                                {
                                    chkDeptSlip.Checked = true;
                                }
                                if (str == "RECEIPT")
                                {
                                    chkReceipt.Checked = true;
                                }
                                if (str == "RECEIPT+DEPTSLIP")
                                {
                                    chkDeptSlip.Checked = true;
                                    chkReceipt.Checked = true;
                                }
                            }
                        }
                    }
                }
                //Move in column
                if (GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").Value == true)
                    {
                        // Value alone turns the checkbox on. When a non-empty DefaultValue is also
                        // set, the checkbox is cleared and turned back on only if the logged-in
                        // role matches one of the letters in that value.
                        chkMoveAllColumns.Checked = true;
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").DefaultValue != "")
                            {
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").DefaultValue;

                                if (str != "")
                                {
                                    chkMoveAllColumns.Checked = false;
                                    
                                    // The branches map "A" to RoleID 1, "S" to 2 and "C" to 3.
                                    // Combined codes must be written in the order AS, AC, SC or
                                    // ASC. For example, "AC" ticks the box for RoleID 3 but not
                                    // for 2, and "CA" matches no branch, so the box stays unticked
                                    // for every role.
                                    Int32 RoleID = GlobalProperties.UserLogin.RoleID;
                                    if (str == "A" && RoleID == 1)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "S" && RoleID == 2)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "C" && RoleID == 3)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    //A,S
                                    else if (str == "AS")
                                    {
                                        if (RoleID == 1 || RoleID == 2)
                                        {
                                            chkMoveAllColumns.Checked = true;
                                        }
                                    }
                                    //A,C
                                    else if (str == "AC")
                                    {
                                        if (RoleID == 1 || RoleID == 3)
                                        {
                                            chkMoveAllColumns.Checked = true;
                                        }

                                    }
                                    //S,C
                                    else if (str == "SC")
                                    {
                                        if (RoleID == 2 || RoleID == 3)
                                        {
                                            chkMoveAllColumns.Checked = true;
                                        }

                                    }
                                    //A,S,C
                                    else if (str == "ASC")
                                    {
                                        if (RoleID == 1 || RoleID == 2 || RoleID == 3)
                                        {
                                            chkMoveAllColumns.Checked = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //ReportType
                if (GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE REPORT TYPE"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").DefaultValue != "")
                            {
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").DefaultValue;

                                if (str != "")
                                {
                                    // Each recognised value ticks exactly one channel checkbox.
                                    // Unknown text, or text in a different case, leaves all five
                                    // unchanged.
                                    if (str == "SMS")
                                    {
                                        chkIsSMS.Checked = true;
                                    }
                                    if (str == "EMAIL")
                                    {
                                        chkIsEmail.Checked = true;
                                    }
                                    if (str == "POST")
                                    {
                                        chkIsPost.Checked = true;
                                    }
                                    if (str == "INSTA")
                                    {
                                        chkIsInsta.Checked = true;
                                    }
                                    if (str == "PRINT")
                                    {
                                        chkIsPrint.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Page_Load calls this page method directly, and the client can call it for another date.
        /// Each number comes from GlobalMethods.GetMaxSNo for its own series, the given date and
        /// the login's SessionID. It returns null when there is no valid user session.
        /// </summary>
        [WebMethod]
        public static List<string> GetMaxRegNo_Barcode_UHID(string Date)
        {
            if (!UserSession.CheckSession()) { return null; }
            return new List<string> { GlobalMethods.GetMaxSNo("MedicineBillingRegNo", Date, GlobalProperties.UserLogin.SessionID).ToString(),
                GlobalMethods.GetMaxSNo("MedicineBillingBarcode", Date, GlobalProperties.UserLogin.SessionID).ToString(),GlobalMethods.GetMaxSNo("UHID", Date, GlobalProperties.UserLogin.SessionID).ToString() };
        }

        /// <summary>
        /// Returns the departments for a bill type, filtered with the "MEDICINE" form name, with a
        /// "--Select--" entry of DeptId 0 put first. The ddlDepartment branch of BindComboBox
        /// instead asks for bill type 1 with "OPDProcedure".
        /// </summary>
        [WebMethod]
        public static BODepartmentList BindDepartment(int BillTypeID)
        {
            if (!UserSession.CheckSession()) { return null; }
            BLDepartment objBLDept = new BLDepartment();
            BODepartment objBODept = new BODepartment();
            objBODept.DeptId = 0;
            objBODept.DeptName = "--Select--";
            BODepartmentList lstBODept = objBLDept.GetDeptListByBillTypeID(BillTypeID, "MEDICINE");
            lstBODept.Insert(0, objBODept);
            return lstBODept;
        }

        /// <summary>
        /// Binds each dropdown to the list that BindComboBox returns for its control name. The text
        /// and value fields must match the property names of that list's item type. ddlPInitial
        /// uses Gender as its value, so picking an initial gives a gender code. ddlPayMode uses
        /// ComboItem for both text and value.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlBillType.DataSource = BindComboBox("ddlBillType");
            ddlBillType.DataTextField = "BillName";
            ddlBillType.DataValueField = "BillTypeId";
            ddlBillType.DataBind();

            ddlPInitial.DataSource = BindComboBox("ddlPInitial");
            ddlPInitial.DataTextField = "InitialName";
            ddlPInitial.DataValueField = "Gender";
            ddlPInitial.DataBind();

            ddlArea.DataSource = BindComboBox("ddlArea");
            ddlArea.DataTextField = "FieldValue";
            ddlArea.DataValueField = "MasterDetailID";
            ddlArea.DataBind();

            ddlDoctor.DataSource = BindComboBox("ddlDoctor");
            ddlDoctor.DataTextField = "DoctorDetail";
            ddlDoctor.DataValueField = "ID";
            ddlDoctor.DataBind();

            ddlPType.DataSource = BindComboBox("ddlPType");
            ddlPType.DataTextField = "FieldValue";
            ddlPType.DataValueField = "MasterDetailID";
            ddlPType.DataBind();

            ddlSample.DataSource = BindComboBox("ddlSample");
            ddlSample.DataTextField = "SampleName";
            ddlSample.DataValueField = "SampleId";
            ddlSample.DataBind();

            ddlDepartment.DataSource = BindComboBox("ddlDepartment");
            ddlDepartment.DataTextField = "DeptName";
            ddlDepartment.DataValueField = "DeptId";
            ddlDepartment.DataBind();

            ddlPanel.DataSource = BindComboBox("ddlPanel");
            ddlPanel.DataTextField = "PanelName";
            ddlPanel.DataValueField = "PanelId";
            ddlPanel.DataBind();

            ddlExtraBy.DataSource = BindComboBox("ddlExtraBy");
            ddlExtraBy.DataTextField = "FieldValue";
            ddlExtraBy.DataValueField = "MasterDetailID";
            ddlExtraBy.DataBind();

            ddlDiscBy.DataSource = BindComboBox("ddlDiscBy");
            ddlDiscBy.DataTextField = "FieldValue";
            ddlDiscBy.DataValueField = "MasterDetailID";
            ddlDiscBy.DataBind();

            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            ddlPayMode.DataValueField = "ComboItem";
            ddlPayMode.DataBind();
        }

        /// <summary>
        /// Picks a source list by control name and puts a "--Select--" placeholder with id 0 (or
        /// "0") at index 0. The return type is object so one page method can hand any of these list
        /// types to the client. An unknown name, or a missing session, returns null. The ddlBank
        /// branch is reachable only through this page method, since BindAllCombobox does not bind a
        /// bank list.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession()) { return null; }
            if (BindFor == "ddlBillType")
            {
                BOBillType objBput = new BOBillType();
                objBput.BillTypeId = 0;
                objBput.BillName = "--Select--";
                BLBillType objBLBill = new BLBillType();
                BOBillTypeList lst = objBLBill.GetBillTypeListByFormName("MEDICINE");
                lst.Insert(0, objBput);
                return lst;
            }
            if (BindFor == "ddlPInitial")
            {
                BOInitial binit = new BOInitial();
                binit.Gender = "0";
                binit.InitialName = "--Select--";
                BOInitialList lst = GlobalMethods.GetInitialList();
                lst.Insert(0, binit);
                return lst;
            }
            if (BindFor == "ddlArea")
            {
                BOMasterDetail bmasterDetail = new BOMasterDetail();
                bmasterDetail.MasterDetailID = 0;
                bmasterDetail.FieldValue = "--Select--";
                BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Area");
                lst.Insert(0, bmasterDetail);
                return lst;
            }
            
            if (BindFor == "ddlDoctor")
            {
                BLDoctor objBLDoctor = new BLDoctor();
                BODoctor objBoDoctor = new BODoctor();
                objBoDoctor.ID = 0;
                objBoDoctor.DoctorDetail = "--Select--";
                BODoctorList lst = objBLDoctor.GetObjectList(1);
                lst.Insert(0, objBoDoctor);
                return lst;
            }
            if (BindFor == "ddlPType")
            {
                BOMasterDetail bmasterDetail = new BOMasterDetail();
                bmasterDetail.MasterDetailID = 0;
                bmasterDetail.FieldValue = "--Select--";
                BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Doctor Type");
                lst.Insert(0, bmasterDetail);
                return lst;
            }

            if (BindFor == "ddlSample")
            { 
                BLSample objBLSam = new BLSample();
                BOSample objBOSam = new BOSample();
                objBOSam.SampleId = 0;
                objBOSam.SampleName = "--Select--";
                BOSampleList lst = objBLSam.GetObjectList(1);
                lst.Insert(0, objBOSam);
                return lst;
            }
            if (BindFor == "ddlDepartment")
            {
                BLDepartment objBLDept = new BLDepartment();
                BODepartment objBODept = new BODepartment();
                objBODept.DeptId = 0;
                objBODept.DeptName = "--Select--";
                BODepartmentList lstBODept = objBLDept.GetDeptListByBillTypeID(1, "OPDProcedure");
                lstBODept.Insert(0, objBODept);
                return lstBODept;
            }
            if (BindFor == "ddlPanel")
            {
                BLPanel objBLPanel = new BLPanel();
                BOPanel objBOPanel = new BOPanel();
                objBOPanel.PanelId = 0;
                objBOPanel.PanelName = "--Select--";
                BOPanelList lst = objBLPanel.GetObjectList(1);
                lst.Insert(0, objBOPanel);
                return lst;
            }
            if (BindFor == "ddlExtraBy")
            {
                BOMasterDetail bmasterDetail = new BOMasterDetail();
                bmasterDetail.MasterDetailID = 0;
                bmasterDetail.FieldValue = "--Select--";
                BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("ExtraBy");
                lst.Insert(0, bmasterDetail);
                return lst;
            }
            if (BindFor == "ddlDiscBy")
            {
                BOMasterDetail bmasterDetail = new BOMasterDetail();
                bmasterDetail.MasterDetailID = 0;
                bmasterDetail.FieldValue = "--Select--";
                BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("DiscountBy");
                lst.Insert(0, bmasterDetail);
                return lst;
            }
            if (BindFor == "ddlPayMode")
            {
                BOComboDetails bocombodetail = new BOComboDetails();
                bocombodetail.ComboItem = "0";
                bocombodetail.ComboItem = "--Select--";
                BOComboDetailsList lst = GlobalMethods.GetComboItemList("Paymode");
                lst.Insert(0, bocombodetail);
                return lst;
            }
            if (BindFor == "ddlBank")
            {
                BOMasterDetail bmasterDetail = new BOMasterDetail();
                bmasterDetail.MasterDetailID = 0;
                bmasterDetail.FieldValue = "--Select--";
                BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Bank");
                lst.Insert(0, bmasterDetail);
                return lst;
            }
            return null;
        }

        /// <summary>
        /// Puts an item at rowindex in the session list, replacing whatever was there. Example:
        /// with 3 items and rowindex 1, item 1 is removed and the new one is inserted at 1, so the
        /// count stays 3. With rowindex 3, nothing is removed and the item is appended, so the
        /// count becomes 4. A rowindex above the count makes Insert throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        [WebMethod]
        public static void GridStructure(BOMedicineBillingItem oBOBookingItem, int rowindex = 0)
        {
            // The cast requires the session value to be a List<BOMedicineBillingItem> or a type
            // derived from it. The BOMedicineBillingItemList stored below and the list from
            // GetOPDProcedureByID both have to meet this.
            List<BOMedicineBillingItem> lstBOTestGrid = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];
            if (lstBOTestGrid == null)
            {
                lstBOTestGrid = new BOMedicineBillingItemList();
            }
            // A null item only makes sure a list exists in the session, which is why the list is
            // written back below even when nothing was inserted.
            if (oBOBookingItem != null)
            {
                if (lstBOTestGrid.Count > rowindex)
                {
                    lstBOTestGrid.RemoveAt(rowindex);
                }
                lstBOTestGrid.Insert(rowindex, oBOBookingItem);
            }
            HttpContext.Current.Session["BOMedicineBillingItemList"] = lstBOTestGrid;
        }

        /// <summary>
        /// Looks up one tbTest row, builds a grid line from it, stores the line at RowIndex and
        /// returns it. It returns "Already Exist !" when that test is already in the session list.
        /// It returns an empty item when the column name is rejected or no row matches. DeptID
        /// above 0 limits the search to that department; otherwise the search covers every
        /// department of BillTypeID.
        /// </summary>
        [WebMethod]
        public static object GetTestDetail(string ColName, string ColValue, int RowIndex, int DeptID, int BillTypeID,int OPDProcedureID)
        {
            if (!UserSession.CheckSession()) { return null; }
            BOMedicineBillingItem OpdProcedureItem = new BOMedicineBillingItem();
            // ColName goes into the SQL text as a column name, so only letters, digits, '_' and
            // '.' are accepted. For example, "t.TestCode" passes but "TestCode;" returns the empty
            // item without running any query.
            if (string.IsNullOrEmpty(ColName) || !ColName.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
            {
                return OpdProcedureItem;
            }
            // The value sits between single quotes in the query, so each quote in it is doubled:
            // O'Neil becomes O''Neil. A null value becomes an empty string.
            string safeColValue = (ColValue ?? "").Replace("'", "''");
            string qry;
            if (DeptID > 0)
            {
                // In this branch the test table is named tbtest, so a qualified ColName must use
                // that prefix. The else branch aliases it as t, and there only a "t." prefix
                // resolves.
                qry = "select isnull(d.DeptSNo,0) as DeptSNo,tbtest.* from tbtest inner join tbDepartment d on d.DeptID=tbtest.DeptID where tbtest.deptid=" + DeptID + " and " + ColName + "='" + safeColValue + "'";
            }
            else
            {
                qry = "SELECT isnull(d.DeptSNo,0) as DeptSNo,t.* FROM tbTest t inner join tbDepartment d on d.DeptID=t.DeptID WHERE t.DeptID IN(SELECT DeptID FROM tbDepartment WHERE BillTypeID=" +
                    BillTypeID + ") and " + ColName + "='" + safeColValue + "'";
            }
            DataTable dt = GlobalMethods.GetDataTableByQuery(qry);
            // Only the first row is used when several tests match the column value.
            if (dt.Rows.Count > 0)
            {
                // The duplicate check runs against the whole session list, including the row being
                // replaced. Entering the same test again in its own row therefore also returns
                // "Already Exist !".
                if (!CheckTestIDExist(Convert.ToInt32(dt.Rows[0]["TestID"])))
                {
                    OpdProcedureItem.MedicineID = OPDProcedureID;
                    // RowIndex is zero-based and PItemOrder is one-based, so the first grid row
                    // gets order 1.
                    OpdProcedureItem.PItemOrder = RowIndex + 1;
                    OpdProcedureItem.TestID = Convert.ToInt32(dt.Rows[0]["TestID"]);
                    OpdProcedureItem.TestCode = dt.Rows[0]["TestCode"].ToString();
                    OpdProcedureItem.TestInitial = dt.Rows[0]["TestInitial"].ToString();
                    OpdProcedureItem.TestName = dt.Rows[0]["TestName"].ToString();
                    // Expiry and batch start empty and are filled in later through
                    // ModifyTestDetails.
                    OpdProcedureItem.ExpiryDate = "";
                    OpdProcedureItem.BatchNo = "";
                    OpdProcedureItem.TestRate = Convert.ToDouble(dt.Rows[0]["Rate"]);
                    OpdProcedureItem.Qty = 1;
                    // Qty starts at 1, so the amount equals the rate. ModifyTestDetails
                    // recalculates it when the rate or quantity changes.
                    OpdProcedureItem.TestAmount = OpdProcedureItem.TestRate;
                    // The flag is converted through its text. "True" or "False" parse, but a
                    // DBNull gives "", which throws FormatException. That exception is not caught
                    // here.
                    OpdProcedureItem.OutsourceLabID = Convert.ToBoolean(dt.Rows[0]["IsOutSource"].ToString()) ? 1 : 0;
                    OpdProcedureItem.DeptID = Convert.ToInt32(dt.Rows[0]["DeptID"]);
                    OpdProcedureItem.DeptSNo = Convert.ToInt32(dt.Rows[0]["DeptSNo"]);
                    // The line is stored in the session before it is returned, so the list the
                    // save reads matches what the client shows.
                    GridStructure(OpdProcedureItem, RowIndex);
                    return OpdProcedureItem;
                }
                else { return "Already Exist !"; }
            }
            return OpdProcedureItem;
        }

        /// <summary>
        /// Returns true only when a session list exists and contains an item with this TestID. A
        /// missing list or a missing session both give false.
        /// </summary>
        [WebMethod]
        public static bool CheckTestIDExist(int TestID)
        {
            if (!UserSession.CheckSession()) { return false; }
            List<BOMedicineBillingItem> lstTest = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];
            if (lstTest != null)
            {
                if (lstTest.Any(w => w.TestID == TestID))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the row at RowIndex only while the list holds more than one item, so at least
        /// one row always remains. It returns "1" after a removal and "0" when the list has a
        /// single row. An index outside the list throws ArgumentOutOfRangeException, which is not
        /// caught.
        /// </summary>
        [WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOMedicineBillingItem> lstTest = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];
            if (lstTest.Count > 1)
            {
                lstTest.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOMedicineBillingItemList"] = lstTest;
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Inserts a blank item just after RowIndex and creates the list if none exists. With 2
        /// rows and RowIndex 1, the blank goes to index 2, the end. RowIndex -1 inserts at the top.
        /// On a new, empty list RowIndex 0 means Insert(1), which throws, so "0" is returned and
        /// nothing is stored.
        /// </summary>
        [WebMethod]
        public static string AddRow(int RowIndex)
        {
            if (!UserSession.CheckSession()) { return null; }
            try
            {
                List<BOMedicineBillingItem> lstTest = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];
                if (lstTest == null)
                {
                    lstTest = new List<BOMedicineBillingItem>();
                }
                BOMedicineBillingItem objItem = new BOMedicineBillingItem();
                lstTest.Insert(RowIndex + 1, objItem);
                HttpContext.Current.Session["BOMedicineBillingItemList"] = lstTest;
                return "1";
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Changes one field of the item at RowIndex and returns the stored value as text. Any
        /// exception returns "0": a bad index, unparsable text, a missing list, or a short month.
        /// An unrecognised ColName changes nothing and returns "".
        /// </summary>
        [WebMethod]
        public static string ModifyTestDetails(string ColName, string ColValue, int RowIndex)
        {
            if (!UserSession.CheckSession()) { return null; }
            string str = "";
            try
            {
                List<BOMedicineBillingItem> lstGridPatientTest = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];
                if (ColName == "ExpiryDate")
                {
                    
                    // The input must be month/year, where the first three letters of the month
                    // part form an English month abbreviation, because ParseExact uses MMM with
                    // the invariant culture. The day is fixed at 01. The stored text comes from
                    // DateTime.ToString(), so its format follows the server's current culture.
                    var splitedDate = ColValue.Split('/');
                    String month = splitedDate[0].ToString();
                    String year = splitedDate[1].ToString();
                    String monthName = month.Substring(0, 3);
                    String Date = "01/" + monthName + "/" + year;
                    lstGridPatientTest[RowIndex].ExpiryDate = DateTime.ParseExact(Date, "dd/MMM/yyyy", CultureInfo.InvariantCulture).ToString();
                }
                else if (ColName == "BatchNo")
                {
                    lstGridPatientTest[RowIndex].BatchNo = ColValue.ToString();
                }
                else if (ColName == "TestRate")
                {
                    // The amount uses the row's current Qty. Example: rate "12.5" with Qty 4 gives
                    // an amount of 50.
                    lstGridPatientTest[RowIndex].TestRate = Convert.ToDouble(ColValue);
                    lstGridPatientTest[RowIndex].TestAmount = Convert.ToDouble(ColValue) * lstGridPatientTest[RowIndex].Qty;
                }
                else if (ColName == "Qty")
                {
                    // Qty must be whole-number text: "2.5" throws in Convert.ToInt32 and "0" is
                    // returned. Example: Qty "3" with rate 20 gives an amount of 60.
                    lstGridPatientTest[RowIndex].Qty = Convert.ToInt32(ColValue);
                    lstGridPatientTest[RowIndex].TestAmount = Convert.ToDouble(ColValue) * lstGridPatientTest[RowIndex].TestRate;
                }

                HttpContext.Current.Session["BOMedicineBillingItemList"] = lstGridPatientTest;
                // The value returned is the stored one, so the client sees the normalised expiry
                // text or the parsed number. For example, a rate entered as "12.50" comes back as
                // "12.5".
                if (ColName == "ExpiryDate")
                {
                    str = lstGridPatientTest[RowIndex].ExpiryDate;
                }
                if (ColName == "BatchNo")
                {
                    str = lstGridPatientTest[RowIndex].BatchNo;
                }
                else if (ColName == "TestRate")
                {
                    str = lstGridPatientTest[RowIndex].TestRate.ToString();
                }
                else if (ColName == "Qty")
                {
                    str = lstGridPatientTest[RowIndex].Qty.ToString();
                }
                return str;
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// Returns only the TestName column of the tests for this department and bill type, in the
        /// row order BLBooking returns.
        /// </summary>
        [WebMethod]
        public static string[] TestListByDeptID(int DeptID, int BillTypeID)
        {
            if (!UserSession.CheckSession()) { return null; }
            DataTable dt = new DataTable();
            BLBooking dsBooking = new BLBooking();
            dt = dsBooking.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
            var TestList = dt.Rows.OfType<DataRow>().Select(k => k["TestName"].ToString()).ToArray();
            return TestList;
        }

        /// <summary>
        /// Finds the PID in tbPatient whose PRN equals the trimmed UHID, with quotes doubled, then
        /// loads that patient. When no row matches, or on any error, it returns an empty BOPatient
        /// instead of null. A null UHID throws inside the try and is logged the same way.
        /// </summary>
        [WebMethod]
        public static BOPatient GetPatientByUHID(string UHID)
        {
            if (!UserSession.CheckSession()) { return null; }
            BOPatient objBoPatient = new BOPatient();
            try
            {
                string PatientID = GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + UHID.Trim().Replace("'", "''") + "'");
                if (PatientID != "")
                {
                    BLPatient objBlPatient = new BLPatient();
                    objBoPatient = objBlPatient.GetObject(Convert.ToInt32(PatientID));
                }
                return objBoPatient;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objBoPatient;
            }
        }

        /// <summary>
        /// Returns, as text, how many 'Medicine Receipt' rows with IsCancel=0 exist for this RegID.
        /// On failure it returns the exception message instead. SaveMedicineBilling then fails to
        /// convert that message with Convert.ToInt32, and its second catch reports the error.
        /// </summary>
        [WebMethod]
        public static string CheckReceiptExistense(int opdprocedureid)
        {
            if (!UserSession.CheckSession()) { return null; }
            try
            {
                String ReceiptNo = GlobalMethods.GetColumnValue("tbReceipt", "count(ReceiptNo) as Receipt", "RegID=" + opdprocedureid + " and ReceiptType='Medicine Receipt' and IsCancel=0");
                return ReceiptNo;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        
        /// <summary>
        /// Works in two phases. The first checks rights, the back date for new bills, and the
        /// mandatory mobile and email settings; any failure returns MsgID 0 with a message and
        /// saves nothing. The second builds a BOMedicineBillingRegistration from the client objects
        /// and the session item list, and MsgID becomes whatever SaveData returns.
        /// </summary>
        [WebMethod]
        public static BOResultMsg SaveMedicineBilling(BOMedicineBilling bobj, BOPatient pobj, BOReceipt robj)
        {
            if (!UserSession.CheckSession()) { return null; }
            BOResultMsg objtResult = new BOResultMsg();
            try
            {
                // The user's rights come from the referring page (UserFormAuthority.OfReferrer)
                // rather than from a form ID sent by the client.
                UserFormAuthority FrmAuth = UserFormAuthority.OfReferrer();
                // A MedicineID of 0 or less counts as a new bill and needs CanAdd. A positive
                // MedicineID needs CanModify. The same message is returned in both cases.
                if (bobj.MedicineID <= 0 ? !FrmAuth.CanAdd : !FrmAuth.CanModify)
                {
                    objtResult.MsgID = 0;
                    objtResult.Msg = "You do not have rights to modify this form";
                    return objtResult;
                }
                // Only MedicineID exactly 0 is back-date checked. A non-empty result from
                // BackDateCheck is the refusal text. A MedicineDate not in dd/MM/yyyy makes
                // ParseExact throw, and the catch below returns that message.
                if (bobj.MedicineID == 0)
                {
                    string qry = GlobalMethods.BackDateCheck("MEDICINE", bobj.BillTypeID, DateTime.ParseExact(bobj.MedicineDate, "dd/MM/yyyy", CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (qry.Trim() != "")
                    {
                        objtResult.MsgID = 0;
                        objtResult.Msg = qry;
                        return objtResult;
                    }
                }
                var oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PATIENT MOBILE MANDATORY");
                // A missing setting counts as not mandatory. A mobile number that is empty or only
                // whitespace counts as missing.
                bool t = oSetting != null && oSetting.Value;
                if (t == true && string.IsNullOrWhiteSpace(pobj.Mobile1))
                {
                    objtResult.Msg = "Mobile Mandatory";
                    objtResult.MsgID = 0;
                    return objtResult;
                }
                oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PATIENT EMAIL MANDATORY");
                t = oSetting != null && oSetting.Value;
                if (t == true && string.IsNullOrWhiteSpace(pobj.EmailID))
                {
                    objtResult.Msg = "Email Mandatory";
                    objtResult.MsgID = 0;
                    return objtResult;
                }

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objtResult.MsgID = 0;
                objtResult.Msg = ex.Message;
                return objtResult;
            }
            try
            {
                string s = "";
                // Only a saved bill can already have receipts. A new bill is treated as having
                // none.
                if (bobj.MedicineID > 0)
                {
                    s = CheckReceiptExistense(bobj.MedicineID);
                }
                else
                {
                    s = "0";
                }
                BLMedicineBilling objMedicineBillingBL = new BLMedicineBilling();
                BOMedicineBillingRegistration objOP = new BOMedicineBillingRegistration();
                // Receipt insert or update is turned off only when more than one active receipt
                // exists. For example, 2 receipts give false, while 0 or 1 give true.
                if (Convert.ToInt32(s) > 1)
                {
                    objOP.InsertUpdateReceipt = false;
                }
                else
                {
                    objOP.InsertUpdateReceipt = true;
                }
                //Patient
                objOP.Patient = new BOPatient();
                objOP.Patient = pobj;
                // One HH:mm stamp is shared by the patient, the bill and the receipt, so all three
                // record the same time.
                objOP.Patient.RTime = DateTime.Now.ToString("HH:mm");
                
                // The items come from the session, not from the client, so the grid methods must
                // have built the list in this session. If it is null, the Select below throws
                // ArgumentNullException, and the catch returns that message.
                objOP.MedicineBillingItem = (List<BOMedicineBillingItem>)HttpContext.Current.Session["BOMedicineBillingItemList"];

                //BOMedicineBilling
                objOP.MedicineBilling = new BOMedicineBilling();
                objOP.MedicineBilling = bobj;
                // The doctor-account fields are forced to false and 0 whatever the client sent.
                objOP.MedicineBilling.IsDrAcc = false;
                objOP.MedicineBilling.DrAmt = 0;
                objOP.MedicineBilling.MedicineTime = objOP.Patient.RTime;
                // Joins each item's TestInitial with commas, then trims commas from both ends.
                // Example: "", "CBC", "LFT" gives ",CBC,LFT", then "CBC,LFT". Empty initials in
                // the middle stay as ",,".
                objOP.MedicineBilling.TestList = String.Join(",", objOP.MedicineBillingItem.Select(c => c.TestInitial).ToList()).TrimEnd(new char[] { ',' }).TrimStart(new char[] { ',' });

                //Receipt
                objOP.Receipt = new BOReceipt();
                objOP.Receipt = robj;
                // Only a new receipt on a paid bill gets the department whose DeptCode is
                // 'MEDICINE', the bill's type, and ReceiptNo "0" with ReceiptKey 0. If no such
                // department exists, Convert.ToInt32("") throws and the save stops in the catch.
                if (objOP.Receipt.ReceiptID == 0 && objOP.MedicineBilling.IsPaid == true)
                {
                    objOP.Receipt.DeptID = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='MEDICINE'"));
                    objOP.Receipt.BillTypeID = objOP.MedicineBilling.BillTypeID;
                    objOP.Receipt.ReceiptNo = "0";
                    objOP.Receipt.ReceiptKey = 0;
                }
                // These receipt fields are set on every save, including updates and unpaid bills,
                // so the receipt always carries the bill's date and the shared time.
                objOP.Receipt.ReceiptDate = objOP.MedicineBilling.MedicineDate;
                objOP.Receipt.ReceiptTime = objOP.Patient.RTime;
                objOP.Receipt.ReceiptType = "Medicine Receipt";
                objOP.Receipt.EntryMode = "4";
                objOP.Receipt.CancelRemark = "";
                objOP.Receipt.SlipNo = 1;

                // For Form app state permission and other functionlity
                objOP.FormID = Convert.ToInt32(HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString());
                objOP.SessionID = GlobalProperties.UserLogin.SessionID;
                objOP.LoginID = GlobalProperties.UserLogin.UserID;

                // The message is chosen by objOP.MedicineBilling.MedicineID, which is the same
                // object as bobj, and it is read after SaveData has run.
                objtResult.MsgID = objMedicineBillingBL.SaveData(objOP);
                if (objOP.MedicineBilling.MedicineID == 0)
                {
                    objtResult.Msg = "Save Successfully";
                }
                else
                {
                    objtResult.Msg = "Update Successfully";
                }
                return objtResult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objtResult.MsgID = 0;
                objtResult.Msg = ex.Message;
                return objtResult;
            }
        }

        /// <summary>
        /// Returns the bill ID for this reg no and date within the login's session. It returns 0
        /// when there is no session, when nothing is found, or on an error, and only the error case
        /// is logged.
        /// </summary>
        [WebMethod]
        public static int GetOPDProcedureIDByRegNo(long RegNo, string OPDProcedureDate)
        {
            if (!UserSession.CheckSession()) { return 0; }
            int Id = 0;
            try
            {
                BLMedicineBilling objBLOPD = new BLMedicineBilling();
                Id = objBLOPD.GetMedicineBillingIDByRegNo(RegNo, OPDProcedureDate, GlobalProperties.UserLogin.SessionID);
                return Id;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return Id;
            }
        }

        /// <summary>
        /// Same as the reg no lookup, but keyed by barcode. A 0 result covers no session, no match
        /// and a logged error alike.
        /// </summary>
        [WebMethod]
        public static int GetOPDProcedureIDByBarcode(long Barcode, string OPDProcedureDate)
        {
            if (!UserSession.CheckSession()) { return 0; }
            int Id = 0;
            try
            {
                BLMedicineBilling objBLOPD = new BLMedicineBilling();
                Id = objBLOPD.GetMedicineBillingIDByBarcode(Barcode, OPDProcedureDate, GlobalProperties.UserLogin.SessionID);
                return Id;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return Id;
            }
        }
        
        /// <summary>
        /// Loads a saved bill and replaces the session item list with its items, so later grid
        /// edits and SaveMedicineBilling act on that bill. If the loaded items are null, the
        /// existing session list is kept. CanModify is set from the user's rights for the form ID
        /// found after the last '=' in the referrer.
        /// </summary>
        [WebMethod]
        public static BOMedicineBillingRegistration GetOPDProcedureByID(int MedicineBillingID)
        {
            if (!UserSession.CheckSession()) { return null; }
            BOMedicineBillingRegistration objOpd = new BOMedicineBillingRegistration();
            try
            {
                BLMedicineBilling objBLOPD = new BLMedicineBilling();
                objOpd = objBLOPD.GetMedicineBillingObject(MedicineBillingID);
                if (objOpd.MedicineBillingItem != null)
                {
                    HttpContext.Current.Session["BOMedicineBillingItemList"] = objOpd.MedicineBillingItem;
                }
                String FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority FrmAuth = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                objOpd.CanModify = FrmAuth.CanModify;
                return objOpd;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objOpd;
            }
        }

        /// <summary>
        /// Returns true when the admission (EntryType 1, tbIPD) or OPD visit (EntryType 2, tbOPD)
        /// with this ID belongs to the given PID. Any other EntryType, a missing row, or an error
        /// gives false.
        /// </summary>
        [WebMethod]
        public static bool CheckValidPatient(int RegID, int PID, int EntryType) //RegID = Admisssion or OPD ID
        {
            if (!UserSession.CheckSession()) { return false; }
            try
            {
                String ID = "";
                if (EntryType == 1) //Admission/IPD
                {
                    ID = GlobalMethods.GetColumnValue("tbIPD", "IPDID", "IPDID=" + RegID + " and PID=" + PID);
                }
                else if (EntryType == 2) //OPD
                {
                    ID = GlobalMethods.GetColumnValue("tbOPD", "OPDID", "OPDID=" + RegID + " and PID=" + PID);
                }
                if (ID != "")
                {
                    return true;
                }
                else { return false; }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns BOOPD rows from BLBooking.GetOPDList for the date range and the login's session.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetMedicineListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOOPD> lstOPD = new List<BOOPD>();
            BLBooking objBLOPD = new BLBooking();
            lstOPD = objBLOPD.GetOPDList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return lstOPD;
        }

        /// <summary>
        /// Returns the saved billing records for the date range within the login's session.
        /// </summary>
        [WebMethod]
        public static List<BOMedicineBilling> GetOPDProcedureListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOMedicineBilling> lstOPD = new List<BOMedicineBilling>();
            BLMedicineBilling objBLOPD = new BLMedicineBilling();
            lstOPD = objBLOPD.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return lstOPD;
        }
        
        /// <summary>
        /// Returns null both when there is no session and when the user lacks modify rights on the
        /// referring form. Otherwise it returns "Cancel Successfully" or the exception text, so the
        /// caller has to compare the exact string.
        /// </summary>
        [WebMethod]
        public static string CancelOPDProcedure(int OPDProcedureID, string Remark)
        {
            if (!UserSession.CheckSession()) { return null; }
            BLMedicineBilling objBLOPD = new BLMedicineBilling();
            string msg;
            try
            {
                UserFormAuthority FrmAuth = UserFormAuthority.OfReferrer();
                if (!FrmAuth.CanModify)
                    return null;
                objBLOPD.CancelMedicineBilling(OPDProcedureID, Remark, GlobalProperties.UserLogin.UserID);
                msg = "Cancel Successfully";
                return msg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
      
        /// <summary>
        /// Setting the list to null makes the next GridStructure or AddRow call start a new list.
        /// </summary>
        [WebMethod]
        public static bool EmptyRecord()
        {
            if (!UserSession.CheckSession()) { return false; }
            try
            {
                HttpContext.Current.Session["BOMedicineBillingItemList"] = null;
                return true;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the doctor's DoctorTypeId. An empty result, no session, or an error all give 0.
        /// Text that is not a number throws in Convert.ToInt32 and is logged.
        /// </summary>
        [WebMethod]
        public static int GetPType(int DoctorID)
        {
            if (!UserSession.CheckSession()) { return 0; }
            int PTypeID = 0;
            try
            {
                String PTypeId = GlobalMethods.GetColumnValue("tbDoctor", "DoctorTypeId", "ID=" + DoctorID);
                if (PTypeId == "")
                {
                    PTypeID = 0;
                }
                else
                {
                    PTypeID = Convert.ToInt32(PTypeId);
                }
                return PTypeID;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return PTypeID;
            }
        }
       
        [WebMethod]
        public static string PrintOPDProcedureReceipt(int ID)
        {
            try
            {
                if (ID <= 0) { return "Error"; }
                HttpContext.Current.Session["dsReportData"] = null;
                String FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procname = "usp_REPORT_MedicineBilling";
                string id = ID.ToString();
                string urlParams = "@FormID=" + FormID + "&@ID=" + id + "&procName=" + procname;
                String sRoot = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string url = sRoot + "?" + urlParams;
                return url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
       
        /// <summary>
        /// Builds the same URL, with the same report procedure, as PrintOPDProcedureReceipt for the
        /// given ID and the referrer's form ID. It returns "Error" when the ID is 0 or less, and
        /// the exception message on failure.
        /// </summary>
        [WebMethod]
        public static string PrintOPDProcedureDeptSlip(int ID)
        {
            try
            {
                if (ID <= 0) { return "Error"; }
                HttpContext.Current.Session["dsReportData"] = null;
                String FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procname = "usp_REPORT_MedicineBilling";
                string id = ID.ToString();
                string urlParams = "@FormID=" + FormID + "&@ID=" + id + "&procName=" + procname;
                String sRoot = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string url = sRoot + "?" + urlParams;
                return url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the display text for a stored ID, chosen by dropdown name. Area, bank,
        /// discount-by and extra-by all read tbMasterDetail.FieldValue. An unknown name returns "",
        /// and an error returns its message.
        /// </summary>
        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!UserSession.CheckSession()) { return null; }
            try
            {
                if (ValueFor == "ddlBillType")
                {
                    return GlobalMethods.GetColumnValue("tbBillType", "BillName", "BillTypeID=" + ValueID);
                }

                if (ValueFor == "ddlDoctor")
                {
                    return GlobalMethods.GetColumnValue("tbDoctor", "DoctorName", "ID=" + ValueID);
                }
                if (ValueFor == "ddlSample")
                {
                    return GlobalMethods.GetColumnValue("tbSample", "SampleName", "SampleID=" + ValueID);
                }
                if (ValueFor == "ddlPanel")
                {
                    return GlobalMethods.GetColumnValue("tbPanel", "PanelName", "PanelID=" + ValueID);
                }
                if (ValueFor == "ddlArea" || ValueFor == "ddlBank" || ValueFor == "ddlDiscBy" || ValueFor == "ddlExtraBy")
                {
                    return GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                return "";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns BOOPD rows from BLOPD.GetUHIDListByDate for the date range within the login's
        /// session.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetUHIDListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOOPD> lstOPD = new List<BOOPD>();
            BLOPD objBLOPD = new BLOPD();
            lstOPD = objBLOPD.GetUHIDListByDate(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return lstOPD;
        }

        /// <summary>
        /// Returns admission records from BLIPD.GetObjectList for the date range within the login's
        /// session, or null when there is no session.
        /// </summary>
        [WebMethod]
        public static List<BOIPD> GetIPDListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOIPD> lstIPD = new List<BOIPD>();
            BLIPD objBLIPD = new BLIPD();
            lstIPD = objBLIPD.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return lstIPD;
        }
        #endregion
    }
}

/*
 * Backs the OPD procedure entry page. Page_Load fills the dropdowns and the next serial numbers,
 * and static WebMethods answer page script calls for lookups, grid edits, saving, cancelling and
 * report links. The grid of procedure items lives only in session under the key BOOPDProcItemList.
 * GetTestDetail, GridStructure, AddRow, DeleteRow and ModifyTestDetails edit that list by row
 * index, GetOPDProcedureByID loads it from a saved record, and EmptyRecord or a fresh page load
 * clears it. SaveOPDProcedure reads the list from session, so the grid must be built through these
 * calls before saving. Most methods return null, false or 0 when UserSession.CheckSession fails.
 */
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;

using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Transaction
{
    public partial class OPDProcedure : PageBase
    {
        /// <summary>
        /// Hides the inherited Master property with a typed version, so SetPageTitle and other
        /// members of MasterPageMain can be called without a cast at each use.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Runs on every request. It sets the title and FormID and checks browse rights each time.
        /// The grid reset, dropdown binding, default numbers and settings run only on the first
        /// GET, so postbacks keep the values the user entered.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Master.SetPageTitle("OPD Procedure");
            // The ID query string value is required. If it is missing, ToString throws before any
            // rights check, and a value outside the Int16 range makes Convert.ToInt16 throw.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            // A user without browse rights on this form is sent back to the home page before any
            // data is bound.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {
                // Clears any grid list left in this session by an earlier visit, so GridStructure
                // and AddRow start from an empty list.
                Session["BOOPDProcItemList"] = null;
                // Must run before FormSettings, because FormSettings selects a pay mode by value
                // and that value can only be found among items that are already bound.
                BindAllCombobox();
                ddlPInitial.Focus();
                // The date is text in day/month/year form. GetMaxRegNo_Barcode_UHID takes the same
                // string, and SaveOPDProcedure parses that format back with ParseExact.
                txtDate.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                // The returned list is positional: index 0 is the registration number and index 1
                // is the barcode. Index 2, the UHID, is not used on this page load.
                List<string> SNoList = GetMaxRegNo_Barcode_UHID(txtDate.Text);
                txtRegNo.Text = SNoList[0];
                txtBarcode.Text = SNoList[1];
                lblBarcode.InnerText = SNoList[1];

                #region FormSettings
                FormSettings();
                #endregion
            }
        }

        /// <summary>
        /// Applies four optional entries from GlobalProperties.Settings to the default state of the
        /// form. Each entry acts only when it exists and its Value is true; most also need
        /// IsDefault to be true and a non-empty DefaultValue. Everything sits inside one try with
        /// an empty catch, so an exception in any block, such as a pay mode value that is not in
        /// the list, silently skips every setting after it.
        /// </summary>
        private void FormSettings()
        {
            try
            {
                string str = "";
                // Any is checked before Find because Find returns null when no setting has the
                // name, and reading .Value on null would throw.
                bool strType = GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE PAYMODE");
                if (strType == true)
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").DefaultValue != "")
                            {
                                // Setting SelectedValue to a value that is not among the bound pay
                                // modes throws. The empty catch then swallows the error and the
                                // later settings are not applied.
                                ddlPayMode.SelectedValue = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PAYMODE").DefaultValue;
                            }
                        }
                    }
                }

                strType = GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT");
                if (strType == true)
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").DefaultValue != "")
                            {
                                // Only the three exact strings below have an effect.
                                // RECEIPT+DEPTSLIP ticks both boxes, and any other text leaves the
                                // print boxes as they were.
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE DEFAULT REPORT").DefaultValue;
                                if (str == "DEPTSLIP") { chkDeptSlip.Checked = true; }
                                if (str == "RECEIPT") { chkReceipt.Checked = true; }
                                if (str == "RECEIPT+DEPTSLIP") { chkDeptSlip.Checked = true; chkReceipt.Checked = true; }
                            }
                        }
                    }
                }

                strType = GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS");
                if (strType == true)
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").Value == true)
                    {
                        // With Value true and no usable default, the box stays ticked for every
                        // user. The role check below only applies when a non-empty DefaultValue is
                        // given.
                        chkMoveAllColumns.Checked = true;
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").DefaultValue != "")
                            {
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE MOVE IN COLUMNS").DefaultValue;
                                if (str != "")
                                {
                                    // When a role code is present, the box is cleared first and
                                    // ticked again only if the user's RoleID matches. Letter A
                                    // maps to role 1, S to role 2 and C to role 3, and a code such
                                    // as AC accepts either role 1 or role 3. For example, code AS
                                    // with RoleID 3 leaves the box unchecked, and any unrecognised
                                    // code also leaves it unchecked.
                                    chkMoveAllColumns.Checked = false;
                                    int strRoleID = GlobalProperties.UserLogin.RoleID;
                                    if (str == "A" && strRoleID == 1)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "S" && strRoleID == 2)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "C" && strRoleID == 3)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "AS" && (strRoleID == 1 || strRoleID == 2))
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "AC" && (strRoleID == 1 || strRoleID == 3))
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "SC" && (strRoleID == 2 || strRoleID == 3))
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (str == "ASC" && (strRoleID == 1 || strRoleID == 2 || strRoleID == 3))
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }

                strType = GlobalProperties.Settings.Any(c => c.SettingName == "OPDPROCEDURE REPORT TYPE");
                if (strType == true)
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").Value == true)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").IsDefault == true)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").DefaultValue != "")
                            {
                                // At most one delivery box is ticked, and it matches the exact
                                // text SMS, EMAIL, POST, INSTA or PRINT. Other text ticks none.
                                str = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE REPORT TYPE").DefaultValue;
                                if (str != "")
                                {
                                    if (str == "SMS") { chkIsSMS.Checked = true; }
                                    if (str == "EMAIL") { chkIsEmail.Checked = true; }
                                    if (str == "POST") { chkIsPost.Checked = true; }
                                    if (str == "INSTA") { chkIsInsta.Checked = true; }
                                    if (str == "PRINT") { chkIsPrint.Checked = true; }
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns three next numbers for the given date string and the login's session: the
        /// registration number, the barcode and the UHID, in that order. It returns null when the
        /// session check fails.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<string> GetMaxRegNo_Barcode_UHID(string Date)
        {
            if (UserSession.CheckSession() == false) { return null; }

            List<string> SNoList = new List<string>() { GlobalMethods.GetMaxSNo("OPDProcedureRegNo", Date,
                GlobalProperties.UserLogin.SessionID).ToString(),
                GlobalMethods.GetMaxSNo("OPDProcedureBarcode", Date, GlobalProperties.UserLogin.SessionID).ToString(),
                GlobalMethods.GetMaxSNo("UHID", Date, GlobalProperties.UserLogin.SessionID).ToString()};

            return SNoList;
        }

        /// <summary>
        /// Returns the departments for the chosen bill type with a placeholder row of DeptId 0
        /// inserted first. It gives the same list BindComboBox builds for ddlDepartment, but for
        /// any bill type.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BODepartmentList BindDepartment(int BillTypeID)
        {
            if (UserSession.CheckSession() == false) { return null; }

            BLDepartment oBLDepartment = new BLDepartment();
            BODepartment oBODepartment = new BODepartment();
            oBODepartment.DeptId = 0;
            oBODepartment.DeptName = "--Select--";
            BODepartmentList oBODepartmentList = oBLDepartment.GetDeptListByBillTypeID(BillTypeID, "OPDProcedure");
            oBODepartmentList.Insert(0, oBODepartment);
            return oBODepartmentList;
        }

        #region BindAllComboBox
        /// <summary>
        /// Binds each server dropdown from BindComboBox using the text and value field names of the
        /// list it returns. Every list begins with a --Select-- placeholder, so index 0 is always
        /// the empty choice. ddlBank is not bound here; its list is only available through
        /// BindComboBox.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlBillType.DataSource = BindComboBox("ddlBillType");
            ddlBillType.DataTextField = "BillName";
            ddlBillType.DataValueField = "BillTypeId";
            ddlBillType.DataBind();

            ddlPInitial.DataSource = BindComboBox("ddlPInitial");
            ddlPInitial.DataTextField = "InitialName";
            // The value field of the initial dropdown is Gender, not an id, so choosing an initial
            // gives the page that initial's gender. The placeholder's Gender is "0".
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

            ddlPro.DataSource = BindComboBox("ddlPro");
            ddlPro.DataTextField = "EmpName";
            ddlPro.DataValueField = "EmpId";
            ddlPro.DataBind();

            ddlPType.DataSource = BindComboBox("ddlPType");
            ddlPType.DataTextField = "FieldValue";
            ddlPType.DataValueField = "MasterDetailID";
            ddlPType.DataBind();

            ddlSample.DataSource = BindComboBox("ddlSample");
            ddlSample.DataTextField = "SampleName";
            ddlSample.DataValueField = "SampleId";
            ddlSample.DataBind();

            // Initially filled for bill type 1. BindDepartment gives the list for any other bill
            // type.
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
        /// Dispatches on the control id sent by the caller and returns that control's list with a
        /// --Select-- placeholder at index 0. An id with no branch, or a failed session check,
        /// returns null.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (UserSession.CheckSession() == false) { return null; }
            if (BindFor == "ddlBillType")
            {
                BOBillType oBOBillType = new BOBillType();
                oBOBillType.BillTypeId = 0;
                oBOBillType.BillName = "--Select--";
                BLBillType oBLBillType = new BLBillType();
                BOBillTypeList oBOBillTypeList = oBLBillType.GetBillTypeListByFormName("OPDProcedure");
                oBOBillTypeList.Insert(0, oBOBillType);
                return oBOBillTypeList;
            }
            else if (BindFor == "ddlPInitial")
            {
                BOInitial oBOInitial = new BOInitial();
                oBOInitial.Gender = "0";
                oBOInitial.InitialName = "--Select--";
                BOInitialList oBOInitialList = GlobalMethods.GetInitialList();
                oBOInitialList.Insert(0, oBOInitial);
                return oBOInitialList;
            }
            else if (BindFor == "ddlArea")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                // The area, doctor type, extra-by, discount-by and bank lists all come from
                // GetMasterDetailList and differ only in the group name passed in.
                BOMasterDetailList oBOMasterDetailList = GlobalMethods.GetMasterDetailList("Area");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if (BindFor == "ddlDoctor")
            {
                BLDoctor oBLDoctor = new BLDoctor();
                BODoctor oBODoctor = new BODoctor();
                oBODoctor.ID = 0;
                oBODoctor.DoctorDetail = "--Select--";
                BODoctorList oBODoctorList = oBLDoctor.GetObjectList(1);
                oBODoctorList.Insert(0, oBODoctor);
                return oBODoctorList;
            }
            else if (BindFor == "ddlPro")
            {
                BLEmployee oBLEmployee = new BLEmployee();
                BOEmployee oBOEmployee = new BOEmployee();
                oBOEmployee.EmpId = 0;
                oBOEmployee.EmpName = "--Select--";
                BOEmployeeList oBOEmployeeList = oBLEmployee.GetObjectList(1, "PRO");
                oBOEmployeeList.Insert(0, oBOEmployee);
                return oBOEmployeeList;
            }
            else if (BindFor == "ddlPType")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList oBOMasterDetailList = GlobalMethods.GetMasterDetailList("Doctor Type");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if (BindFor == "ddlSample")
            {
                BLSample oBLSample = new BLSample();
                BOSample oBOSample = new BOSample();
                oBOSample.SampleId = 0;
                oBOSample.SampleName = "--Select--";
                BOSampleList oBOSampleList = oBLSample.GetObjectList(1);
                oBOSampleList.Insert(0, oBOSample);
                return oBOSampleList;
            }
            else if (BindFor == "ddlDepartment")
            {
                BLDepartment oBLDepartment = new BLDepartment();
                BODepartment oBODepartment = new BODepartment();
                oBODepartment.DeptId = 0;
                oBODepartment.DeptName = "--Select--";
                BODepartmentList oBODepartmentList = oBLDepartment.GetDeptListByBillTypeID(1, "OPDProcedure");
                oBODepartmentList.Insert(0, oBODepartment);
                return oBODepartmentList;
            }
            else if (BindFor == "ddlPanel")
            {
                BLPanel oBLPanel = new BLPanel();
                BOPanel oBOPanel = new BOPanel();
                oBOPanel.PanelId = 0;
                oBOPanel.PanelName = "--Select--";
                BOPanelList oBOPanelList = oBLPanel.GetObjectList(1);
                oBOPanelList.Insert(0, oBOPanel);
                return oBOPanelList;
            }
            else if (BindFor == "ddlExtraBy")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList oBOMasterDetailList = GlobalMethods.GetMasterDetailList("ExtraBy");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if (BindFor == "ddlDiscBy")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList oBOMasterDetailList = GlobalMethods.GetMasterDetailList("DiscountBy");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if (BindFor == "ddlPayMode")
            {
                BOComboDetails oBOComboDetails = new BOComboDetails();
                oBOComboDetails.ComboItem = "0";
                oBOComboDetails.ComboItem = "--Select--";
                // Pay modes are plain combo items, and ddlPayMode uses ComboItem as both its text
                // and its value field.
                BOComboDetailsList oBOComboDetailsList = GlobalMethods.GetComboItemList("Paymode");
                oBOComboDetailsList.Insert(0, oBOComboDetails);
                return oBOComboDetailsList;
            }
            else if (BindFor == "ddlBank")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList oBOMasterDetailList = GlobalMethods.GetMasterDetailList("Bank");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else { return null; }
        }
        #endregion

        #region GridStructure
        //Grid View Structure
        [System.Web.Services.WebMethod]
        public static void GridStructure(BOOPDProcedureItem oBOBookingItem, int rowindex = 0)
        {
            List<BOOPDProcedureItem> oBOBookingItemList = (List<BOOPDProcedureItem>)HttpContext.Current.Session["BOOPDProcItemList"];
            if (oBOBookingItemList == null)
            { oBOBookingItemList = new BOOPDProcedureItemList(); }
            if (oBOBookingItem != null)
            {
                if (oBOBookingItemList.Count > rowindex)
                {
                    oBOBookingItemList.RemoveAt(rowindex);
                }
                oBOBookingItemList.Insert(rowindex, oBOBookingItem);
            }
            HttpContext.Current.Session["BOOPDProcItemList"] = (List<BOOPDProcedureItem>)oBOBookingItemList;
        }

        /// <summary>
        /// Looks up one test by a column name and value, fills a grid item from the first matching
        /// row and stores it at RowIndex through GridStructure. It can return three different
        /// things. An empty item means the column name was rejected or no test matched. The string
        /// "Already Exist !" means the test id is already somewhere in the grid. A filled item
        /// means the row was added.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Object GetTestDetail(string ColName, string ColValue, int RowIndex, int DeptID, int BillTypeID, int OPDProcedureID)
        {
            if (UserSession.CheckSession() == false) { return null; }
            BOOPDProcedureItem oBOOPDProcedureItem = new BOOPDProcedureItem();
            // The column name is put into the query text as-is, so it is accepted only if it is
            // non-empty and made of letters, digits, underscores and dots. Anything else returns
            // the empty item without a query.
            if (string.IsNullOrEmpty(ColName) || !ColName.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
            { return oBOOPDProcedureItem; }
            // Doubles every single quote so the value cannot close the quoted string literal in
            // the query. A null value is treated as empty text.
            string fValue = (ColValue ?? "").Replace("'", "''");
            string fQuery;
            // A positive DeptID limits the search to that department. Otherwise the search covers
            // every department whose BillTypeID matches. Both queries also return the department's
            // DeptSNo, with 0 when it is null.
            if (DeptID > 0)
            {
                fQuery = "select isnull(d.DeptSNo,0) as DeptSNo,tbtest.* from tbtest inner join tbDepartment d on d.DeptID=tbtest.DeptID where tbtest.deptid=" + DeptID + " and " + ColName + "='" + fValue + "'";
            }
            else
            {
                fQuery = "SELECT isnull(d.DeptSNo,0) as DeptSNo,t.* FROM tbTest t inner join tbDepartment d on d.DeptID=t.DeptID WHERE t.DeptID IN(SELECT DeptID FROM tbDepartment WHERE BillTypeID=" + BillTypeID + ") and " + ColName + "='" + fValue + "'";
            }
            DataTable dtTest = GlobalMethods.GetDataTableByQuery(fQuery);
            if (dtTest.Rows.Count > 0)
            {
                // The duplicate check covers the whole session list, including the row being
                // overwritten. Entering the same test again on its own row therefore returns
                // "Already Exist !" instead of replacing it.
                if (CheckTestIDExist(Convert.ToInt32(dtTest.Rows[0]["TestID"])) == false)
                {
                    oBOOPDProcedureItem.OPDProcedureID = OPDProcedureID;
                    // PItemOrder is 1-based, so grid row 0 is stored as order 1.
                    oBOOPDProcedureItem.PItemOrder = RowIndex + 1;
                    oBOOPDProcedureItem.TestID = Convert.ToInt32(dtTest.Rows[0]["TestID"]);
                    oBOOPDProcedureItem.TestCode = dtTest.Rows[0]["TestCode"].ToString();
                    oBOOPDProcedureItem.TestInitial = dtTest.Rows[0]["TestInitial"].ToString();
                    oBOOPDProcedureItem.TestName = dtTest.Rows[0]["TestName"].ToString();
                    oBOOPDProcedureItem.DeliveryDate = DateTime.Now.ToString("dd/MMM/yyyy");
                    oBOOPDProcedureItem.TestRate = Convert.ToDouble(dtTest.Rows[0]["Rate"]);
                    oBOOPDProcedureItem.Qty = 1;
                    // A new row starts at quantity 1, so its amount equals the rate.
                    // ModifyTestDetails recalculates the amount when the rate or quantity changes.
                    oBOOPDProcedureItem.TestAmount = oBOOPDProcedureItem.TestRate;
                    // IsOutSource is read as a boolean and stored as 1 or 0 in OutsourceLabID.
                    oBOOPDProcedureItem.OutsourceLabID = Convert.ToBoolean(dtTest.Rows[0]["IsOutSource"].ToString()) == true ? 1 : 0;
                    oBOOPDProcedureItem.DeptID = Convert.ToInt32(dtTest.Rows[0]["DeptID"]);
                    oBOOPDProcedureItem.DeptSNo = Convert.ToInt32(dtTest.Rows[0]["DeptSNo"]);
                    // The item is written into the session grid before it is returned, so the grid
                    // already holds it when the page receives it.
                    GridStructure(oBOOPDProcedureItem, RowIndex);
                    return oBOOPDProcedureItem;
                }
                else
                {
                    return "Already Exist !";
                }
            }
            else
            { return oBOOPDProcedureItem; }
        }

        /// <summary>
        /// Returns true only when the session grid holds an item with this TestID. It returns false
        /// for an empty grid, no grid or a failed session check.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Boolean CheckTestIDExist(int TestID)
        {
            if (UserSession.CheckSession() == false) { return false; }
            List<BOOPDProcedureItem> oBOOPDProcedureItemList = (List<BOOPDProcedureItem>)HttpContext.Current.Session["BOOPDProcItemList"];
            if (oBOOPDProcedureItemList != null)
            {
                if (oBOOPDProcedureItemList.Any(w => w.TestID == TestID))
                {
                    return true;
                }
                else { return false; }
            }
            else { return false; }
        }

        /// <summary>
        /// Removes the row at RowIndex only while the grid has more than one row, so this method
        /// never empties the grid. It returns "1" after a removal and "0" when it refuses.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string DeleteRow(int RowIndex)
        {
            if (UserSession.CheckSession() == false) { return null; }
            List<BOOPDProcedureItem> oBOOPDProcedureItemList = (List<BOOPDProcedureItem>)HttpContext.Current.Session["BOOPDProcItemList"];
            if (oBOOPDProcedureItemList.Count > 1)
            {
                oBOOPDProcedureItemList.RemoveAt(RowIndex);
                HttpContext.Current.Session["BOOPDProcItemList"] = (List<BOOPDProcedureItem>)oBOOPDProcedureItemList;
                return "1";
            }
            else { return "0"; }
        }

        /// <summary>
        /// Inserts a blank item just below RowIndex. RowIndex -1 inserts at the top. An index past
        /// the end throws, which is caught and returned as "0"; success returns "1". A missing grid
        /// list is created first.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string AddRow(int RowIndex)
        {
            if (UserSession.CheckSession() == false) { return null; }
            try
            {
                List<BOOPDProcedureItem> oBOOPDProcedureItemList = (List<BOOPDProcedureItem>)HttpContext.Current.Session["BOOPDProcItemList"];
                if (oBOOPDProcedureItemList == null)
                { oBOOPDProcedureItemList = new List<BOOPDProcedureItem>(); }

                BOOPDProcedureItem oBOOPDProcedureItem = new BOOPDProcedureItem();
                oBOOPDProcedureItemList.Insert(RowIndex+1, oBOOPDProcedureItem);
                
                HttpContext.Current.Session["BOOPDProcItemList"] = (List<BOOPDProcedureItem>)oBOOPDProcedureItemList;
                return "1";
            }
            catch (Exception) { return "0"; }
        }

        /// <summary>
        /// Updates one editable cell of a grid row and returns the stored value as text, for the
        /// page to show. Column names other than DeliveryDate, TestRate and Qty change nothing and
        /// return "". Any parse or index failure returns "0".
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string ModifyTestDetails(string ColName, string ColValue, int RowIndex)
        {
            if (UserSession.CheckSession() == false) { return null; }

            String registerValue = "";
            try
            {
                List<BOOPDProcedureItem> oBOBookingItemList = (List<BOOPDProcedureItem>)HttpContext.Current.Session["BOOPDProcItemList"];
                if (ColName == "DeliveryDate")
                {
                    // The date comes in with a numeric month and is stored with an abbreviated
                    // month name, the same form GetTestDetail uses for a new row.
                    oBOBookingItemList[RowIndex].DeliveryDate = DateTime.ParseExact(ColValue, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("dd/MMM/yyyy");
                }
                else if (ColName == "TestRate")
                {
                    oBOBookingItemList[RowIndex].TestRate = Convert.ToDouble(ColValue);
                    // The amount is always rate times quantity. For example, a rate of 250 on a
                    // row with quantity 2 gives an amount of 500. The Qty branch below does the
                    // same with the new quantity and the current rate.
                    oBOBookingItemList[RowIndex].TestAmount = Convert.ToDouble(ColValue) * oBOBookingItemList[RowIndex].Qty;
                }
                else if (ColName == "Qty")
                {
                    // Convert.ToInt32 rejects a fractional quantity such as 1.5 with an exception,
                    // so the row is left unchanged and "0" is returned.
                    oBOBookingItemList[RowIndex].Qty = Convert.ToInt32(ColValue);
                    oBOBookingItemList[RowIndex].TestAmount = Convert.ToDouble(ColValue) * oBOBookingItemList[RowIndex].TestRate;
                }
                HttpContext.Current.Session["BOOPDProcItemList"] = (List<BOOPDProcedureItem>)oBOBookingItemList;

                if (ColName == "DeliveryDate")
                {
                    registerValue = oBOBookingItemList[RowIndex].DeliveryDate;
                }
                else if (ColName == "TestRate")
                {
                    registerValue = oBOBookingItemList[RowIndex].TestRate.ToString();
                }
                else if (ColName == "Qty")
                {
                    registerValue = oBOBookingItemList[RowIndex].Qty.ToString();
                }
                return registerValue;
            }
            catch (Exception) { return "0"; }
        }

        /// <summary>
        /// Returns only the test names for a department and bill type, as a string array that the
        /// page can use for suggestions.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] TestListByDeptID(int DeptID, int BillTypeID)
        {
            if (UserSession.CheckSession() == false) { return null; }
            DataTable datatable = new DataTable();
            BLBooking BLbook = new BLBooking();
            datatable = BLbook.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
            string[] TName = datatable.Rows.OfType<DataRow>().Select(k => k["TestName"].ToString()).ToArray();
            return TName;
        }
        #endregion

        #region Patient Part
        /// <summary>
        /// Finds the patient whose PRN equals the trimmed UHID, with single quotes doubled. When no
        /// PID is found, or an error is logged, a new blank BOPatient is returned instead of null.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOPatient GetPatientByUHID(string UHID)
        {
            if (UserSession.CheckSession() == false) { return null; }
            BOPatient oBOPatient = new BOPatient();
            try
            {
                string strPID = GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + UHID.Trim().Replace("'", "''") + "'");
                if (strPID != "")
                {
                    BLPatient oBLPatient = new BLPatient();
                    oBOPatient = oBLPatient.GetObject(Convert.ToInt32(strPID));
                }
                return oBOPatient;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOPatient;
            }
        }
        #endregion

        #region Receipt Part
        /// <summary>
        /// Returns, as text, the number of uncancelled OPDProcedure receipts linked to this
        /// registration id. On failure it returns the exception message, not a number.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CheckReceiptExistense(int opdprocedureid)
        {
            if (UserSession.CheckSession() == false) { return null; }
            try
            {
                string ReceiptCount = GlobalMethods.GetColumnValue("tbReceipt", "count(ReceiptNo) as Receipt", "RegID=" + opdprocedureid + " and ReceiptType='OPDProcedure Receipt' and IsCancel=0");
                return ReceiptCount;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        #region SaveOPDProcedureRegistration
        /// <summary>
        /// Validates and then saves a procedure with its patient, its session grid items and its
        /// receipt. The first try runs the rights check, the back-date check and the mandatory
        /// field checks, and it returns a MsgID 0 result with a message as soon as one fails. The
        /// second try builds the registration object and calls SaveData. Any exception in either
        /// part is logged and returned as MsgID 0 with the exception text.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOResultMsg SaveOPDProcedure(BOOPDProcedure bobj, BOPatient pobj, BOReceipt robj)
        {
            if (UserSession.CheckSession() == false) { return null; }

            BOResultMsg oBOResultMsg = new BOResultMsg();
            try
            {
                // Rights come from the form that made the request. An id of 0 or less needs add
                // rights, and a positive id needs modify rights.
                UserFormAuthority FormAuthority = UserFormAuthority.OfReferrer();
                if (bobj.OPDProcedureID <= 0 ? !FormAuthority.CanAdd : !FormAuthority.CanModify)
                {
                    oBOResultMsg.MsgID = 0;
                    oBOResultMsg.Msg = "You do not have rights to modify this form";
                    return oBOResultMsg;
                }
                // The back-date check runs only for new records. BackDateCheck returns non-blank
                // text when the date is not allowed, and that text becomes the message.
                if (bobj.OPDProcedureID == 0)
                {
                    string sMsg = GlobalMethods.BackDateCheck("OPDPROCEDURE", bobj.BillTypeID, DateTime.ParseExact(bobj.OPDProcedureDate, "dd/MM/yyyy", CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (sMsg.Trim() != "")
                    {
                        oBOResultMsg.MsgID = 0;
                        oBOResultMsg.Msg = sMsg;
                        return oBOResultMsg;
                    }
                }
                bool IsMandatory;

                // Find returns null when the setting is absent, which counts as not mandatory. A
                // present setting is mandatory only when its Value is true. Whitespace-only input
                // counts as empty.
                var oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PATIENT MOBILE MANDATORY");
                IsMandatory = oSetting != null && oSetting.Value;
                if (IsMandatory == true && string.IsNullOrWhiteSpace(pobj.Mobile1))
                {
                    oBOResultMsg.Msg = "Mobile Mandatory";
                    oBOResultMsg.MsgID = 0;
                    return oBOResultMsg;
                }

                oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "OPDPROCEDURE PATIENT EMAIL MANDATORY");
                IsMandatory = oSetting != null && oSetting.Value;
                if (IsMandatory == true && string.IsNullOrWhiteSpace(pobj.EmailID))
                {
                    oBOResultMsg.Msg = "Email Mandatory";
                    oBOResultMsg.MsgID = 0;
                    return oBOResultMsg;
                }

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                oBOResultMsg.MsgID = 0;
                oBOResultMsg.Msg = ex.Message;
                return oBOResultMsg;
            }
            try
            {
                string strReceiptExist = "";
                // New records have no receipts, so their count is taken as "0" without a query.
                if (bobj.OPDProcedureID > 0)
                {
                    strReceiptExist = CheckReceiptExistense(bobj.OPDProcedureID);
                }
                else { strReceiptExist = "0"; }

                BLOPDProcedure obj = new BLOPDProcedure();
                BOOPDProcedureRegistration oBOOPDProcedureRegistration = new BOOPDProcedureRegistration();
                // Receipt insert or update stays enabled while at most one uncancelled receipt
                // exists. For example, a count of "1" gives true and "2" gives false. If
                // CheckReceiptExistense returned an error message, the conversion throws and the
                // catch below reports it.
                if (Convert.ToInt32(strReceiptExist) > 1)
                {
                    oBOOPDProcedureRegistration.InsertUpdateReceipt = false;
                }
                else
                {
                    oBOOPDProcedureRegistration.InsertUpdateReceipt = true;
                }
                oBOOPDProcedureRegistration.Patient = new BOPatient();
                oBOOPDProcedureRegistration.Patient = pobj;
                // One HH:mm time string is taken once and shared by the patient, the procedure and
                // the receipt, so all three carry the same time.
                oBOOPDProcedureRegistration.Patient.RTime = DateTime.Now.ToString("HH:mm");
                // Items are sorted by department serial number. OrderBy keeps the grid order of
                // items within the same department. If the session list is missing, this throws
                // and the catch returns the error.
                oBOOPDProcedureRegistration.OPDProcedureItem = (((List<BOOPDProcedureItem>)(HttpContext.Current.Session["BOOPDProcItemList"])).OrderBy(c => c.DeptSNo)).ToList();

                oBOOPDProcedureRegistration.OPDProcedure = new BOOPDProcedure();
                oBOOPDProcedureRegistration.OPDProcedure = bobj;
                oBOOPDProcedureRegistration.OPDProcedure.IsDrAcc = false;
                oBOOPDProcedureRegistration.OPDProcedure.DrAmt = 0;
                oBOOPDProcedureRegistration.OPDProcedure.OPDProcedureTime = oBOOPDProcedureRegistration.Patient.RTime;
                // TestList is the item initials joined by commas, with commas trimmed only at the
                // ends. For example, initials A, B and an empty one give "A,B,", which is saved as
                // "A,B".
                oBOOPDProcedureRegistration.OPDProcedure.TestList = (String.Join(",", oBOOPDProcedureRegistration.OPDProcedureItem.Select(c => c.TestInitial).ToList())).TrimEnd(',').TrimStart(',');

                oBOOPDProcedureRegistration.Receipt = new BOReceipt();

                oBOOPDProcedureRegistration.Receipt = robj;

                // Only a new receipt on a paid procedure gets the department coded OPDPROCEDURE,
                // the procedure's bill type, and a receipt number and key of zero. An existing
                // receipt keeps the values sent by the page.
                if (oBOOPDProcedureRegistration.Receipt.ReceiptID == 0 && oBOOPDProcedureRegistration.OPDProcedure.IsPaid == true)
                {
                    oBOOPDProcedureRegistration.Receipt.DeptID = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='OPDPROCEDURE'"));
                    oBOOPDProcedureRegistration.Receipt.BillTypeID = oBOOPDProcedureRegistration.OPDProcedure.BillTypeID;
                    oBOOPDProcedureRegistration.Receipt.ReceiptNo = "0";
                    oBOOPDProcedureRegistration.Receipt.ReceiptKey = 0;
                }

                // These receipt fields are set on every save, whether the receipt is new or
                // existing, so they always follow the procedure date, the shared time and this
                // form's receipt type.
                oBOOPDProcedureRegistration.Receipt.ReceiptDate = oBOOPDProcedureRegistration.OPDProcedure.OPDProcedureDate;
                oBOOPDProcedureRegistration.Receipt.ReceiptTime = oBOOPDProcedureRegistration.Patient.RTime;
                oBOOPDProcedureRegistration.Receipt.ReceiptType = "OPDProcedure Receipt";

                oBOOPDProcedureRegistration.Receipt.EntryMode = "4";
                oBOOPDProcedureRegistration.Receipt.CancelRemark = "";
                oBOOPDProcedureRegistration.Receipt.SlipNo = 1;

                // The form id is the text after the last '=' in the referring page's query. For
                // example, "?ID=7" gives 7. A referrer with no '=' passes the whole query,
                // including '?', which fails to convert and ends in the catch.
                oBOOPDProcedureRegistration.FormID = Convert.ToInt32(HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString());
                oBOOPDProcedureRegistration.SessionID = GlobalProperties.UserLogin.SessionID;
                oBOOPDProcedureRegistration.LoginID = GlobalProperties.UserLogin.UserID;
                // MsgID is whatever SaveData returns.
                oBOResultMsg.MsgID = obj.SaveData(oBOOPDProcedureRegistration);
                // The message is chosen from the OPDProcedureID of the same object passed in, read
                // after SaveData has returned.
                if (oBOOPDProcedureRegistration.OPDProcedure.OPDProcedureID == 0)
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
                GlobalMethods.WriteError(ex.Message);
                oBOResultMsg.MsgID = 0;
                oBOResultMsg.Msg = ex.Message;
                return oBOResultMsg;
            }
        }
        #endregion

        #region GetOPDProcedureIDByRegNo
        /// <summary>
        /// Returns the procedure id for a registration number on a date in the login's session. It
        /// returns 0 both when the session check fails and after a logged error, so 0 does not tell
        /// the two apart from a number that was not found.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int GetOPDProcedureIDByRegNo(long RegNo, string OPDProcedureDate)
        {
            if (UserSession.CheckSession() == false) { return 0; }
            int OPDProcedureID = 0;
            try
            {
                BLOPDProcedure obj = new BLOPDProcedure();
                OPDProcedureID = obj.GetOPDProcedureIDByRegNo(RegNo, OPDProcedureDate, GlobalProperties.UserLogin.SessionID);
                return OPDProcedureID;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return OPDProcedureID;
            }
        }
        #endregion

        #region GetOPDProcedureIDByBarcode
        /// <summary>
        /// Works like GetOPDProcedureIDByRegNo but looks up by barcode, with the same 0 result on a
        /// failed session check or an error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int GetOPDProcedureIDByBarcode(long Barcode, string OPDProcedureDate)
        {
            if (UserSession.CheckSession() == false) { return 0; }
            int OPDProcedureID = 0;
            try
            {
                BLOPDProcedure obj = new BLOPDProcedure();
                OPDProcedureID = obj.GetOPDProcedureIDByBarcode(Barcode, OPDProcedureDate, GlobalProperties.UserLogin.SessionID);
                return OPDProcedureID;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return OPDProcedureID;
            }
        }
        #endregion

        #region GetOPDProcedureByID
        /// <summary>
        /// Loads a saved procedure and replaces the session grid with its items, so later grid
        /// edits and SaveOPDProcedure work on the loaded rows. When the loaded item list is null,
        /// the previous session list stays. On error it returns an empty registration with
        /// CanModify left at its default.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOOPDProcedureRegistration GetOPDProcedureByID(int OPDProcedureID)
        {
            if (UserSession.CheckSession() == false) { return null; }
            BOOPDProcedureRegistration oBOOPDProcedureRegistration = new BOOPDProcedureRegistration();
            try
            {
                BLOPDProcedure obj = new BLOPDProcedure();
                oBOOPDProcedureRegistration = obj.GetOPDProcedureObject(OPDProcedureID);
                if (oBOOPDProcedureRegistration.OPDProcedureItem != null)
                {
                    HttpContext.Current.Session["BOOPDProcItemList"] = oBOOPDProcedureRegistration.OPDProcedureItem;
                }

                // CanModify is worked out for the form id taken from the referring page's query,
                // the same way SaveOPDProcedure reads it, so the page can lock editing before the
                // user tries to save.
                string pformid = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority FormAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(pformid));
                oBOOPDProcedureRegistration.CanModify = FormAuthority.CanModify;

                return oBOOPDProcedureRegistration;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOOPDProcedureRegistration;
            }
        }
        #endregion

        #region CheckValidPatient
        /// <summary>
        /// Checks that a registration id belongs to the given patient. EntryType 1 checks tbIPD and
        /// 2 checks tbOPD. Any other type, or no matching row, returns false, and errors are logged
        /// and also return false.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static bool CheckValidPatient(int RegID, int PID, int EntryType)
        {
            if (UserSession.CheckSession() == false) { return false; }
            try
            {
                string RegId = "";
                if (EntryType == 1)
                {
                    RegId = GlobalMethods.GetColumnValue("tbIPD", "IPDID", "IPDID=" + RegID + " and PID=" + PID + "");
                }
                else if (EntryType == 2)
                {
                    RegId = GlobalMethods.GetColumnValue("tbOPD", "OPDID", "OPDID=" + RegID + " and PID=" + PID + "");
                }
                if (RegId != "")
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
        #endregion

        #region GetOPDListByDate
        /// <summary>
        /// Passes the date range and the login's session id to the booking logic and returns its
        /// OPD list unchanged.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOOPD> GetOPDListByDate(string FDate, string TDate)
        {
            if (UserSession.CheckSession() == false) { return null; }
            List<BOOPD> oBOOPDList = new List<BOOPD>();
            BLBooking oBLBooking = new BLBooking();
            oBOOPDList = oBLBooking.GetOPDList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return oBOOPDList;
        }
        #endregion

        #region GetOPDProcedureListByDate
        /// <summary>
        /// Returns the procedures saved between the two dates for the login's session, as listed by
        /// the procedure business logic.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOOPDProcedure> GetOPDProcedureListByDate(string FDate, string TDate)
        {
            if (UserSession.CheckSession() == false) { return null; }
            List<BOOPDProcedure> oBOOPDProcedure = new List<BOOPDProcedure>();
            BLOPDProcedure oBLOPDProcedure = new BLOPDProcedure();
            oBOOPDProcedure = oBLOPDProcedure.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return oBOOPDProcedure;
        }
        #endregion

        #region CancelOPDProcedure
        /// <summary>
        /// Cancels only when the referring form grants modify rights. It returns null both for no
        /// rights and for a failed session check, "Cancel Successfully" after the call, and the
        /// exception message on failure.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CancelOPDProcedure(int OPDProcedureID, string Remark)
        {
            if (UserSession.CheckSession() == false) { return null; }
            BLOPDProcedure oBLOPDProcedure = new BLOPDProcedure();
            try
            {
                UserFormAuthority FormAuthority = UserFormAuthority.OfReferrer();
                if (!FormAuthority.CanModify)
                    return null;
                oBLOPDProcedure.CancelOPDProcedure(OPDProcedureID, Remark, GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        #region Client Tools Methods
        /// <summary>
        /// Drops the session grid list so the next GridStructure or AddRow call starts a new one.
        /// It returns false only on a failed session check or an error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static bool EmptyRecord()
        {
            if (UserSession.CheckSession() == false) { return false; }
            try
            {
                HttpContext.Current.Session["BOOPDProcItemList"] = null;
                return true;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }
        #endregion

        #region GetPType
        /// <summary>
        /// Returns the doctor type id stored for a doctor. It returns 0 when the doctor has no row,
        /// the session check fails or an error is logged.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int GetPType(int DoctorID)
        {
            if (UserSession.CheckSession() == false) { return 0; }
            int DoctorTypeID = 0;
            try
            {
                string doctortypeid = GlobalMethods.GetColumnValue("tbDoctor", "DoctorTypeId", "ID=" + DoctorID);
                DoctorTypeID = doctortypeid == "" ? 0 : Convert.ToInt32(doctortypeid);
                return DoctorTypeID;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return DoctorTypeID;
            }
        }
        #endregion

        #region Print Part

        [System.Web.Services.WebMethod]
        public static string PrintOPDProcedureReceipt(int ID)
        {
            try
            {
                if (ID <= 0)
                { return "Error"; }

                HttpContext.Current.Session["dsReportData"] = null;
                string fFormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_OPDProcedureReceipt";


                string fID = ID.ToString();
                string queryString = "@FormID=" + fFormID + "&@ID=" + fID + "&procName=" + procName;

                // Resolves the app-relative report path against the page that handled this
                // request, so the link works under any virtual directory.
                string vUrl = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");

                return vUrl + "?" + queryString;
            }
            catch (Exception e)
            {
                GlobalMethods.WriteError(e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// Builds the DisplayReport link in the same way as PrintOPDProcedureReceipt, differing
        /// only in the stored procedure name used for the department slip.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string PrintOPDProcedureDeptSlip(int ID)
        {
            try
            {
                if (ID <= 0)
                { return "Error"; }

                HttpContext.Current.Session["dsReportData"] = null;
                string fFormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_OPDProcedureDeptSlip";


                string fID = ID.ToString();
                string queryString = "@FormID=" + fFormID + "&@ID=" + fID + "&procName=" + procName;

                string vUrl = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");

                return vUrl + "?" + queryString;
            }
            catch (Exception e)
            {
                GlobalMethods.WriteError(e.Message);
                return e.Message;
            }
        }
        #endregion

        #region GetComboTextById
        /// <summary>
        /// Returns the display text for a dropdown value by reading one column of that control's
        /// table. The area, bank, discount-by and extra-by dropdowns share tbMasterDetail. Any
        /// other control id, including ddlPType, returns "", and errors return the exception
        /// message.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (UserSession.CheckSession() == false) { return null; }
            try
            {
                if (ValueFor == "ddlBillType")
                {
                    return GlobalMethods.GetColumnValue("tbBillType", "BillName", "BillTypeID=" + ValueID + "");
                }
                else if (ValueFor == "ddlDoctor")
                {
                    return GlobalMethods.GetColumnValue("tbDoctor", "DoctorName", "ID=" + ValueID + "");
                }
                else if (ValueFor == "ddlPro")
                {
                    return GlobalMethods.GetColumnValue("tbEmployee", "EmpName", " EmpID=" + ValueID + "");
                }
                else if (ValueFor == "ddlSample")
                {
                    return GlobalMethods.GetColumnValue("tbSample", "SampleName", "SampleID=" + ValueID + "");
                }
                else if (ValueFor == "ddlPanel")
                {
                    return GlobalMethods.GetColumnValue("tbPanel", "PanelName", "PanelID=" + ValueID + "");
                }
                else if (ValueFor == "ddlArea" || ValueFor == "ddlBank" || ValueFor == "ddlDiscBy" || ValueFor == "ddlExtraBy")
                {
                    return GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID + "");
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        #region UHID
        /// <summary>
        /// Returns the UHID list that the OPD business logic gives for the date range and the
        /// login's session.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOOPD> GetUHIDListByDate(string FDate, string TDate)
        {
            if (UserSession.CheckSession() == false) { return null; }
            List<BOOPD> oBOpdList = new List<BOOPD>();
            BLOPD oBLOpd = new BLOPD();
            oBOpdList = oBLOpd.GetUHIDListByDate(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return oBOpdList;
        }

        /// <summary>
        /// Returns the IPD records that the IPD business logic gives for the date range and the
        /// login's session.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOIPD> GetIPDListByDate(string FDate, string TDate)
        {
            if (UserSession.CheckSession() == false) { return null; }
            List<BOIPD> oBOIpdList = new List<BOIPD>();
            BLIPD oBLIpd = new BLIPD();
            oBOIpdList = oBLIpd.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return oBOIpdList;
        }
        #endregion
    }
}

/*
 * Runs a diagnostic test booking form. On first load it fills the dropdowns, proposes the next
 * registration number and barcode for the current date, and applies configured defaults;
 * everything after that runs through static page methods called from the browser. The test grid is
 * kept on the server in the session key BOBookingItemList. Page_Load, EmptyRecord and
 * GetBookingByID reset or replace it; GetTestDetail, AddRow, DeleteRow and ModifyTestDetails
 * change it one row at a time; SaveDiagnostic reads it, sorted by department serial, as the
 * booking's items. Most page methods first check the user session and return null, 0 or false when
 * that check fails. The save and cancel paths also check add or modify rights through
 * UserFormAuthority.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using Common;
using System.Data;
using ObneLix.UC;
using System.Linq;

namespace ObneLix.Pages.Transaction
{
    public class Diagnostic : PageBase
    {
        protected System.Web.UI.WebControls.HiddenField hdfRegID;
        protected System.Web.UI.WebControls.HiddenField hdfBookingID;
        protected System.Web.UI.WebControls.HiddenField hdfPID;
        protected System.Web.UI.WebControls.HiddenField hdfReceiptID;
        /// <summary>
        /// Set to "true" by FormSettings when the patient-charges setting is enabled; otherwise it
        /// keeps the value from the markup.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hdfApplyPCharges;
        /// <summary>
        /// Holds the charge type chosen in FormSettings: "S" when patient charges are enabled,
        /// replaced by the setting's default value when one is configured.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hdfPChargeType;
        /// <summary>
        /// Set to "1" by FormSettings when the SMS-to-patient setting is on; the server never reads
        /// it back here.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hdfSMSPatient;
        /// <summary>
        /// Set to "1" by FormSettings when the SMS-to-doctor setting is on.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField hdfSMSDoctor;
        protected System.Web.UI.WebControls.DropDownList ddlBillType;
        protected System.Web.UI.WebControls.TextBox txtRegNo;
        /// <summary>
        /// Filled with the current date as dd/MM/yyyy on first load; GetINfID slices it by fixed
        /// character positions, so the format must not change.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtDate;
        protected System.Web.UI.WebControls.TextBox txtUHID;
        protected System.Web.UI.WebControls.DropDownList ddlEntryType;
        protected System.Web.UI.WebControls.TextBox txtSearchNo;
        protected System.Web.UI.WebControls.DropDownList ddlPInitial;
        protected System.Web.UI.WebControls.TextBox txtPatientName;
        protected System.Web.UI.WebControls.DropDownList ddlBooking;
        protected System.Web.UI.WebControls.TextBox txtYear;
        protected System.Web.UI.WebControls.HiddenField hdfDOB;
        protected System.Web.UI.WebControls.TextBox txtMonth;
        protected System.Web.UI.WebControls.TextBox txtDay;
        protected System.Web.UI.WebControls.DropDownList ddlSex;
        protected System.Web.UI.WebControls.DropDownList ddlDoctor;
        protected System.Web.UI.WebControls.DropDownList ddlPro;
        protected System.Web.UI.WebControls.DropDownList ddlPType;
        protected System.Web.UI.WebControls.TextBox txtMobile;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.DropDownList ddlArea;
        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.DropDownList ddlSample;
        protected System.Web.UI.WebControls.TextBox txtSampleFrom;
        protected System.Web.UI.WebControls.DropDownList ddlPanel;
        protected System.Web.UI.WebControls.TextBox txtFileNo;
        protected System.Web.UI.WebControls.DropDownList ddlDepartment;
        protected System.Web.UI.WebControls.TextBox txtBarcode;
        protected System.Web.UI.WebControls.TextBox txtAmount;
        protected System.Web.UI.WebControls.DropDownList ddlExtraBy;
        protected System.Web.UI.WebControls.TextBox txtExtraAmt;
        protected System.Web.UI.WebControls.DropDownList ddlDiscBy;
        protected System.Web.UI.WebControls.TextBox txtDisPer;
        protected System.Web.UI.WebControls.TextBox txtDisAmt;
        protected System.Web.UI.WebControls.TextBox txtNet;
        protected System.Web.UI.WebControls.TextBox txtBalance;
        protected System.Web.UI.WebControls.DropDownList ddlPayMode;
        protected System.Web.UI.WebControls.TextBox txtPaid;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected System.Web.UI.WebControls.CheckBox chkMoveAllColumns;
        protected System.Web.UI.WebControls.CheckBox chkReceipt;
        protected System.Web.UI.WebControls.CheckBox chkDeptSlip;
        protected System.Web.UI.WebControls.CheckBox chkIsSMS;
        protected System.Web.UI.WebControls.CheckBox chkIsEmail;
        protected System.Web.UI.WebControls.CheckBox chkIsPost;
        protected System.Web.UI.WebControls.CheckBox chkIsInsta;
        protected System.Web.UI.WebControls.CheckBox chkIsPrint;
        /// <summary>
        /// Shows the same barcode number that is written into txtBarcode on first load.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl lblBarcode;
        protected global::ObneLix.UC.Payment paymentuc1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected System.Web.UI.WebControls.TextBox txtFDate;
        protected System.Web.UI.WebControls.TextBox txtTDate;
        protected System.Web.UI.WebControls.TextBox txtFrom;
        protected System.Web.UI.WebControls.TextBox txtTo;
        protected System.Web.UI.WebControls.TextBox txtCancelRemark;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancelBooking;
        protected System.Web.UI.WebControls.TextBox txtUFDate;
        protected System.Web.UI.WebControls.TextBox txtUTDate;
        protected System.Web.UI.WebControls.TextBox txtIFDate;
        protected System.Web.UI.WebControls.TextBox txtITDate;
        /// <summary>
        /// Page instances are created per request, so this value exists only for the request that
        /// computed it, which is the first, non-postback load.
        /// </summary>
        private string INFID = "";

        /// <summary>
        /// Hides the base Master property with a typed cast so that SetPageTitle can be called.
        /// Casting fails if the page is placed under a different master page type.
        /// </summary>
        public new global::ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return (global::ObneLix.MasterPages.MasterPageMain)base.Master;
            }
        }

        /// <summary>
        /// Sets the title and form ID and redirects users without browse rights on every request.
        /// Only the first request binds the controls, seeds the numbers and applies settings.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Master.SetPageTitle("Diagnostic");
            // The ID query value is required and must fit in a 16-bit integer; if it is missing,
            // the ToString call throws before any rights check runs.
            this.FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!this.FormAuthority.CanBrowse)
            {
                // Response.Redirect ends the current request by default, so nothing below runs for
                // a user without browse rights.
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            if (!IsPostBack)
            {
                // Clears the grid list left over from any earlier use of this page in the same
                // session, so GridStructure and the row methods start from an empty list.
                System.Web.HttpContext.Current.Session["BOBookingItemList"] = null;

                // Must run before FormSettings, because FormSettings sets
                // ddlPayMode.SelectedValue, and that value has to be among the bound items.
                BindAllCombobox();
                ddlPInitial.Focus();
                txtDate.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                // The list holds registration number, barcode and UHID, in that order. Only the
                // first two are used here.
                List<string> RegBarUHID = GetMaxRegNo_Barcode_UHID(txtDate.Text);
                txtRegNo.Text = RegBarUHID[0];
                txtBarcode.Text = RegBarUHID[1];
                lblBarcode.InnerText = RegBarUHID[1];
                FormSettings();

                INFID = GetINfID();

            }
        }

        /// <summary>
        /// Builds a compact key from txtDate (dd/MM/yyyy): two-digit year, month and day, then the
        /// sequence 1 padded to "001", then "1". For dd/MM/yyyy this yields yyMMdd followed by
        /// "0011". Text shorter than ten characters makes Substring throw; the error is logged and
        /// "0" is returned.
        /// </summary>
        public string GetINfID()
        {
            try
            {
                int TranNo = 1;
                string INFID = txtDate.Text.Substring(8, 2) + txtDate.Text.Substring(3, 2) + txtDate.Text.Substring(0, 2) + TranNo.ToString("000") + "1";
                return INFID.ToString();
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return "0";
            }
        }

        /// <summary>
        /// Applies the system settings to the form in a fixed order. For most groups a setting
        /// counts only when it exists and its Value flag is on; IsDefault plus a non-empty
        /// DefaultValue then choose a preset. The single empty catch means an exception in one
        /// region skips every region after it. For example, a pay mode default that is not in
        /// ddlPayMode throws, which leaves the report, SMS and patient-charge defaults unapplied.
        /// </summary>
        private void FormSettings()
        {
            try
            {
                string DefaultValue = "";

                #region 1.Diagnostic Paymode
                // Looks the setting up by exact, case-sensitive name; Any runs first so that the
                // later Find calls never return null.
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC PAYMODE"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PAYMODE").Value)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PAYMODE").IsDefault)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PAYMODE").DefaultValue != "")
                            {
                                // The value must equal one of the ComboItem texts bound to
                                // ddlPayMode, because that dropdown uses the same field for text
                                // and value.
                                ddlPayMode.SelectedValue = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PAYMODE").DefaultValue;
                            }
                        }
                    }
                }
                #endregion

                #region 2.DIAGNOSTIC DEFAULT REPORT
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC DEFAULT REPORT"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC DEFAULT REPORT").Value)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC DEFAULT REPORT").IsDefault)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC DEFAULT REPORT").DefaultValue != "")
                            {
                                DefaultValue = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC DEFAULT REPORT").DefaultValue;
                                // Only the three exact strings DEPTSLIP, RECEIPT and
                                // RECEIPT+DEPTSLIP have an effect; any other default value leaves
                                // both print boxes as they are.
                                if (DefaultValue == "DEPTSLIP")
                                {
                                    chkDeptSlip.Checked = true;
                                }
                                if (DefaultValue == "RECEIPT")
                                {
                                    chkReceipt.Checked = true;
                                }
                                if (DefaultValue == "RECEIPT+DEPTSLIP")
                                {
                                    chkDeptSlip.Checked = true;
                                    chkReceipt.Checked = true;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 3.DIAGNOSTIC MOVE IN COLUMNS
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC MOVE IN COLUMNS"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC MOVE IN COLUMNS").Value)
                    {
                        // Enabling the setting checks the box for everyone. A non-empty default
                        // then narrows it to roles: A is role 1, S is role 2 and C is role 3, and
                        // combinations like AS or ASC allow several roles.
                        chkMoveAllColumns.Checked = true;
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC MOVE IN COLUMNS").IsDefault)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC MOVE IN COLUMNS").DefaultValue != "")
                            {
                                DefaultValue = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC MOVE IN COLUMNS").DefaultValue;
                                if (DefaultValue != "")
                                {
                                    // Resets the box before the role tests, so a role that matches
                                    // none of the letter codes ends up unchecked. For example,
                                    // with DefaultValue "AC" and RoleID 3, the first three tests
                                    // fail because the value is not "A", "S" or "C" alone; the
                                    // else branch then matches "AC" with role 3 and checks the
                                    // box. With "A" and role 2, nothing matches and the box stays
                                    // unchecked.
                                    chkMoveAllColumns.Checked = false;
                                    int Roll = GlobalProperties.UserLogin.RoleID;
                                    if (DefaultValue == "A" && Roll == 1)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (DefaultValue == "S" && Roll == 2)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else if (DefaultValue == "C" && Roll == 3)
                                    {
                                        chkMoveAllColumns.Checked = true;
                                    }
                                    else
                                    {
                                        if (DefaultValue == "AS")
                                        {
                                            if (Roll == 1 || Roll == 2)
                                            {
                                                chkMoveAllColumns.Checked = true;
                                            }
                                        }
                                        if (DefaultValue == "AC")
                                        {
                                            if (Roll == 1 || Roll == 3)
                                            {
                                                chkMoveAllColumns.Checked = true;
                                            }
                                        }
                                        if (DefaultValue == "SC")
                                        {
                                            if (Roll == 2 || Roll == 3)
                                            {
                                                chkMoveAllColumns.Checked = true;
                                            }
                                        }
                                        if (DefaultValue == "ASC")
                                        {
                                            if (Roll == 1 || Roll == 2 || Roll == 3)
                                            {
                                                chkMoveAllColumns.Checked = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 4.DIAGNOSTIC REPORT TYPE
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC REPORT TYPE"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC REPORT TYPE").Value)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC REPORT TYPE").IsDefault)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC REPORT TYPE").DefaultValue != "")
                            {
                                DefaultValue = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC REPORT TYPE").DefaultValue;

                                if (DefaultValue != "")
                                {
                                    // Only one channel can be preset, because each test compares
                                    // the whole value to a single name; a combined value such as
                                    // SMS+EMAIL checks nothing.
                                    if (DefaultValue == "SMS")
                                    {
                                        chkIsSMS.Checked = true;
                                    }
                                    if (DefaultValue == "EMAIL")
                                    {
                                        chkIsEmail.Checked = true;
                                    }
                                    if (DefaultValue == "POST")
                                    {
                                        chkIsPost.Checked = true;
                                    }
                                    if (DefaultValue == "INSTA")
                                    {
                                        chkIsInsta.Checked = true;
                                    }
                                    if (DefaultValue == "PRINT")
                                    {
                                        chkIsPrint.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 5.DIAGNOSTIC RECORD IN PATIENT CHARGES
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC RECORD IN PATIENT CHARGES"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC RECORD IN PATIENT CHARGES").Value)
                    {
                        // The hidden fields carry the setting to the client, which later sends
                        // ApplyPCharges and PChargeType back in the booking object that
                        // SaveDiagnostic saves.
                        hdfApplyPCharges.Value = "true";
                        hdfPChargeType.Value = "S";

                        if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC RECORD IN PATIENT CHARGES").IsDefault)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC RECORD IN PATIENT CHARGES").DefaultValue != "")
                            {
                                DefaultValue = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC RECORD IN PATIENT CHARGES").DefaultValue;

                                if (DefaultValue != "")
                                {
                                    // A configured default replaces the "S" set just above;
                                    // without a default, "S" stays.
                                    hdfPChargeType.Value = DefaultValue;
                                }
                            }
                        }
                    }
                }
                #endregion

                #region 6.DIAGNOSTIC SMS TO PATIENT
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC SMS TO PATIENT"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC SMS TO PATIENT").Value)
                    {
                        hdfSMSPatient.Value = "1";
                    }
                }
                #endregion

                #region 7.DIAGNOSTIC SMS TO Doctor
                if (GlobalProperties.Settings.Any(c => c.SettingName == "DIAGNOSTIC SMS TO DOCTOR"))
                {
                    if (GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC SMS TO DOCTOR").Value)
                    {
                        hdfSMSDoctor.Value = "1";
                    }
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks GlobalMethods.GetMaxSNo for the next number of three counters, all for the given
        /// date and the current session ID. The list order (registration number, barcode, UHID) is
        /// the contract Page_Load relies on. It returns null when the user session check fails.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<string> GetMaxRegNo_Barcode_UHID(string Date)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<string> Nos = new List<string>();
            Nos.Add(GlobalMethods.GetMaxSNo("DiagnoRegNo", Date, GlobalProperties.UserLogin.SessionID).ToString());
            Nos.Add(GlobalMethods.GetMaxSNo("DiagnoBarcode", Date, GlobalProperties.UserLogin.SessionID).ToString());
            Nos.Add(GlobalMethods.GetMaxSNo("UHID", Date, GlobalProperties.UserLogin.SessionID).ToString());
            return Nos;
        }

        /// <summary>
        /// Returns the departments linked to a bill type for the Diagnostic form, with a
        /// "--Select--" entry of ID 0 at the top. BindComboBox gives ddlDepartment only that
        /// placeholder, so this call supplies the real department list.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static Masters.BusinessObjects.BODepartmentList BindDepartment(int BillTypeID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDepartment _blObj = new Masters.BusinessLogic.BLDepartment();
            Masters.BusinessObjects.BODepartment defaultObj = new Masters.BusinessObjects.BODepartment();
            defaultObj.DeptId = 0;
            defaultObj.DeptName = "--Select--";
            var lst = _blObj.GetDeptListByBillTypeID(BillTypeID, "Diagnostic");
            lst.Insert(0, defaultObj);
            return lst;
        }

        /// <summary>
        /// Binds every dropdown from BindComboBox, naming the text and value properties of the item
        /// type that each key returns. ddlPInitial uses Gender as its value, so choosing an initial
        /// yields a gender code, and its placeholder yields "0".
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
        /// Returns the item list for one dropdown key. Each branch puts a "--Select--" placeholder,
        /// mostly with ID 0, in front of the data. The return type is object so that one page
        /// method can serve lists of different types; an unknown key returns null. The ddlBank
        /// branch has no matching control binding in BindAllCombobox.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            if (BindFor == "ddlBillType")
            {
                Masters.BusinessObjects.BOBillType defaultObj = new Masters.BusinessObjects.BOBillType();
                defaultObj.BillTypeId = 0;
                defaultObj.BillName = "--Select--";
                Masters.BusinessLogic.BLBillType _blObj = new Masters.BusinessLogic.BLBillType();
                Masters.BusinessObjects.BOBillTypeList lst = _blObj.GetBillTypeListByFormName("Diagnostic");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlPInitial")
            {
                Masters.BusinessObjects.BOInitial defaultObj = new Masters.BusinessObjects.BOInitial();
                defaultObj.Gender = "0";
                defaultObj.InitialName = "--Select--";
                Masters.BusinessObjects.BOInitialList lst = GlobalMethods.GetInitialList();
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlArea")
            {
                Masters.BusinessObjects.BOMasterDetail defaultObj = new Masters.BusinessObjects.BOMasterDetail();
                defaultObj.MasterDetailID = 0;
                defaultObj.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Area");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlDoctor")
            {
                Masters.BusinessLogic.BLDoctor _objblDoctor = new Masters.BusinessLogic.BLDoctor();
                Masters.BusinessObjects.BODoctor defaultobjDoctor = new Masters.BusinessObjects.BODoctor();
                defaultobjDoctor.ID = 0;
                defaultobjDoctor.DoctorDetail = "--Select--";
                Masters.BusinessObjects.BODoctorList lstDoc = _objblDoctor.GetObjectList(1);
                lstDoc.Insert(0, defaultobjDoctor);
                return lstDoc;
            }
            else if (BindFor == "ddlPro")
            {
                Masters.BusinessLogic.BLEmployee _objblemployee = new Masters.BusinessLogic.BLEmployee();
                Masters.BusinessObjects.BOEmployee defaultobjemployee = new Masters.BusinessObjects.BOEmployee();
                defaultobjemployee.EmpId = 0;
                defaultobjemployee.EmpName = "--Select--";
                Masters.BusinessObjects.BOEmployeeList lstEmp = _objblemployee.GetObjectList(1, "PRO");
                lstEmp.Insert(0, defaultobjemployee);
                return lstEmp;
            }
            else if (BindFor == "ddlPType")
            {
                Masters.BusinessObjects.BOMasterDetail defaultObj = new Masters.BusinessObjects.BOMasterDetail();
                defaultObj.MasterDetailID = 0;
                defaultObj.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Doctor Type");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlSample")
            {
                Masters.BusinessLogic.BLSample objBLSample = new Masters.BusinessLogic.BLSample();
                Masters.BusinessObjects.BOSample defaultObjsample = new Masters.BusinessObjects.BOSample();
                defaultObjsample.SampleId = 0;
                defaultObjsample.SampleName = "--Select--";
                Masters.BusinessObjects.BOSampleList samples = objBLSample.GetObjectList(1);
                samples.Insert(0, defaultObjsample);
                return samples;
            }
            else if (BindFor == "ddlDepartment")
            {
                Masters.BusinessLogic.BLDepartment _blObj = new Masters.BusinessLogic.BLDepartment();
                Masters.BusinessObjects.BODepartment defaultObj = new Masters.BusinessObjects.BODepartment();
                defaultObj.DeptId = 0;
                defaultObj.DeptName = "--Select--";
                // Deliberately returns only the placeholder: departments depend on the bill type
                // and come from BindDepartment.
                Masters.BusinessObjects.BODepartmentList lst = new Masters.BusinessObjects.BODepartmentList();
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlPanel")
            {
                Masters.BusinessLogic.BLPanel _blObj = new Masters.BusinessLogic.BLPanel();
                Masters.BusinessObjects.BOPanel defaultObj = new Masters.BusinessObjects.BOPanel();
                defaultObj.PanelId = 0;
                defaultObj.PanelName = "--Select--";
                Masters.BusinessObjects.BOPanelList lst = _blObj.GetObjectList(1);
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlExtraBy")
            {
                Masters.BusinessObjects.BOMasterDetail defaultObj = new Masters.BusinessObjects.BOMasterDetail();
                defaultObj.MasterDetailID = 0;
                defaultObj.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("ExtraBy");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlDiscBy")
            {
                Masters.BusinessObjects.BOMasterDetail defaultObj = new Masters.BusinessObjects.BOMasterDetail();
                defaultObj.MasterDetailID = 0;
                defaultObj.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("DiscountBy");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlPayMode")
            {
                Masters.BusinessObjects.BOComboDetails defaultObj = new Masters.BusinessObjects.BOComboDetails();
                // ComboItem is assigned twice, so the placeholder's text and value are both
                // "--Select--", not "0".
                defaultObj.ComboItem = "0";
                defaultObj.ComboItem = "--Select--";
                Masters.BusinessObjects.BOComboDetailsList lst = GlobalMethods.GetComboItemList("Paymode");
                lst.Insert(0, defaultObj);
                return lst;
            }
            else if (BindFor == "ddlBank")
            {
                Masters.BusinessObjects.BOMasterDetail defaultObj = new Masters.BusinessObjects.BOMasterDetail();
                defaultObj.MasterDetailID = 0;
                defaultObj.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList lst = GlobalMethods.GetMasterDetailList("Bank");
                lst.Insert(0, defaultObj);
                return lst;
            }
            return null;
        }

        /// <summary>
        /// Puts one grid item into the session list at rowindex. If a row already exists there it
        /// is replaced; otherwise the item is inserted. For example, with two rows, rowindex 1
        /// replaces the second row, and rowindex 2 appends a third. A rowindex greater than the
        /// count makes Insert throw. A null item leaves the list unchanged, but an empty list is
        /// still created and stored. This method has no session check of its own.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static void GridStructure(Masters.BusinessObjects.BOBookingItem oBOBookingItem, int rowindex = 0)
        {
            List<Masters.BusinessObjects.BOBookingItem> lstOBOBookingItem = (List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"];
            if (lstOBOBookingItem == null)
            {
                lstOBOBookingItem = new Masters.BusinessObjects.BOBookingItemList();
            }
            if (oBOBookingItem != null)
            {
                if (lstOBOBookingItem.Count > rowindex)
                {
                    lstOBOBookingItem.RemoveAt(rowindex);
                }
                lstOBOBookingItem.Insert(rowindex, oBOBookingItem);
            }
            // Writing back is what creates the session entry the first time; for an existing list
            // it stores the same reference again.
            System.Web.HttpContext.Current.Session["BOBookingItemList"] = lstOBOBookingItem;
        }

        /// <summary>
        /// Looks up a test by one of its columns and puts it into the grid row. ColName must look
        /// like a plain identifier, optionally dotted, or an empty item is returned; quotes in
        /// ColValue are doubled before it is placed in the SQL literal. A positive DeptID limits
        /// the search to that department; otherwise every department of the bill type is searched.
        /// It returns the filled item, an empty item when nothing matches, or the string "Already
        /// Exist !", so callers must handle two result types.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static object GetTestDetail(string ColName, string ColValue, int RowIndex, int DeptID, int BillTypeID, int BookingID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessObjects.BOBookingItem obj = new Masters.BusinessObjects.BOBookingItem();
            if (ColName == null || !System.Text.RegularExpressions.Regex.IsMatch(ColName, "^[A-Za-z_][A-Za-z0-9_.]*$")) return obj;
            string SafeValue = ColValue == null ? "" : ColValue.Replace("'", "''");
            string sqlquery;
            if (DeptID > 0)
            {
                sqlquery = "select isnull(d.DeptSNo,0) as DeptSNo,tbtest.* from tbtest inner join tbDepartment d on d.DeptID=tbtest.DeptID where tbtest.deptid=" + DeptID + " and " + ColName + "='" + SafeValue + "'";
            }
            else
            {
                sqlquery = "SELECT isnull(d.DeptSNo,0) as DeptSNo,t.* FROM tbTest t inner join tbDepartment d on d.DeptID=t.DeptID WHERE t.DeptID IN(SELECT DeptID FROM tbDepartment WHERE BillTypeID=" + BillTypeID + ") and " + ColName + "='" + SafeValue + "'";
            }
            DataTable dt = GlobalMethods.GetDataTableByQuery(sqlquery);
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is used. The duplicate check covers the whole
                // session list, including the row being replaced, so entering the same test again
                // on its own row also returns "Already Exist !".
                if (!CheckTestIDExist(Convert.ToInt32(dt.Rows[0]["TestID"])))
                {
                    obj.BookingID = BookingID;
                    // RowIndex is zero-based, while BItemOrder is one-based: row 0 gets order 1.
                    obj.BItemOrder = RowIndex + 1;
                    obj.TestID = Convert.ToInt32(dt.Rows[0]["TestID"]);
                    obj.TestCode = dt.Rows[0]["TestCode"].ToString();
                    obj.TestInitial = dt.Rows[0]["TestInitial"].ToString();
                    obj.TestName = dt.Rows[0]["TestName"].ToString();
                    // The delivery date defaults to today, in dd/MMM/yyyy form, which is not the
                    // dd/MM/yyyy used for BookingDate.
                    obj.DeliveryDate = DateTime.Now.ToString("dd/MMM/yyyy");
                    obj.TestRate = Convert.ToDouble(dt.Rows[0]["Rate"]);
                    // IsOutSource is read as text and parsed with Convert.ToBoolean, so it must
                    // read True or False; it maps to 1 or 0.
                    obj.OutsourceLabID = Convert.ToBoolean(dt.Rows[0]["IsOutSource"].ToString()) == true ? 1 : 0;
                    obj.DeptID = Convert.ToInt32(dt.Rows[0]["DeptID"]);
                    // DeptSNo comes from the joined department row (0 when null) and later sets
                    // the item order in SaveDiagnostic and checkBookingItem.
                    obj.DeptSNo = Convert.ToInt32(dt.Rows[0]["DeptSNo"]);
                    // Stores the item in the session at the same row index before returning it, so
                    // the server list and the client grid stay in step.
                    GridStructure(obj, RowIndex);
                    return obj;
                }
                return "Already Exist !";
            }
            return obj;
        }



        /// <summary>
        /// Reports whether any row in the session grid already holds this TestID. Empty rows added
        /// by AddRow have the default TestID, so a real test ID never matches them. It returns
        /// false when there is no list or no session.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool CheckTestIDExist(int TestID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return false;
            List<Masters.BusinessObjects.BOBookingItem> lstOBOBookingItem = (List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"];
            if (lstOBOBookingItem != null)
            {
                if (lstOBOBookingItem.Any(w => w.TestID == TestID))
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
        /// Removes the row at RowIndex but always keeps at least one row: with a single row it
        /// returns "0" and changes nothing. On success it returns "1".
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string DeleteRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<Masters.BusinessObjects.BOBookingItem> lstOBOBookingItem = (List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"];
            if (lstOBOBookingItem.Count > 1)
            {
                lstOBOBookingItem.RemoveAt(RowIndex);
                System.Web.HttpContext.Current.Session["BOBookingItemList"] = lstOBOBookingItem;
                return "1";
            }
            return "0";
        }

        /// <summary>
        /// Inserts an empty item just after RowIndex. For example, with three rows, RowIndex 2
        /// inserts at index 3, which appends. An index beyond the end throws inside the try and
        /// returns "0".
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string AddRow(int RowIndex)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                List<Masters.BusinessObjects.BOBookingItem> lstOBOBookingItem = (List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"];
                if (lstOBOBookingItem == null)
                {
                    lstOBOBookingItem = new List<Masters.BusinessObjects.BOBookingItem>();
                }
                Masters.BusinessObjects.BOBookingItem obj = new Masters.BusinessObjects.BOBookingItem();
                lstOBOBookingItem.Insert(RowIndex + 1, obj);
                System.Web.HttpContext.Current.Session["BOBookingItemList"] = lstOBOBookingItem;
                return "1";
            }
            catch (Exception)
            {
                return "0";
            }

        }

        /// <summary>
        /// Changes one field of an existing row. Only DeliveryDate (stored as given) and TestRate
        /// (parsed with the current culture) are handled; any other column name changes nothing but
        /// still returns "1". A bad index, a missing list or a rate that cannot be parsed returns
        /// "0".
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string ModifyTestDetails(string ColName, string ColValue, int RowIndex)
        {

            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                List<Masters.BusinessObjects.BOBookingItem> lstOBOBookingItem = (List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"];
                if (ColName == "DeliveryDate")
                { lstOBOBookingItem[RowIndex].DeliveryDate = ColValue; }
                else if (ColName == "TestRate")
                {
                    lstOBOBookingItem[RowIndex].TestRate = Convert.ToDouble(ColValue);
                }
                System.Web.HttpContext.Current.Session["BOBookingItemList"] = lstOBOBookingItem;

                return "1";
            }
            catch (Exception)
            {
                return "0";
            }

        }

        /// <summary>
        /// Returns only the TestName column of the tests for the department and bill type, in the
        /// order the data layer gives them.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string[] TestListByDeptID(int DeptID, int BillTypeID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            DataTable dt = new DataTable();
            Masters.BusinessLogic.BLBooking objblBooking = new Masters.BusinessLogic.BLBooking();
            dt = objblBooking.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
            string[] TestNames = dt.Rows.OfType<DataRow>().Select(k => k["TestName"].ToString()).ToArray();

            return TestNames;
        }

        /// <summary>
        /// Finds the patient whose PRN equals the trimmed UHID and loads the full record. When no
        /// patient matches, or on any error, it returns a new, unfilled BOPatient rather than null.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static Masters.BusinessObjects.BOPatient GetPatientByUHID(string UHID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessObjects.BOPatient obj = new Masters.BusinessObjects.BOPatient();
            try
            {
                string PID = GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + UHID.Trim().Replace("'", "''") + "'");
                if (PID != "")
                {
                    Masters.BusinessLogic.BLPatient objbl = new Masters.BusinessLogic.BLPatient();
                    obj = objbl.GetObject(Convert.ToInt32(PID));
                }
                return obj;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return obj;
            }
        }

        /// <summary>
        /// Returns, as text, the number of non-cancelled diagnostic receipts whose RegID is the
        /// booking ID. On an error it returns the exception message instead. SaveDiagnostic
        /// converts the result to int, so such a message becomes a format exception there and is
        /// handled by its second try block.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string CheckReceiptExistense(int bookingid)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                string str = GlobalMethods.GetColumnValue("tbReceipt", "count(ReceiptNo) as Receipt", "RegID=" + bookingid + " and ReceiptType='Diagnostic Receipt' and IsCancel=0");
                return str;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }


        /// <summary>
        /// Saves a new or existing booking in two phases. The first try checks rights and the
        /// mandatory-contact settings, returning MsgID 0 with a message on any failure. The second
        /// builds a BOBookingRegistration from the three client objects plus the session grid and
        /// passes it to BLBooking.SaveData, whose return value becomes MsgID. Any exception along
        /// the way is logged and returned as MsgID 0 with its message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static Masters.BusinessObjects.BOResultMsg SaveDiagnostic(Masters.BusinessObjects.BOBooking bobj, Masters.BusinessObjects.BOPatient pobj, Masters.BusinessObjects.BOReceipt robj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessObjects.BOResultMsg resObj = new Masters.BusinessObjects.BOResultMsg();
            bool IsMobVisible;
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objFrmAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A BookingID of zero or less counts as a new booking and needs add rights; a
                // positive ID needs modify rights.
                if (bobj.BookingID <= 0 ? !objFrmAuth.CanAdd : !objFrmAuth.CanModify)
                {
                    resObj.MsgID = 0;
                    resObj.Msg = "You do not have rights to modify this form";
                    return resObj;
                }
                // Find returns null when the setting is absent, so a missing setting makes the
                // mobile number optional.
                var oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PATIENT MOBILE MANDATORY");
                IsMobVisible = oSetting != null && oSetting.Value;
                if (IsMobVisible)
                {
                    if (string.IsNullOrWhiteSpace(pobj.Mobile1))
                    {
                        resObj.Msg = "Mobile Mandatory";
                        resObj.MsgID = 0;
                        return resObj;
                    }
                }
                // The same flag variable is reused for the email setting; its name does not limit
                // it to the mobile check.
                oSetting = GlobalProperties.Settings.Find(c => c.SettingName == "DIAGNOSTIC PATIENT EMAIL MANDATORY");
                IsMobVisible = oSetting != null && oSetting.Value;
                if (IsMobVisible)
                {
                    if (string.IsNullOrWhiteSpace(pobj.EmailID))
                    {
                        resObj.Msg = "Email Mandatory";
                        resObj.MsgID = 0;
                        return resObj;
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                resObj.MsgID = 0;
                resObj.Msg = ex.Message;
                return resObj;
            }

            try
            {
                // The back-date check applies only when creating a booking; updates skip it.
                // ParseExact requires BookingDate in dd/MM/yyyy, and any other format throws and
                // is returned as the error message.
                if (bobj.BookingID == 0)
                {
                    //Back Date Entry Check
                    string retMsg = GlobalMethods.BackDateCheck("DIAGNOSE", bobj.BillTypeID, DateTime.ParseExact(bobj.BookingDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (retMsg.Trim() != "")
                    {
                        resObj.MsgID = 0;
                        resObj.Msg = retMsg;
                        return resObj;
                    }
                }

                string IsReceiptExist = "";

                if (bobj.BookingID > 0)
                {
                    IsReceiptExist = CheckReceiptExistense(bobj.BookingID);
                }
                else
                {
                    IsReceiptExist = "0";
                }

                Masters.BusinessLogic.BLBooking _blObj = new Masters.BusinessLogic.BLBooking();
                Masters.BusinessObjects.BOBookingRegistration regBobj = new Masters.BusinessObjects.BOBookingRegistration();
                // Receipts are inserted or updated only when the booking has at most one active
                // diagnostic receipt. A count of "0" or "1" gives true, and "2" or more gives
                // false.
                if (Convert.ToInt32(IsReceiptExist) > 1)
                {
                    regBobj.InsertUpdateReceipt = false;
                }
                else
                {
                    regBobj.InsertUpdateReceipt = true;
                }
                regBobj.Patient = new Masters.BusinessObjects.BOPatient();
                regBobj.Patient = pobj;
                regBobj.Patient.RTime = DateTime.Now.ToString("HH:mm");

                #region BookingItem
                // The session list must exist by now; a null list makes OrderBy throw, and the
                // save fails with that message. Empty rows added by AddRow are not filtered out
                // here, unlike in checkBookingItem.
                regBobj.BookingItem = ((List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"]).OrderBy(c => c.DeptSNo).ToList();
                #endregion

                #region Booking
                regBobj.Booking = new Masters.BusinessObjects.BOBooking();
                regBobj.Booking = bobj;
                // InfID is always overwritten with this fixed value, whatever the client sent and
                // whatever GetINfID computed.
                regBobj.Booking.InfID = "10001";
                regBobj.Booking.IsDrAcc = false;
                regBobj.Booking.DrAmt = 0;
                // Booking time and receipt time both reuse the patient's RTime, so all three carry
                // the same HH:mm stamp.
                regBobj.Booking.BookingTime = regBobj.Patient.RTime;
                // Joins test initials with commas and trims commas only from the ends. For
                // example, initials "", "CBC", "LFT" give ",CBC,LFT", which becomes "CBC,LFT";
                // empty initials in the middle leave doubled commas.
                regBobj.Booking.TestList = string.Join(",", regBobj.BookingItem.Select(c => c.TestInitial).ToList()).TrimEnd(',').TrimStart(',');
                #endregion

                #region Receipt
                regBobj.Receipt = new Masters.BusinessObjects.BOReceipt();
                regBobj.Receipt = robj;
                // Receipt identity fields are seeded only for a new receipt on a paid booking; an
                // existing receipt keeps the values the client sent.
                if (regBobj.Receipt.ReceiptID == 0 && regBobj.Booking.IsPaid)
                {
                    // Convert.ToInt32 throws if no department has the code DIAGNOSTIC, which fails
                    // the save.
                    int deptid = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='DIAGNOSTIC'"));
                    regBobj.Receipt.DeptID = deptid;
                    regBobj.Receipt.BillTypeID = regBobj.Booking.BillTypeID;
                    regBobj.Receipt.ReceiptNo = "0";
                    regBobj.Receipt.ReceiptKey = 0;
                }
                regBobj.Receipt.ReceiptDate = regBobj.Booking.BookingDate;
                regBobj.Receipt.ReceiptTime = regBobj.Patient.RTime;
                regBobj.Receipt.ReceiptType = "Diagnostic Receipt";
                regBobj.Receipt.EntryMode = "3";
                regBobj.Receipt.CancelRemark = "";
                regBobj.Receipt.SlipNo = 1;
                #endregion

                // Takes the form ID as everything after the last '=' in the referring page's query
                // string. For example, a referrer ending in "?ID=12" gives 12. A request without a
                // referrer, or a query not ending in a number, throws here.
                regBobj.FormID = Convert.ToInt32(System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString());
                regBobj.SessionID = GlobalProperties.UserLogin.SessionID;
                regBobj.LoginID = GlobalProperties.UserLogin.UserID;

                regBobj.Booking.ApplyPCharges = bobj.ApplyPCharges;
                regBobj.Booking.PChargeType = bobj.PChargeType;

                resObj.MsgID = _blObj.SaveData(regBobj);

                // Chooses the message from the BookingID as it stands after SaveData has run.
                if (regBobj.Booking.BookingID == 0) resObj.Msg = "Save Successfully"; else resObj.Msg = "Update Successfully";


                return resObj;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                resObj.MsgID = 0;
                resObj.Msg = Ex.Message;
                return resObj;
            }
        }

        /// <summary>
        /// Returns the booking ID for a registration number on a date within the current session;
        /// it returns 0 when the session check fails or an error occurs.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static int GetBookingIDByRegNo(long RegNo, string BookingDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return 0;
            int bookingID = 0;
            try
            {
                Masters.BusinessLogic.BLBooking _objbl = new Masters.BusinessLogic.BLBooking();
                bookingID = _objbl.GetBookingIDByRegNo(RegNo, BookingDate, GlobalProperties.UserLogin.SessionID);
                return bookingID;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return bookingID;
            }
        }

        /// <summary>
        /// Same lookup as GetBookingIDByRegNo, but keyed by barcode; it returns 0 on failure.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static int GetBookingIDByBarcode(long Barcode, string BookingDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return 0;
            int bookingID = 0;
            try
            {
                Masters.BusinessLogic.BLBooking _objbl = new Masters.BusinessLogic.BLBooking();
                bookingID = _objbl.GetBookingIDByBarcode(Barcode, BookingDate, GlobalProperties.UserLogin.SessionID);
                return bookingID;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return bookingID;
            }
        }

        /// <summary>
        /// Loads a full booking for editing. It replaces the session grid with the booking's items,
        /// so later row edits and SaveDiagnostic work on that booking. If the booking has no item
        /// list, the previous session list is kept. CanModify is filled from the user's rights on
        /// the referring form, which is found the same way as in SaveDiagnostic.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static Masters.BusinessObjects.BOBookingRegistration GetBookingByID(int BookingID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessObjects.BOBookingRegistration obj = new Masters.BusinessObjects.BOBookingRegistration();
            try
            {
                Masters.BusinessLogic.BLBooking _objbl = new Masters.BusinessLogic.BLBooking();
                obj = _objbl.GetBookingObject(BookingID);

                if (obj.BookingItem != null)
                {
                    System.Web.HttpContext.Current.Session["BOBookingItemList"] = obj.BookingItem;
                }


                string FormID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority objFrmAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                obj.CanModify = objFrmAuth.CanModify;
                return obj;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return obj;
            }
        }

        /// <summary>
        /// Checks that the registration ID belongs to the patient: EntryType 1 searches IPD records
        /// and 2 searches OPD records. Any other entry type leaves the checker empty and returns
        /// false, as do errors and a failed session check.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool CheckValidPatient(int RegID, int PID, int EntryType)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return false;
            try
            {
                string IDChecker = "";
                if (EntryType == 1)
                {
                    IDChecker = GlobalMethods.GetColumnValue("tbIPD", "IPDID", "IPDID=" + RegID + " and PID=" + PID);
                }
                else if (EntryType == 2)
                {
                     IDChecker = GlobalMethods.GetColumnValue("tbOPD", "OPDID", "OPDID=" + RegID + " and PID=" + PID);
                }

                if (IDChecker != "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Pass-through to the booking data layer for OPD entries between two dates, limited to the
        /// current session ID. The date strings are handed on unchanged.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<Masters.BusinessObjects.BOOPD> GetOPDListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<Masters.BusinessObjects.BOOPD> objList = new List<Masters.BusinessObjects.BOOPD>();
            Masters.BusinessLogic.BLBooking objbl = new Masters.BusinessLogic.BLBooking();
            objList = objbl.GetOPDList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Lists bookings between two dates for the current session, as the data layer returns
        /// them.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<Masters.BusinessObjects.BOBooking> GetBookingListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<Masters.BusinessObjects.BOBooking> objList = new List<Masters.BusinessObjects.BOBooking>();
            Masters.BusinessLogic.BLBooking objbl = new Masters.BusinessLogic.BLBooking();
            objList = objbl.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Cancels a booking with a remark, recording the current user. Without modify rights it
        /// returns null, the same result as a failed session check. On error it returns the
        /// exception message instead of the success text.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string CancelBooking(int BookingID, string Remark)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLBooking _objbl = new Masters.BusinessLogic.BLBooking();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objFrmAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objFrmAuth.CanModify)
                    return null;
                _objbl.CancelBooking(BookingID, Remark, GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }


        /// <summary>
        /// Clears the session grid so the next GridStructure or AddRow call starts a new list.
        /// Returns false only when the session check fails or an error occurs.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool EmptyRecord()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return false;
            try
            {
                System.Web.HttpContext.Current.Session["BOBookingItemList"] = null;
                return true;
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the doctor's type ID, or 0 when the doctor has no value, does not exist, or the
        /// lookup fails.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static int GetPType(int DoctorID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return 0;
            int TypeID = 0;
            try
            {
                string str = GlobalMethods.GetColumnValue("tbDoctor", "DoctorTypeId", "ID=" + DoctorID);
                if (str == "")
                {
                    TypeID = 0;
                }
                else
                {
                    TypeID = Convert.ToInt32(str);
                }
                return TypeID;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return TypeID;
            }
        }

        [WebMethod(EnableSession = true)]
        public static string PrintBookingReceipt(int ID)
        {
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string FormID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string ProcedureName = "usp_REPORT_DiagnosticReceipt";
                string SeachKey = ID.ToString();
                string Param = "@FormID=" + FormID + "&@ID=" + SeachKey + "&procName=" + ProcedureName + "";
                // ResolveUrl turns the application-relative path into one under the current
                // application root, so the URL stays valid when the site runs in a virtual
                // directory.
                string strAbsoluteURL = ((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return strAbsoluteURL + "?" + Param;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Same as PrintBookingReceipt, but names the department-slip procedure, so the report page
        /// shows the slip for the booking.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string PrintBookingDeptSlip(int ID)
        {
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string FormID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string ProcedureName = "usp_REPORT_DiagnosticDeptSlip";
                string SeachKey = ID.ToString();
                string Param = "@FormID=" + FormID + "&@ID=" + SeachKey + "&procName=" + ProcedureName + "";
                string strAbsoluteURL = ((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return strAbsoluteURL + "?" + Param;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns the display text for a stored dropdown value, mapping each key to its table and
        /// name column. The area, bank, discount-by and extra-by keys share tbMasterDetail. An
        /// unknown key returns "" and an error returns its message.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                if (ValueFor == "ddlBillType") return GlobalMethods.GetColumnValue("tbBillType", "BillName", "BillTypeID=" + ValueID);
                else if (ValueFor == "ddlDoctor") return GlobalMethods.GetColumnValue("tbDoctor", "DoctorName", "ID=" + ValueID);
                else if (ValueFor == "ddlPro") return GlobalMethods.GetColumnValue("tbEmployee", "EmpName", " EmpID=" + ValueID);
                else if (ValueFor == "ddlSample") return GlobalMethods.GetColumnValue("tbSample", "SampleName", "SampleID=" + ValueID);
                else if (ValueFor == "ddlPanel") return GlobalMethods.GetColumnValue("tbPanel", "PanelName", "PanelID=" + ValueID);
                else if (ValueFor == "ddlArea" || ValueFor == "ddlBank" || ValueFor == "ddlDiscBy" || ValueFor == "ddlExtraBy") return GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                else return "";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Lists OPD entries for a date range from the OPD data layer for the current session; it
        /// differs from GetOPDListByDate only in the data-layer method used.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<Masters.BusinessObjects.BOOPD> GetUHIDListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<Masters.BusinessObjects.BOOPD> objList = new List<Masters.BusinessObjects.BOOPD>();
            Masters.BusinessLogic.BLOPD objbl = new Masters.BusinessLogic.BLOPD();
            objList = objbl.GetUHIDListByDate(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Lists IPD entries between two dates for the current session.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static List<Masters.BusinessObjects.BOIPD> GetIPDListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            List<Masters.BusinessObjects.BOIPD> objList = new List<Masters.BusinessObjects.BOIPD>();
            Masters.BusinessLogic.BLIPD objbl = new Masters.BusinessLogic.BLIPD();
            objList = objbl.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }

        /// <summary>
        /// Reports whether the session grid holds at least one row with a real test, that is, a
        /// TestID above zero; empty placeholder rows do not count. A missing list makes OrderBy
        /// throw, and the catch returns false. This method performs no session check.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public static bool checkBookingItem()
        {
            try
            {
                Masters.BusinessObjects.BOBookingRegistration regBobj = new Masters.BusinessObjects.BOBookingRegistration();
                regBobj.BookingItem = ((List<Masters.BusinessObjects.BOBookingItem>)System.Web.HttpContext.Current.Session["BOBookingItemList"]).OrderBy(c => c.DeptSNo).ToList();
                regBobj.BookingItem = regBobj.BookingItem.Where(s => s.TestID > 0).ToList();
                if (regBobj.BookingItem.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        [WebMethod(EnableSession = true)]
        static void SendSMS(int ID, bool SMSPatient, string pMob, bool SMSDoctor, string dMob)
        {
            pMob = "1234567890";
            dMob = "1234567890";
            if (SMSPatient)
            {
                int Mobilelength;
                Mobilelength = pMob.Length;
            }
            if (SMSDoctor)
            {
                int Mobilelength;
                Mobilelength = dMob.Length;
            }

        }



    }
}

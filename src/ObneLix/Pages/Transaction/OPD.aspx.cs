/*
 * Runs the outpatient (OPD) registration page. On first load it fills the dropdowns and shows the
 * next OPD number, patient number and PRN for today. It also applies the pay-mode and print-choice
 * defaults from the settings. Everything else is done by static web methods called from client
 * script: dropdown and text lookups, doctor room and fee, patient search, grid lists, save,
 * delete, cancel, visit checks and print URLs. Each web method first checks the user session and
 * returns null, or 0 for int results, when that check fails. SaveOPD checks rights, draws new
 * serial and receipt numbers on the server, and passes one combined registration object to
 * BLOPD.SaveData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Web.Services;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Globalization;
using System.Data;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Transaction
{
    /// <summary>
    /// Page class for OPD registration; instance members serve only the page lifecycle, while the
    /// static web methods cannot reach ViewState or controls and read the login from
    /// GlobalProperties instead.
    /// </summary>
    public class OPD : PageBase
    {
        /// <summary>
        /// Taken from the master page on every load; Page_Load needs it before it can set focus on
        /// ddlInitial.
        /// </summary>
        ScriptManager ScriptManager;

        #region "VARIABLES"

        /// <summary>
        /// Hides the base Master property with the typed master page, which gives access to its
        /// title setter, message control and script manager.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }
        #endregion

        #region "LAYOUT VARIABLES"
        /// <summary>
        /// Of the controls declared below, this code-behind writes only the number boxes, the date,
        /// the dropdowns bound in BindAllCombobox and the two print check boxes.
        /// </summary>
        protected TextBox txtPRN;
        protected TextBox txtDate;
        protected DropDownList ddlOPDType;
        protected TextBox txtPNo;

        protected HiddenField hdfOPDID;
        protected HiddenField hdfPID;
        protected HiddenField hdfReceiptID;

        protected TextBox txtOPDNo;

        protected DropDownList ddlInitial;
        protected TextBox txtPatientName;
        protected TextBox txtYear;
        protected TextBox txtMonth;
        protected TextBox txtDay;
        protected TextBox txtDOB;
        protected DropDownList ddlSex;
        protected TextBox txtEmail;
        protected TextBox txtMobile1;
        protected DropDownList ddlArea;
        protected TextBox txtAddress;

        /// <summary>
        /// Declared as a plain HTML select rather than a DropDownList, but BindAllCombobox still
        /// binds it through DataSource, DataTextField and DataValueField.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlSelect ddlDoctor;
        protected DropDownList ddlPro;
        protected DropDownList ddlFeeType;
        protected TextBox txtAmount;
        protected TextBox txtDrCounter;
        protected DropDownList ddlPayMode;
        protected TextBox txtPaid;
        protected DropDownList ddlGaurdian1;
        protected TextBox txtGaurdian1;
        protected DropDownList ddlDisease;
        protected DropDownList ddlRefBy;
        protected TextBox txtChiefComplaint;
        protected TextBox txtDepartment;
        protected TextBox txtRoomNo;
        protected DropDownList ddlPanel;
        protected TextBox txtFileNo;

        protected TextBox txtWeight;
        protected TextBox txtBP;
        protected TextBox txtTemprature;
        protected TextBox txtPulse;

        protected TextBox txtNet;
        protected TextBox txtBalance;

        protected CheckBox chkReceipt;
        protected CheckBox chkPrescription;
        protected CheckBox chkLock;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnOKExt;
        protected UC.Payment paymentuc1;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        /// <summary>
        /// Kept in ViewState and read back as 0 when no value is stored; Page_Load overwrites it on
        /// every request with the current user's ID.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(ViewState["LoginID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set { ViewState["LoginID"] = value; }
        }
        protected TextBox txtFDate;
        protected TextBox txtTDate;

        protected TextBox txtPFDate;
        protected TextBox txtPTDate;
        protected TextBox txtCancelRemark;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancelOPD;

        protected TextBox txtUFDate;
        protected TextBox txtUTDate;
        #endregion
        /// <summary>
        /// Sets up the master page, then checks browse rights, and on first load only fills the
        /// form and applies the settings defaults.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            this.Master.SetPageTitle("OPD");
            // Clears any message left on the master's message control from an earlier request.
            Message.ShowMessage(this.Master.MasterMessageControl, "", MessageType.Normal);
            
            LoginID = GlobalProperties.UserLogin.UserID;
            // The page needs an ID value in its query string; without it the ToString call on a
            // null value throws before the rights check runs.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            // Response.Redirect with one argument ends the response, so a user without browse
            // rights never reaches the binding below.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));  
            }
            // Postbacks keep dropdown items and values through ViewState, so binding and default
            // numbers are set only on the first request.
            if (!IsPostBack)
            {
                BindAllCombobox();
                ScriptManager.SetFocus(ddlInitial);
                // The dd/MM/yyyy format here is the same one SaveOPD parses exactly, so the date
                // box must keep it.
                txtDate.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                // The list comes back in a fixed order: index 0 is the OPD number, index 1 the
                // patient number and index 2 the PRN from the UHID series. These values are only a
                // preview; SaveOPD draws the numbers again for a new record.
                List<string> maxno = GetMaxOPDNo_PNo_PRN(txtDate.Text);
                txtOPDNo.Text = maxno[0];
                txtPNo.Text = maxno[1];
                txtPRN.Text = maxno[2];
                // The empty catch lets the page load even if a setting lookup fails. For example,
                // a default pay mode that is not in the bound list makes SelectedValue throw, and
                // the report default below is then skipped too.
                try
                {
                    // A setting takes effect only when it exists, its Value is true, IsDefault is
                    // true and its DefaultValue is not empty; any other case leaves the control as
                    // bound.
                    bool exists1 = GlobalProperties.Settings.Any(c => (c.SettingName == "OPD PAYMODE"));
                    if (exists1)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD PAYMODE").Value)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD PAYMODE").IsDefault)
                            {
                                if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD PAYMODE").DefaultValue != "")
                                {
                                    ddlPayMode.SelectedValue = GlobalProperties.Settings.Find(c => c.SettingName == "OPD PAYMODE").DefaultValue;
                                }
                            }
                        }
                    }

                    exists1 = GlobalProperties.Settings.Any(c => (c.SettingName == "OPD DEFAULT REPORT"));

                    if (exists1)
                    {
                        if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD DEFAULT REPORT").Value)
                        {
                            if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD DEFAULT REPORT").IsDefault)
                            {
                                if (GlobalProperties.Settings.Find(c => c.SettingName == "OPD DEFAULT REPORT").DefaultValue != "")
                                {
                                    string PrintType = GlobalProperties.Settings.Find(c => c.SettingName == "OPD DEFAULT REPORT").DefaultValue;
                                    // The match is exact and case-sensitive:
                                    // "RECEIPT+PRESCRIPTION" ticks both boxes, while any value
                                    // other than the three listed ticks none.
                                    if (PrintType == "PRESCRIPTION")
                                    {
                                        chkPrescription.Checked = true;
                                    }
                                    if (PrintType == "RECEIPT")
                                    {
                                        chkReceipt.Checked = true;
                                    }
                                    if (PrintType == "RECEIPT+PRESCRIPTION")
                                    {
                                        chkPrescription.Checked = true;
                                        chkReceipt.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Binds each server dropdown to the list BindComboBox returns for the key that equals the
        /// control's ID. The text and value field names must match property names of the returned
        /// objects.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlInitial.DataSource = BindComboBox("ddlInitial");
            ddlInitial.DataTextField = "InitialName";
            // The value is the Gender of the initial, so picking an initial gives the client its
            // gender; the placeholder carries "0".
            ddlInitial.DataValueField = "Gender";
            ddlInitial.DataBind();

            ddlGaurdian1.DataSource = BindComboBox("ddlGaurdian1");
            ddlGaurdian1.DataTextField = "InitialName";
            // The value is the initial name itself, so the placeholder's value is the text
            // "--Select--".
            ddlGaurdian1.DataValueField = "InitialName";
            ddlGaurdian1.DataBind();

            ddlDisease.DataSource = BindComboBox("ddlDisease");
            ddlDisease.DataTextField = "Name";
            ddlDisease.DataValueField = "ID";
            ddlDisease.DataBind();

            ddlDoctor.DataSource = BindComboBox("ddlDoctor");
            ddlDoctor.DataTextField = "DoctorName";
            ddlDoctor.DataValueField = "ID";
            ddlDoctor.DataBind();

            ddlPro.DataSource = BindComboBox("ddlPro");
            ddlPro.DataTextField = "EmpName";
            ddlPro.DataValueField = "EmpId";
            ddlPro.DataBind();

            ddlArea.DataSource = BindComboBox("ddlArea");
            ddlArea.DataTextField = "FieldValue";
            ddlArea.DataValueField = "MasterDetailID";
            ddlArea.DataBind();

            ddlPanel.DataSource = BindComboBox("ddlPanel");
            ddlPanel.DataTextField = "PanelName";
            ddlPanel.DataValueField = "PanelId";
            ddlPanel.DataBind();

            ddlRefBy.DataSource = BindComboBox("ddlRefBy");
            ddlRefBy.DataTextField = "FieldValue";
            ddlRefBy.DataValueField = "MasterDetailID";
            ddlRefBy.DataBind();

            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            // Text and value are both ComboItem, so the "OPD PAYMODE" default in Page_Load must
            // equal an item's display text.
            ddlPayMode.DataValueField = "ComboItem";
            ddlPayMode.DataBind();

        }
        /// <summary>
        /// Also callable from client script. For a known key it returns the master list with a
        /// "--Select--" placeholder inserted at index 0; where the object has a numeric key, the
        /// placeholder's key is 0. Unknown keys return null. The ddlDisByID, ddlExtraByID and
        /// ddlBank keys are not bound by BindAllCombobox and serve only client calls.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession())
                return null; 

            if (BindFor == "ddlInitial")
            {
                BOInitial oBOInitial = new BOInitial();
                oBOInitial.Gender = "0";
                oBOInitial.InitialName = "--Select--";
                BOInitialList InitialList = GlobalMethods.GetInitialList();
                InitialList.Insert(0, oBOInitial);
                return InitialList;
            }
            else if (BindFor == "ddlGaurdian1")
            {
                BOInitial oBOInitial = new BOInitial();
                oBOInitial.InitialName = "";
                // The second assignment wins, so the placeholder for this list has "--Select--" as
                // its InitialName and no Gender set.
                oBOInitial.InitialName = "--Select--";
                BOInitialList InitialList = GlobalMethods.GetInitialList();
                InitialList.Insert(0, oBOInitial);
                return InitialList;
            }
            else if (BindFor == "ddlDisease")
            {
                BLDisease objBLDisease = new BLDisease();
                BODisease oBODisease = new BODisease();
                oBODisease.ID = 0;
                oBODisease.Name = "--Select--";
                BODiseaseList DiseaseList = objBLDisease.GetActiveObjectList();
                DiseaseList.Insert(0, oBODisease);
                return DiseaseList;
            }
            else if (BindFor == "ddlDoctor")
            {
                BLDoctor objBLDoctor = new BLDoctor();
                BODoctor oBODoctor = new BODoctor();
                oBODoctor.ID = 0;
                oBODoctor.DoctorName = "--Select--";
                BODoctorList DoctorList = objBLDoctor.GetObjectList(1);
                DoctorList.Insert(0, oBODoctor);
                return DoctorList;
            }
            else if (BindFor == "ddlPro")
            {
                BLEmployee objBLEmployee = new BLEmployee();
                BOEmployee oBOEmployee = new BOEmployee();
                oBOEmployee.EmpId = 0;
                oBOEmployee.EmpName = "--Select--";
                BOEmployeeList EmployeeList = objBLEmployee.GetObjectList(1, "PRO");
                EmployeeList.Insert(0, oBOEmployee);
                return EmployeeList;
            }
            else if (BindFor == "ddlArea")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList MasterDetailList = GlobalMethods.GetMasterDetailList("Area");
                MasterDetailList.Insert(0, oBOMasterDetail);
                return MasterDetailList;
            }
            else if (BindFor == "ddlPanel")
            {
                BLPanel objBLPanel = new BLPanel();
                BOPanel oBOPanel = new BOPanel();
                oBOPanel.PanelId = 0;
                oBOPanel.PanelName = "--Select--";
                BOPanelList PanelList = objBLPanel.GetObjectList(1);
                PanelList.Insert(0, oBOPanel);
                return PanelList;
            }
            else if (BindFor == "ddlRefBy")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList MasterDetailList = GlobalMethods.GetMasterDetailList("ReferenceBy");
                MasterDetailList.Insert(0, oBOMasterDetail);
                return MasterDetailList;
            }
            else if (BindFor == "ddlDisByID")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList MasterDetailList = GlobalMethods.GetMasterDetailList("DiscountBy");
                MasterDetailList.Insert(0, oBOMasterDetail);
                return MasterDetailList;
            }
            else if (BindFor == "ddlExtraByID")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList MasterDetailList = GlobalMethods.GetMasterDetailList("ExtraBy");
                MasterDetailList.Insert(0, oBOMasterDetail);
                return MasterDetailList;
            }
            else if (BindFor == "ddlBank")
            {
                BOMasterDetail oBOMasterDetail = new BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList MasterDetailList = GlobalMethods.GetMasterDetailList("Bank");
                MasterDetailList.Insert(0, oBOMasterDetail);
                return MasterDetailList;
            }
            else if (BindFor == "ddlPayMode")
            {
                BOComboDetails oBOComboDetails = new BOComboDetails();
                oBOComboDetails.ComboItem = "0";
                // ComboItem is assigned twice and ends as "--Select--", which becomes both the
                // placeholder's text and its value in ddlPayMode.
                oBOComboDetails.ComboItem = "--Select--";
                BOComboDetailsList ComboDetailsList = GlobalMethods.GetComboItemList("Paymode");
                ComboDetailsList.Insert(0, oBOComboDetails);
                return ComboDetailsList;
            }
            // Reached for any key not matched above, so client code receives null instead of a
            // list.
            return null;
        }
        /// <summary>
        /// Each of the three numbers is the next serial for the given date and the user's session,
        /// taken from the OPDNO, OPDPNO and UHID series in that order. The date string is passed
        /// through unchanged; Page_Load supplies it as dd/MM/yyyy.
        /// </summary>
        [WebMethod]
        public static List<string> GetMaxOPDNo_PNo_PRN(string Date)
        {
            if (!UserSession.CheckSession())
                return null; 

            List<string> value = new List<string>();
            value.Add(GlobalMethods.GetMaxSNo("OPDNO", Date, GlobalProperties.UserLogin.SessionID).ToString());
            value.Add(GlobalMethods.GetMaxSNo("OPDPNO", Date, GlobalProperties.UserLogin.SessionID).ToString());
            value.Add(GlobalMethods.GetMaxSNo("UHID", Date, GlobalProperties.UserLogin.SessionID).ToString());
            return value;
        }
        /// <summary>
        /// Returns a two-item list of the doctor's OPD room number and speciality text. The isNull
        /// calls turn a missing room or speciality into an empty string. ID is an int, so the built
        /// query holds only a number.
        /// </summary>
        [WebMethod]
        public static List<string> GetDoctorDetailsByID(int ID)
        {
            if (!UserSession.CheckSession())
                return null; 

            List<string> Doctordetails = new List<string>();
            try
            {
                DataTable dt = GlobalMethods.GetDataTableByQuery("select isNull((select RoomNo from tbRoom where RoomID=d.OPDRoomID),'')as RoomNo,isnull((select FieldValue from tbMasterDetail where MasterDetailID=d.SpecialityID),'') as FieldValue from tbDoctor d where d.ID=" + ID);
                
                // With no doctor row, Rows[0] throws; the catch logs the error and returns the
                // list still empty, so callers must check its length.
                Doctordetails.Add(dt.Rows[0]["RoomNo"].ToString());
                Doctordetails.Add(dt.Rows[0]["FieldValue"].ToString());
                return Doctordetails;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return Doctordetails;
            }
        }
        /// <summary>
        /// Reads the fee column named "OPD" plus the fee type from the doctor's row; for example,
        /// FeeType "X" reads column "OPDX".
        /// </summary>
        [WebMethod]
        public static string GetDoctorAmountByID_FeeType(int ID, string FeeType)
        {
            if (!UserSession.CheckSession())
                return null; 

            try
            {
                // A fee type with any character other than a letter, digit or underscore returns
                // an empty string. A null or empty fee type passes this check and reads the column
                // named just "OPD".
                if (FeeType != null && !FeeType.All(ch => char.IsLetterOrDigit(ch) || ch == '_'))
                {
                    return "";
                }
                string DoctorAmount = GlobalMethods.GetColumnValue("tbDoctor", "OPD" + FeeType, "ID=" + ID);
                return DoctorAmount;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // On error the client receives the exception text in place of an amount, with
                // nothing in the return type to tell the two apart.
                return ex.Message;
            }
        }
        #region "SAVE FUNCTION"
        /// <summary>
        /// Saves a new or existing OPD visit together with its patient and receipt. It first checks
        /// rights and the back-date rule, then decides whether the receipt is written and fills
        /// server-side numbers. Finally it stores everything through BLOPD.SaveData. A MsgID of 0
        /// together with a message signals refusal or failure.
        /// </summary>
        [WebMethod]
        public static BOResultMsg SaveOPD(BOOPD opdobj, BOPatient pobj, BOReceipt robj)
        {
            if (!UserSession.CheckSession())
                return null; 

            BOResultMsg Result = new BOResultMsg();
            try
            {
                // An OPDID of 0 means a new visit and needs CanAdd; any other OPDID needs
                // CanModify.
                UserFormAuthority FormAuthority = UserFormAuthority.OfReferrer();
                if (opdobj.OPDID == 0 ? !FormAuthority.CanAdd : !FormAuthority.CanModify)
                {
                    Result.MsgID = 0;
                    Result.Msg = "You do not have rights to modify this form";
                    return Result;
                }
                // The bill type is taken from the department whose code is 'OPD', and it drives
                // both the back-date check and receipt numbering. An empty lookup result makes
                // Convert.ToInt32 throw, which the catch reports.
                int OPDBillType = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "BillTypeID", "DeptCode='OPD'"));
                opdobj.BillTypeID = OPDBillType;
                if (opdobj.OPDID == 0)
                {
                    // Only new visits face the back-date rule; any non-blank message from the
                    // check blocks the save. OPDDate must be dd/MM/yyyy or ParseExact throws into
                    // the catch.
                    string dberrormsg_backdate = GlobalMethods.BackDateCheck("OPD", OPDBillType, DateTime.ParseExact(opdobj.OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (dberrormsg_backdate.Trim() != "")
                    {
                        Result.MsgID = 0;
                        Result.Msg = dberrormsg_backdate;
                        return Result;
                    }

                }
                string ReceiptCount = "";
                if (opdobj.OPDID > 0)
                {
                    // For an existing visit, this counts its non-cancelled OPD receipts. An error
                    // text returned here makes the Convert.ToInt32 below throw into the catch.
                    ReceiptCount = CheckReceiptExistense(opdobj.OPDID);
                }
                else
                {
                    ReceiptCount = "0";
                }
                BLOPD objBLOPD = new BLOPD();
                BOOPDRegistration oBOOPDRegistration = new BOOPDRegistration();
                // For example, a count of 2 sets InsertUpdateReceipt to false so the receipt is
                // not inserted or updated, while 0 or 1 lets it be written.
                if (Convert.ToInt32(ReceiptCount) > 1)
                {
                    oBOOPDRegistration.InsertUpdateReceipt = false;
                }
                else
                {
                    oBOOPDRegistration.InsertUpdateReceipt = true;
                }
                // Each new object is immediately replaced by the incoming one, so the registration
                // holds the caller's own objects. Every later change here, such as RTime, OPDNo or
                // ReceiptNo, is made on pobj, opdobj and robj themselves.
                oBOOPDRegistration.Patient = new BOPatient();
                oBOOPDRegistration.Patient = pobj;
                // The registration time comes from the server clock as HH:mm and is reused as the
                // receipt time below.
                oBOOPDRegistration.Patient.RTime = System.DateTime.Now.ToString("HH:mm");
                oBOOPDRegistration.OPD = new BOOPD();
                oBOOPDRegistration.OPD = opdobj;
                oBOOPDRegistration.Receipt = new BOReceipt();
                oBOOPDRegistration.Receipt = robj;
                // For a new visit, the server draws the OPD number itself instead of using the
                // client's preview. A new patient (PID 0) gets a fresh PRN from the UHID series.
                if (opdobj.OPDID <= 0)
                {
                    if (pobj.PID == 0)
                    {
                        oBOOPDRegistration.Patient.PRN = Convert.ToString(GlobalMethods.GetMaxSNo("UHID", opdobj.OPDDate, GlobalProperties.UserLogin.SessionID));
                    }
                    oBOOPDRegistration.OPD.OPDNo = Convert.ToInt32(GlobalMethods.GetMaxSNo("OPDNO", oBOOPDRegistration.OPD.OPDDate, GlobalProperties.UserLogin.SessionID));
                    // Only a visit of type "New" gets a new patient number; other types keep the
                    // PNo sent by the client.
                    if (oBOOPDRegistration.OPD.OPDType == "New")
                    {
                        oBOOPDRegistration.OPD.PNo = Convert.ToInt32(GlobalMethods.GetMaxSNo("OPDPNO", oBOOPDRegistration.OPD.OPDDate, GlobalProperties.UserLogin.SessionID));
                    }
                    oBOOPDRegistration.Receipt.DeptID = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='OPD'"));
                    oBOOPDRegistration.Receipt.BillTypeID = OPDBillType;
                    // Only the first row is used, and only when its first column is not empty;
                    // otherwise ReceiptNo and ReceiptKey stay as the client sent them.
                    DataTable dt = objBLOPD.GetReceiptNo_Key(oBOOPDRegistration.Receipt.BillTypeID, GlobalProperties.UserLogin.SessionID, DateTime.ParseExact(oBOOPDRegistration.OPD.OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture));
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0][0].ToString() != "")
                        {
                            oBOOPDRegistration.Receipt.ReceiptNo = dt.Rows[0]["ReceiptNo"].ToString();
                            oBOOPDRegistration.Receipt.ReceiptKey = Convert.ToInt32(dt.Rows[0]["ReceiptKey"].ToString());
                        }
                    }
                }
                else
                {
                    // For an existing visit, the OPD and patient numbers are kept, and only a new
                    // patient gets a PRN.
                    if (pobj.PID == 0)
                    {
                        oBOOPDRegistration.Patient.PRN = Convert.ToString(GlobalMethods.GetMaxSNo("UHID", opdobj.OPDDate, GlobalProperties.UserLogin.SessionID));
                    }
                    // Receipt numbers are assigned only when the visit has no receipt yet, shown
                    // by a ReceiptID of 0.
                    if (oBOOPDRegistration.Receipt.ReceiptID == 0)
                    {
                        oBOOPDRegistration.Receipt.DeptID = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='OPD'"));
                        oBOOPDRegistration.Receipt.BillTypeID = OPDBillType;
                        DataTable dt = objBLOPD.GetReceiptNo_Key(oBOOPDRegistration.Receipt.BillTypeID, GlobalProperties.UserLogin.SessionID, DateTime.ParseExact(oBOOPDRegistration.OPD.OPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture));
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0][0].ToString() != "")
                            {
                                oBOOPDRegistration.Receipt.ReceiptNo = dt.Rows[0]["ReceiptNo"].ToString();
                                oBOOPDRegistration.Receipt.ReceiptKey = Convert.ToInt32(dt.Rows[0]["ReceiptKey"].ToString());
                            }
                        }
                    }
                }
                // These receipt fields are set the same way on every save, new or update; the
                // receipt date follows the OPD date.
                oBOOPDRegistration.Receipt.ReceiptDate = oBOOPDRegistration.OPD.OPDDate;
                oBOOPDRegistration.Receipt.ReceiptTime = oBOOPDRegistration.Patient.RTime;
                oBOOPDRegistration.Receipt.ReceiptType = "OPD Receipt";
                oBOOPDRegistration.Receipt.EntryMode = "2";
                oBOOPDRegistration.Receipt.CancelRemark = "";
                oBOOPDRegistration.Receipt.SlipNo = 1;
                oBOOPDRegistration.SessionID = GlobalProperties.UserLogin.SessionID;
                oBOOPDRegistration.LoginID = GlobalProperties.UserLogin.UserID;
                // A "New" visit is stored with an empty valid date; any other type keeps the
                // client's value as it is.
                if (oBOOPDRegistration.OPD.OPDType == "New")
                {
                    oBOOPDRegistration.OPD.ValidDate = "";
                }
                else
                {
                    oBOOPDRegistration.OPD.ValidDate = oBOOPDRegistration.OPD.ValidDate;
                }

                if (oBOOPDRegistration.OPD.OPDID == 0)
                {
                    // The doctor counter is set only for new visits. This direct call goes through
                    // the web method, which returns 0 if the session check fails.
                    oBOOPDRegistration.OPD.DrCounter = GetMaxDrCounter(oBOOPDRegistration.OPD.DoctorID, oBOOPDRegistration.OPD.OPDDate, GlobalProperties.UserLogin.SessionID);
                }
                // MsgID is whatever SaveData returns. The message text depends only on whether
                // OPD.OPDID is 0 when it is read after the save.
                Result.MsgID = objBLOPD.SaveData(oBOOPDRegistration);
                
                if (oBOOPDRegistration.OPD.OPDID == 0)
                {
                    Result.Msg = "Save Successfully";
                }
                else
                {
                    Result.Msg = "Update Successfully";
                }

                return Result;
            }
            catch (Exception ex)
            {
                // Any exception, including parse and conversion failures above, is logged and
                // returned as MsgID 0 with its message.
                GlobalMethods.WriteError(ex.Message);
                Result.MsgID = 0;
                Result.Msg = ex.Message;
                return Result;
            }
        }
        #endregion
        /// <summary>
        /// Looks up the patient ID for a PRN, with the PRN trimmed and single quotes doubled, then
        /// loads the full patient. When nothing matches, or an error occurs, it returns an empty
        /// BOPatient rather than null, so callers must inspect its fields.
        /// </summary>
        [WebMethod]
        public static BOPatient GetPatientByPRN(string PRN)
        {
            if (!UserSession.CheckSession())
                return null; 

            BOPatient oBOPatient = new BOPatient();
            try
            {
                string PID = GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + PRN.Trim().Replace("'", "''") + "'");
                if (PID != "")
                {
                    BLPatient objBLPatient = new BLPatient();
                    oBOPatient = objBLPatient.GetObject(Convert.ToInt32(PID));
                }
                return oBOPatient;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOPatient;
            }
        }
        #region "GRID FUNCITONS"
        /// <summary>
        /// Returns the visits between the two dates for the logged-in user's session; the date
        /// strings are passed through unchanged.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetOPDListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
                return null; 

            List<BOOPD> objList = new List<BOOPD>();
            BLOPD objBLOPD = new BLOPD();
            objList = objBLOPD.GetObjectList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }
        /// <summary>
        /// Same date and session filter as GetOPDListByDate, but it fetches the patient-number
        /// list.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetPNoListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
                return null; 

            List<BOOPD> objList = new List<BOOPD>();
            BLOPD objBLOPD = new BLOPD();
            objList = objBLOPD.GetPNoList(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }
        #endregion
        /// <summary>
        /// Loads a full registration and stamps it with the current session and login. CanModify is
        /// worked out from the form ID found in the calling page's URL.
        /// </summary>
        [WebMethod]
        public static BOOPDRegistration GetOPDById(int ID)
        {
            if (!UserSession.CheckSession())
                return null; 
            
            BLOPD objBLOPD = new BLOPD();
            BOOPDRegistration retObj = objBLOPD.GetObject(ID);
            retObj.SessionID = GlobalProperties.UserLogin.SessionID;
            retObj.LoginID = GlobalProperties.UserLogin.UserID;
            // Takes the text after the last '=' in the referrer's query, so "?ID=12" gives "12".
            // The calling page's URL must end that way and carry a referrer, or the parse or the
            // null referrer throws out of this method.
            string qury = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
            UserFormAuthority FormAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(qury));
            retObj.CanModify = FormAuthority.CanModify;
            return retObj;
        }
        [WebMethod]
        public static string Delete(int Id)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD oBLOPD = new BLOPD();
            try
            {
                // Missing delete rights return null, the same value as a failed session, while
                // success returns a fixed text and errors return the exception message.
                if (!UserFormAuthority.OfReferrer().CanDelete)
                    return null;
                oBLOPD.Delete(Id, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Passes the patient number and the date string straight to BLOPD.GetVisitDetails and
        /// returns its result unchanged.
        /// </summary>
        [WebMethod]
        public static BOOPDVisit GetVisitDetailsByPNoDate(int PNo, string OPDDate)
        {
            if (!UserSession.CheckSession())
                return null; 
            
            BLOPD objBLOPD = new BLOPD();
            BOOPDVisit retObj = objBLOPD.GetVisitDetails(PNo, OPDDate);
            return retObj;
        }
        /// <summary>
        /// Cancelling needs modify rights, not delete rights. The remark and the current user ID go
        /// to BLOPD.CancelOPD, and a refusal returns null.
        /// </summary>
        [WebMethod]
        public static string CancelOPD(int OPDID, string Remark)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD objBLOPD = new BLOPD();
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                objBLOPD.CancelOPD(OPDID, Remark, GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #region "OTHER FUNCTIONS"
        /// <summary>
        /// Maps a dropdown key to the table and column that hold its display text and returns that
        /// text for the given ID. Because the ID is an int, the filter holds only a number. Keys
        /// without a mapping, such as ddlInitial, ddlPayMode or ddlBank, return an empty string.
        /// </summary>
        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!UserSession.CheckSession())
                return null; 
            
            try
            {
                if (ValueFor == "ddlDisease")
                {
                    return GlobalMethods.GetColumnValue("tbDisease", "Name", "ID=" + ValueID);
                }
                if (ValueFor == "ddlDoctor")
                {
                    return GlobalMethods.GetColumnValue("tbDoctor", "DoctorName", "ID=" + ValueID);
                }
                if (ValueFor == "ddlPro")
                {
                    return GlobalMethods.GetColumnValue("tbEmployee", "EmpName", " EmpID=" + ValueID);
                }
                if (ValueFor == "ddlPanel")
                {
                    return GlobalMethods.GetColumnValue("tbPanel", "PanelName", "PanelID=" + ValueID);
                }
                else if (ValueFor == "ddlArea" || ValueFor == "ddlRefBy" || ValueFor == "ddlDisByID" || ValueFor == "ddlExtraByID")
                {
                    return GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns, as a string, the count of non-cancelled "OPD Receipt" rows whose RegID is the
        /// given OPD ID. SaveOPD converts this to a number, so an error text returned here makes
        /// that conversion fail.
        /// </summary>
        [WebMethod]
        public static string CheckReceiptExistense(int opdid)
        {
            if (!UserSession.CheckSession())
                return null; 

            try
            {
                string Receipt = GlobalMethods.GetColumnValue("tbReceipt", "count(ReceiptNo) as Receipt", "RegID=" + opdid + " and ReceiptType='OPD Receipt' and IsCancel=0");
                return Receipt;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        
        #endregion
        #region "PRINT OPDREG AND PRESRIPTION"
        [WebMethod]
        public static string PrintOPDRegReceipt(int ID)
        {
            if (!UserSession.CheckSession())
                return null; 

            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                // The cached report data set is cleared before the URL is returned.
                HttpContext.Current.Session["dsReportData"] = null;
                string Querystrng = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string qProcName = "usp_REPORT_OPDRegReceipt";
                string qID = ID.ToString();
                string QueryString = "@FormID=" + Querystrng + "&@ID=" + qID + "&procName=" + qProcName;
                string URL = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");

                return URL + "?" + QueryString;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Works like PrintOPDRegReceipt and differs only in the stored procedure named in the URL.
        /// </summary>
        [WebMethod]
        public static string PrintOPDRegPrescription(int ID)
        {
            if (!UserSession.CheckSession())
                return null; 

            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                HttpContext.Current.Session["dsReportData"] = null;
                string Querystrng = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string qProcName = "usp_REPORT_OPDRegPrescription";
                string qID = ID.ToString();
                string QueryString = "@FormID=" + Querystrng + "&@ID=" + qID + "&procName=" + qProcName;
                string URL = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");

                return URL + "?" + QueryString;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        /// <summary>
        /// Passes the ID to BLOPD.GetDrVisit and returns its result unchanged.
        /// </summary>
        [WebMethod]
        public static Object GetDrVisit(int ID)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD objBLOPD = new BLOPD();
            return objBLOPD.GetDrVisit(ID);
        }

        /// <summary>
        /// Unlike the list methods, this uses the session ID sent by the client, not the logged-in
        /// user's session.
        /// </summary>
        [WebMethod]
        public static Object GetPtVisit(int pNo, int SessionID)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD objBLOPD = new BLOPD();
            return objBLOPD.GetPtVisit(pNo, SessionID);
        }

        /// <summary>
        /// Returns false when the visit limit is reached, meaning NoVisit is non-zero and
        /// VisitCount equals it; for example, a limit of 3 with 3 visits. It also returns false
        /// when ValidTill is before today. A NoVisit of 0 leaves only the date test. A ValidTill
        /// equal to today compares as 0, so the card still passes on its last day.
        /// </summary>
        [WebMethod]
        public static Object CheckPatientVisit(int pNo, string OPDDate, int SessionID)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD objBLOPD = new BLOPD();
            BOOPDPtVisit objOPD = new BOOPDPtVisit();
            objOPD = objBLOPD.CheckPatientVisit(pNo, OPDDate, SessionID);
            int v1 = objOPD.VisitCount;
            int v3 = objOPD.NoVisit;
            int r1 = DateTime.Compare(objOPD.ValidTill, DateTime.Today.Date);
            if (v3 != 0 && v1 == v3)
            {
                return false;//MaxVisit
            }
            else if (r1 < 0)
            {
                return false;//card Expired
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the patient's valid-till date formatted as dd/MM/yyyy, matching the format the
        /// page uses for dates elsewhere.
        /// </summary>
        [WebMethod]
        public static string GetPatientValidTill(int pNo, string OPDDate, int SessionID)
        {
            if (!UserSession.CheckSession())
                return null; 

            BLOPD objBLOPD = new BLOPD();
            BOOPDPtVisit objOPD = new BOOPDPtVisit();
            objOPD = objBLOPD.GetPatientValidTill(pNo, OPDDate, SessionID);
            return objOPD.ValidTill.ToString("dd/MM/yyyy");
        }

        /// <summary>
        /// Has no WebMethod attribute, so client script cannot call it as a page method, and it
        /// makes no session check.
        /// </summary>
        public static object GetPtValidDate(int id)
        {
            BLOPD objBLOPD = new BLOPD();
            return objBLOPD.GetPtValidDate(id);
        }

        /// <summary>
        /// Returns the next counter for the doctor on the given date and session, or 0 when the
        /// session check fails. SaveOPD calls it for new visits.
        /// </summary>
        [WebMethod]
        public static int GetMaxDrCounter(int ID, string OPDDate, int SessionID)
        {
            if (!UserSession.CheckSession())
                return 0; 

            BLOPD objBLOPD = new BLOPD();
            return objBLOPD.GetMaxDrCounter(ID, OPDDate, SessionID);
        }

        /// <summary>
        /// Looks up the patient number for a UHID on the given date and session, or returns 0 when
        /// the session check fails.
        /// </summary>
        [WebMethod]
        public static int GetPNoByUHID(long UHID, string OPDDate, int SessionID)
        {
            if (!UserSession.CheckSession())
                return 0; 

            BLOPD objBLOPD = new BLOPD();
            return objBLOPD.GetPNoByUHID(UHID, OPDDate, SessionID);
        }
        /// <summary>
        /// Searches by mobile number alone; no session or date filter is passed.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetMobileList(string Mobile)
        {
            if (!UserSession.CheckSession())
                return null; 
            
            List<BOOPD> objList = new List<BOOPD>();
            BLOPD objBLOPD = new BLOPD();
            objList = objBLOPD.GetPNoListByMobile(Mobile);
            return objList;
        }
        /// <summary>
        /// Same pattern as the other date lists, filtered by the logged-in user's session.
        /// </summary>
        [WebMethod]
        public static List<BOOPD> GetUHIDListByDate(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
                return null; 
            
            List<BOOPD> objList = new List<BOOPD>();
            BLOPD objBLOPD = new BLOPD();
            objList = objBLOPD.GetUHIDListByDate(FDate, TDate, GlobalProperties.UserLogin.SessionID);
            return objList;
        }
    }
}

/*
 * Runs an inpatient admission page. The first load fills the date and time, the drop-downs, and
 * the next IPD and PRN numbers, and static page methods then answer the browser's script calls.
 * Each page method first checks the user session and returns null if it has lapsed; save, cancel
 * and TPA update also check add or modify rights for the form named in the referring URL. SaveIPD
 * builds one registration from the patient, IPD and receipt objects, assigns fresh numbers for a
 * new admission and passes it to BLIPD. The print methods return a DisplayReport.aspx URL that
 * carries the form code, the record ID and a stored procedure name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Services;
using System.Collections.Generic;
using Masters.BusinessObjects;
using Common;
using Masters.BusinessLogic;
using Security.BusinessLogic.UserAccess;
namespace ObneLix.Pages.Transaction
{
    public partial class IPD : PageBase
    {
        #region Properties
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; it reads as 0 until it has been set.
        /// </summary>
        private int LoginID
        {
            set { this.ViewState["LoginID"] = value; }
            get { if (this.ViewState["LoginID"] != null) return Convert.ToInt32(this.ViewState["LoginID"]); return Convert.ToInt32(0); }
        }
       
        #endregion
        #region Controls
        /// <summary>
        /// Set from the master page's script manager on every load, before SetFocus uses it on a
        /// first load.
        /// </summary>
        private ScriptManager ScriptManager;
        #endregion
        #region Page Load
        /// <summary>
        /// The order matters: the message area is cleared, the user ID is stored, the form ID is
        /// parsed, and browse rights are checked. All of this happens before any control is filled,
        /// so a user who is turned away never reaches the data-loading steps.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ScriptManager = Master.MasterScriptManager;
                Master.SetPageTitle("IPD");
                Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
                LoginID = Common.GlobalProperties.UserLogin.UserID;
                short formId;
                // A missing or non-numeric ID, or one outside the Int16 range (for example ?ID=abc
                // or ?ID=40000), sends the user back to Default.aspx.
                if (!Int16.TryParse(Request.QueryString["ID"], out formId)) Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
                // Assigned on every request, postbacks included, and before FormAuthority is read
                // on the next line.
                FormID = formId;
                if (!FormAuthority.CanBrowse) Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
                // Runs only on the first load; on a postback the controls keep the values held in
                // their view state.
                if (!IsPostBack)
                {
                    // Date and time come from the server, not the browser's clock.
                    txtDate.Text = Common.GlobalMethods.GetServerDate();
                    txtTime.Text = Common.GlobalMethods.GetServerTime();
                    BindAllCombobox();
                    ScriptManager.SetFocus(ddlInitial);
                    // The list holds two entries: index 0 is the next IPD number and index 1 is
                    // the next PRN. For a new admission these are only a preview, because SaveIPD
                    // draws both numbers again at save time.
                    List<string> IpdnoPrn = GetMaxIPDNo_PRN(txtDate.Text);
                    txtIPDNo.Text = IpdnoPrn[0];
                    txtPRN.Text = IpdnoPrn[1];
                }
            }
            catch (Exception ex)
            {
                // The error is logged with a "Page Load - " prefix and is not shown on the page.
                Common.GlobalMethods.WriteError("Page Load - " + ex.Message);
            }
        }
        #endregion
        #region BindCombobox
        /// <summary>
        /// Each drop-down takes the list that BindComboBox returns for its own control name. The
        /// text and value field names must match properties of the objects in that list, so
        /// changing a key or a field here also means changing the matching branch in BindComboBox.
        /// </summary>
        private void BindAllCombobox()
        {
            // The value field is Gender, so the selected value of an initial is its gender code,
            // and the placeholder's value is "0".
            ddlInitial.DataSource = BindComboBox("ddlInitial");
            ddlInitial.DataTextField = "InitialName";
            ddlInitial.DataValueField = "Gender";
            ddlInitial.DataBind();
            ddlGaurdian1.DataSource = BindComboBox("ddlGaurdian1");
            ddlGaurdian1.DataTextField = "ComboItem";
            ddlGaurdian1.DataValueField = "ComboItem";
            ddlGaurdian1.DataBind();
            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            ddlPayMode.DataValueField = "ComboItem";
            ddlPayMode.DataBind();

            ddlPType.DataSource = BindComboBox("ddlPType");
            ddlPType.DataTextField = "ComboItem";
            ddlPType.DataValueField = "ComboItem";
            ddlPType.DataBind();

            // The displayed text is DoctorDetail and the value is the doctor's ID; the placeholder
            // has ID 0.
            ddlDoctor.DataSource = BindComboBox("ddlDoctor");
            ddlDoctor.DataTextField = "DoctorDetail";
            ddlDoctor.DataValueField = "ID";
            ddlDoctor.DataBind();

            ddlPro.DataSource = BindComboBox("ddlPro");
            ddlPro.DataTextField = "EmpName";
            ddlPro.DataValueField = "EmpId";
            ddlPro.DataBind();

            ddlPanel.DataSource = BindComboBox("ddlPanel");
            ddlPanel.DataTextField = "PanelName";
            ddlPanel.DataValueField = "PanelId";
            ddlPanel.DataBind();

            // Only rooms returned by GetActiveAvailableRoomList for the current session are
            // offered; each item's value is RoomId.
            ddlAdmitRoom.DataSource = BindComboBox("ddlAdmitRoom");
            ddlAdmitRoom.DataTextField = "Room_Ward_Rate";
            ddlAdmitRoom.DataValueField = "RoomId";
            ddlAdmitRoom.DataBind();
            ddlOccupation.DataSource = BindComboBox("ddlOccupation");
            ddlOccupation.DataTextField = "FieldValue";
            ddlOccupation.DataValueField = "MasterDetailID";
            ddlOccupation.DataBind();
            ddlArea.DataSource = BindComboBox("ddlArea");
            ddlArea.DataTextField = "FieldValue";
            ddlArea.DataValueField = "MasterDetailID";
            ddlArea.DataBind();
            ddlState.DataSource = BindComboBox("ddlState");
            ddlState.DataTextField = "StateName";
            ddlState.DataValueField = "StateID";
            ddlState.DataBind();
            ddlCity.DataSource = BindComboBox("ddlCity");
            ddlCity.DataTextField = "CityName";
            ddlCity.DataValueField = "CityID";
            ddlCity.DataBind();
            ddlRefBy.DataSource = BindComboBox("ddlRefBy");
            ddlRefBy.DataTextField = "FieldValue";
            ddlRefBy.DataValueField = "MasterDetailID";
            ddlRefBy.DataBind();
            ddlCaseType.DataSource = BindComboBox("ddlCaseType");
            ddlCaseType.DataTextField = "FieldValue";
            ddlCaseType.DataValueField = "MasterDetailID";
            ddlCaseType.DataBind();
            ddlRelation.DataSource = BindComboBox("ddlRelation");
            ddlRelation.DataTextField = "FieldValue";
            ddlRelation.DataValueField = "MasterDetailID";
            ddlRelation.DataBind();

            ddlPoliceStation.DataSource = BindComboBox("ddlPoliceStation");
            ddlPoliceStation.DataTextField = "FieldValue";
            ddlPoliceStation.DataValueField = "MasterDetailID";
            ddlPoliceStation.DataBind();
            ddlInsuranceComp.DataSource = BindComboBox("ddlInsuranceComp");
            ddlInsuranceComp.DataTextField = "FieldValue";
            ddlInsuranceComp.DataValueField = "MasterDetailID";
            ddlInsuranceComp.DataBind();
        }
        /// <summary>
        /// Works as a dispatch keyed on the control name. Each branch fetches a list, inserts a
        /// "--Select--" placeholder at index 0 whose ID is usually 0, and returns the list as an
        /// object so any list type can be sent back. It returns null for an unknown key or when the
        /// session has lapsed.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            // The placeholder goes first, so index 0 of the bound drop-down is always the prompt
            // item.
            if (BindFor == "ddlInitial")
            {
                BOInitial obj = new BOInitial();
                obj.Gender = "0";
                obj.InitialName = "--Select--";
                BOInitialList objlist = Common.GlobalMethods.GetInitialList();
                objlist.Insert(0, obj);
                return objlist;
            }
            // Combo item lists are fetched by category name: "Guardian" here, then "Paymode" and
            // "IPDPatientType". The placeholder's ComboItem ends as "--Select--", and because
            // these drop-downs bind both text and value to ComboItem, that text is also its value.
            if (BindFor == "ddlGaurdian1")
            {
                BOComboDetails obj = new BOComboDetails();
                obj.ComboItem = "0";
                obj.ComboItem = "--Select--";
                BOComboDetailsList objlist = Common.GlobalMethods.GetComboItemList("Guardian");
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlPayMode")
            {
                BOComboDetails obj = new BOComboDetails();
                obj.ComboItem = "0";
                obj.ComboItem = "--Select--";
                BOComboDetailsList objlist = Common.GlobalMethods.GetComboItemList("Paymode");
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlPType")
            {
                BOComboDetails obj = new BOComboDetails();
                obj.ComboItem = "0";
                obj.ComboItem = "--Select--";
                BOComboDetailsList objlist = Common.GlobalMethods.GetComboItemList("IPDPatientType");
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlDoctor")
            {
                BLDoctor objClass = new BLDoctor();
                BODoctor obj = new BODoctor();
                obj.ID = 0;
                obj.DoctorDetail = "--Select--";
                // The doctor list is requested with the argument 1.
                BODoctorList objlist = objClass.GetObjectList(1);
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlPro")
            {
                BLEmployee objClass = new BLEmployee();
                BOEmployee obj = new BOEmployee();
                obj.EmpId = 0;
                obj.EmpName = "--Select--";
                // The employee list is requested with 1 and the code "PRO".
                BOEmployeeList objlist = objClass.GetObjectList(1,"PRO");
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlPanel")
            {
                BLPanel objClass = new BLPanel();
                BOPanel obj = new BOPanel();
                obj.PanelId = 0;
                obj.PanelName = "--Select--";
                BOPanelList objlist = objClass.GetObjectList(1);
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlAdmitRoom")
            {
                BLWard objClass = new BLWard();
                BORoom obj = new BORoom();
                obj.RoomId = 0;
                obj.Room_Ward_Rate = "--Select--";
                // The room list is scoped to the logged-in user's SessionID.
                List<BORoom> objlist = objClass.GetActiveAvailableRoomList(Common.GlobalProperties.UserLogin.SessionID);
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlState")
            {
                Masters.BusinessObjects.State obj = new Masters.BusinessObjects.State();
                obj.StateID = 0;
                obj.StateName = "--Select--";
                StateList objlist = new StateList();
                Masters.BusinessLogic.States objbl = new Masters.BusinessLogic.States();
                // The empty StateList created above is replaced by the list that GetStateList
                // returns.
                objlist = objbl.GetStateList();
                objlist.Insert(0, obj);
                return objlist;
            }
            if (BindFor == "ddlCity")
            {
                City obj = new City();
                obj.CityID = 0;
                obj.CityName = "--Select--";
                CityList objlist = new CityList();
                Masters.BusinessLogic.Cities objbl = new Masters.BusinessLogic.Cities();
                objlist = objbl.GetCityList();
                objlist.Insert(0, obj);
                return objlist;
            }
            // Seven keys share one branch that reads master-detail lists by category. For example,
            // "ddlRefBy" reads "ReferenceBy" and "ddlInsuranceComp" reads "InsuranceCompany".
            if (BindFor == "ddlOccupation" || BindFor == "ddlArea" || BindFor == "ddlRefBy" || BindFor == "ddlCaseType" || BindFor == "ddlRelation" || BindFor == "ddlPoliceStation" || BindFor == "ddlInsuranceComp")
            {
                BOMasterDetail obj = new BOMasterDetail();
                obj.MasterDetailID = 0;
                obj.FieldValue = "--Select--";
                BOMasterDetailList objlist = new BOMasterDetailList();
                if (BindFor == "ddlOccupation") objlist = Common.GlobalMethods.GetMasterDetailList("Occupation");
                else if (BindFor == "ddlArea") objlist = Common.GlobalMethods.GetMasterDetailList("Area");
                else if (BindFor == "ddlRefBy") objlist = Common.GlobalMethods.GetMasterDetailList("ReferenceBy");
                else if (BindFor == "ddlCaseType") objlist = Common.GlobalMethods.GetMasterDetailList("CaseType");
                else if (BindFor == "ddlRelation") objlist = Common.GlobalMethods.GetMasterDetailList("Relation");
                else if (BindFor == "ddlPoliceStation") objlist = Common.GlobalMethods.GetMasterDetailList("PoliceStation");
                else if (BindFor == "ddlInsuranceComp") objlist = Common.GlobalMethods.GetMasterDetailList("InsuranceCompany");
                // The outer condition allows only the seven keys mapped above, so objlist has
                // always been reassigned by the time the placeholder is inserted.
                objlist.Insert(0, obj);
                return objlist;
            }
            // Keys that match no branch fall through to here.
            return null;
        }
        #endregion
        /// <summary>
        /// Returns the next numbers for the given date and the current session: element 0 comes
        /// from the "IPDNO" series and element 1 from the "UHID" series, which is shown as the PRN.
        /// </summary>
        [WebMethod]
        public static List<string> GetMaxIPDNo_PRN(string Date)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<string> IpdnoPrn = new List<string> { Common.GlobalMethods.GetMaxSNo("IPDNO", Date, Common.GlobalProperties.UserLogin.SessionID).ToString(), Common.GlobalMethods.GetMaxSNo("UHID", Date, Common.GlobalProperties.UserLogin.SessionID).ToString() };
            return IpdnoPrn;
        }
        #region Save
        /// <summary>
        /// Saves a new admission when IPDID is 0 and updates an existing one otherwise. On success
        /// MsgID is the value returned by SaveData; on refusal or failure MsgID is 0 and Msg
        /// explains why.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOResultMsg SaveIPD(Masters.BusinessObjects.BOIPD Ipdobj, Masters.BusinessObjects.BOPatient pobj, Masters.BusinessObjects.BOReceipt robj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objResultMsg = new BOResultMsg();
            try
            {
                UserFormAuthority FormAuthority = UserFormAuthority.OfReferrer();
                // A new record needs add rights and an existing one needs modify rights. Both
                // cases return the same message.
                if (Ipdobj.IPDID == 0 ? !FormAuthority.CanAdd : !FormAuthority.CanModify)
                {
                    objResultMsg.MsgID = 0;
                    objResultMsg.Msg = "You do not have rights to modify this form";
                    return objResultMsg;
                }
                #region Check Back Date Entry
                // The IPD department's bill type comes from the tbDepartment row whose DeptCode is
                // 'IPD'. It feeds the back-date check and, for a new admission, the receipt.
                int BillTypeID = Convert.ToInt32(Common.GlobalMethods.GetColumnValue("tbDepartment", "BillTypeID", "DeptCode='IPD'"));
                string RtnMsg;
                // Only a new admission goes through the back-date check; edits skip it. IPDDate
                // must be in dd/MM/yyyy form, or ParseExact throws and the catch below returns the
                // exception text.
                if (Ipdobj.IPDID == 0)
                {
                    RtnMsg = Common.GlobalMethods.BackDateCheck("IPD", BillTypeID, DateTime.ParseExact(Ipdobj.IPDDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), Common.GlobalProperties.UserLogin.SessionID);
                    // Any non-blank text from BackDateCheck blocks the save and is returned to the
                    // caller unchanged.
                    if (RtnMsg.Trim() != "")
                    {
                        objResultMsg.MsgID = 0;
                        objResultMsg.Msg = RtnMsg;
                        return objResultMsg;
                    }
                }
                #endregion
                BLIPD objOP = new BLIPD();
                BOIPDRegistration objOPDR = new BOIPDRegistration();
                objOPDR.Patient = new BOPatient();
                // The empty objects created just before each assignment are replaced by the
                // caller's patient, IPD and receipt objects.
                objOPDR.Patient = pobj;
                // Server time in 24-hour HH:mm form (for example 14:05), which later becomes the
                // receipt time.
                objOPDR.Patient.RTime = System.DateTime.Now.ToString("HH:mm");
                objOPDR.IPD = new BOIPD();
                objOPDR.IPD = Ipdobj;
                objOPDR.Receipt = new BOReceipt();
                objOPDR.Receipt = robj;
                
                // On an edit, a patient without a PID (PID 0) still gets a new PRN, while the IPD
                // number and receipt number sent by the client are kept.
                if (Ipdobj.IPDID > 0)
                {
                    if (pobj.PID == 0) objOPDR.Patient.PRN = Common.GlobalMethods.GetMaxSNo("UHID", Ipdobj.IPDDate, Common.GlobalProperties.UserLogin.SessionID).ToString();
                }
                else
                {
                    if (pobj.PID == 0) objOPDR.Patient.PRN = Common.GlobalMethods.GetMaxSNo("UHID", Ipdobj.IPDDate, Common.GlobalProperties.UserLogin.SessionID).ToString();
                    // A new admission's IPD number is drawn here, at save time, and replaces any
                    // value the client sent.
                    objOPDR.IPD.IPDNo = Common.GlobalMethods.GetMaxSNo("IPDNO", objOPDR.IPD.IPDDate, Common.GlobalProperties.UserLogin.SessionID).ToString();
                    objOPDR.Receipt.DeptID = Convert.ToInt32(Common.GlobalMethods.GetColumnValue("tbDepartment", "DeptID", "DeptCode='IPD'"));
                    objOPDR.Receipt.BillTypeID = BillTypeID;
                    // Looks up a receipt number and key for this bill type, session and IPD date.
                    // Both are used only if a row comes back with a non-empty first column;
                    // otherwise the receipt keeps the values the client supplied.
                    DataTable dtCheckReceiptNo = objOP.GetReceiptNo_Key(objOPDR.Receipt.BillTypeID, Common.GlobalProperties.UserLogin.SessionID, DateTime.ParseExact(objOPDR.IPD.IPDDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                    if (dtCheckReceiptNo.Rows.Count > 0 && dtCheckReceiptNo.Rows[0][0].ToString() != "")
                    {
                        objOPDR.Receipt.ReceiptNo = dtCheckReceiptNo.Rows[0]["ReceiptNo"].ToString();
                        objOPDR.Receipt.ReceiptKey = Convert.ToInt32(dtCheckReceiptNo.Rows[0]["ReceiptKey"].ToString());
                    }
                }
                // These receipt fields are set for new and edited admissions alike: the date
                // follows the IPD date and the time follows the patient's RTime.
                objOPDR.Receipt.ReceiptDate = objOPDR.IPD.IPDDate;
                objOPDR.Receipt.ReceiptTime = objOPDR.Patient.RTime;
                objOPDR.Receipt.ReceiptType = "IPD Receipt";
                objOPDR.Receipt.EntryMode = "1";
                objOPDR.Receipt.CancelRemark = "";
                objOPDR.Receipt.SlipNo = 1;
                objOPDR.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                objOPDR.LoginID = Common.GlobalProperties.UserLogin.UserID;

                // The message is chosen from IPDID as it stands after SaveData has returned.
                objResultMsg.MsgID = objOP.SaveData(objOPDR);
                if (objOPDR.IPD.IPDID == 0) objResultMsg.Msg = "Save Successfully";
                else objResultMsg.Msg = "Update Successfully";
            }
            catch (Exception ex)
            {
                // Any exception, including a date that fails to parse, is logged and returned with
                // MsgID 0 and the exception message as Msg.
                Common.GlobalMethods.WriteError(ex.Message);
                objResultMsg.MsgID = 0;
                objResultMsg.Msg = ex.Message;
            }
            return objResultMsg;
        }
        #endregion
        #region Public Method
        /// <summary>
        /// The date strings are passed to GetPList unchanged, together with the session ID.
        /// </summary>
        [WebMethod]
        public static List<BOIPD> GetPListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<BOIPD> ObjPatientList = new List<BOIPD>();
            Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
            ObjPatientList = objBL.GetPList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return ObjPatientList;
        }
        /// <summary>
        /// If the lookup throws, the error is logged and an empty BOIPD is returned instead of
        /// null.
        /// </summary>
        [WebMethod]
        public static BOIPD GetPDetailByPID(int PID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
            BOIPD ObjPatient = new BOIPD();
            try
            {
                ObjPatient = objBL.GetPatientByPID(PID);
                return ObjPatient;
            }
            catch (Exception e)
            {
                Common.GlobalMethods.WriteError(e.Message);
                return ObjPatient;
            }
        }
        /// <summary>
        /// Same inputs as GetPListByDate but reads through BLIPD.GetObjectList, scoped to the
        /// current session.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOIPD> GetIPDListByDate(string FDate, string TDate)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<BOIPD> ObjOPDRegistrationList = new List<BOIPD>();
            Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
            ObjOPDRegistrationList = objBL.GetObjectList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
            return ObjOPDRegistrationList;
        }
        /// <summary>
        /// Loads one registration, stamps it with the current session and user, and sets CanModify
        /// from the user's rights on the form that made the call.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOIPDRegistration GetIPDById(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
            BOIPDRegistration obj = objBL.GetObject(ID);
            obj.SessionID = Common.GlobalProperties.UserLogin.SessionID;
            obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
            string Query = HttpContext.Current.Request.UrlReferrer.Query;
            // The form code is the text after the last "=" in the referring page's query; for
            // example, "?ID=42" gives "42", which is then converted to Int16.
            string FormCode = Query.Substring(Query.LastIndexOf("=") + 1).ToString();
            UserFormAuthority FormAuthority = new UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormCode));
            obj.CanModify = FormAuthority.CanModify;
            return obj;
        }
        /// <summary>
        /// Returns display text for a stored ID by reading one column, picked by control name. An
        /// unlisted name returns an empty string, and an exception returns its message text.
        /// </summary>
        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ValueFor == "ddlAdmitRoom")
                {
                    return Common.GlobalMethods.GetColumnValue("tbRoom", "RoomNo", "RoomId=" + ValueID);
                }
                else if (ValueFor == "ddlDoctor")
                {
                    return Common.GlobalMethods.GetColumnValue("tbDoctor", "DoctorName", "ID=" + ValueID);
                }
                else if (ValueFor == "ddlPro")
                {
                    return Common.GlobalMethods.GetColumnValue("tbEmployee", "EmpName", " EmpID=" + ValueID);
                }
                else if (ValueFor == "ddlPanel")
                {
                    return Common.GlobalMethods.GetColumnValue("tbPanel", "PanelName", "PanelID=" + ValueID);
                }
                else if (ValueFor == "ddlArea" || ValueFor == "ddlRefBy" || ValueFor == "ddlDisByID" || ValueFor == "ddlExtraByID")
                {
                    // These four names all read FieldValue from tbMasterDetail by MasterDetailID.
                    return Common.GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                else
                {
                    return "";
                }
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Returns null when the session has lapsed or the user lacks modify rights, "Cancel
        /// Successfully" once BLIPD.CancelIPD returns, or the exception message if it throws. The
        /// current user ID is passed along with the remark.
        /// </summary>
        [WebMethod]
        public static string CancelIPD(int IPDID, string Remark)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                objBL.CancelIPD(IPDID, Remark, Common.GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Passes the caller's BOIPD to BLIPD.UpdateTPA. It returns null without updating when the
        /// session has lapsed or modify rights are missing.
        /// </summary>
        [WebMethod]
        public static string UpdateTPA(BOIPD Ipdobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                Masters.BusinessLogic.BLIPD objBL = new Masters.BusinessLogic.BLIPD();
                BOIPD objOP = new BOIPD();
                objBL.UpdateTPA(Ipdobj);
                return "Update TPA Successfully";
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #region Report
        [WebMethod]
        public static string PrintGatePass(int ID)
        {
            try
            {
                if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                {
                    return null;
                }
                if (ID <= 0) return "Error";
                // Clears any report data set left in session before the report page is opened.
                HttpContext.Current.Session["dsReportData"] = null;
                string Query = HttpContext.Current.Request.UrlReferrer.Query;
                string FormCode = Query.Substring(Query.LastIndexOf("=") + 1).ToString();
                string ReportName = "usp_REPORT_IPDEntry";
                string Param2 = ID.ToString();
                string ReportPara = "@FormID=" + FormCode + "&@ID=" + Param2 + "&procName=" + ReportName + "";
                string urlBase = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string ReportPath = urlBase + "?" + ReportPara;
                return ReportPath;
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Same URL pattern as PrintGatePass, naming usp_REPORT_IPD as the procedure.
        /// </summary>
        [WebMethod]
        public static string PrintIPDSlip(int ID)
        {
            try
            {
                if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                {
                    return null;
                }
                if (ID <= 0) return "Error";
                HttpContext.Current.Session["dsReportData"] = null;
                string Query = HttpContext.Current.Request.UrlReferrer.Query;
                string FormCode = Query.Substring(Query.LastIndexOf("=") + 1).ToString();
                string ReportName = "usp_REPORT_IPD";
                string Param2 = ID.ToString();
                string ReportPara = "@FormID=" + FormCode + "&@ID=" + Param2 + "&procName=" + ReportName + "";
                string urlBase = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string ReportPath = urlBase + "?" + ReportPara;
                return ReportPath;
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Same URL pattern as PrintGatePass, naming usp_REPORT_IPDReg as the procedure.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string PrintIPDReg(int ID)
        {
            try
            {
                if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                {
                    return null;
                }
                if (ID <= 0) return "Error";
                HttpContext.Current.Session["dsReportData"] = null;
                string Query = HttpContext.Current.Request.UrlReferrer.Query;
                string FormCode = Query.Substring(Query.LastIndexOf("=") + 1).ToString();
                string ReportName = "usp_REPORT_IPDReg";
                string Param2 = ID.ToString();
                string ReportPara = "@FormID=" + FormCode + "&@ID=" + Param2 + "&procName=" + ReportName + "";
                string urlBase = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string ReportPath = urlBase + "?" + ReportPara;
                return ReportPath;
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        /// <summary>
        /// Returns the owner record from BLOwner; if the read throws, the error is logged and an
        /// empty BOOwner is returned.
        /// </summary>
        [WebMethod]
        public static BOOwner SetState()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOOwner obj = new BOOwner();
            try
            {
                BLOwner objOwner = new BLOwner();
                obj = objOwner.GetObject();
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
            }
            return obj;
        }
        /// <summary>
        /// Maps an IPD ID to its receipt ID through BLIPD and returns it as text. A non-positive
        /// input returns "Error", and an exception returns its message.
        /// </summary>
        [WebMethod]
        public static string GetIPDReceiptID(int ID)
        {
            try
            {
                if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                {
                    return null;
                }
                if (ID <= 0) return "Error";
                Masters.BusinessLogic.BLIPD objOP = new Masters.BusinessLogic.BLIPD();
                ID = objOP.GetIPDReceiptID(ID);
                return ID.ToString();
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }

        /// <summary>
        /// Both ID and Entrymode must be positive, or "Error" is returned.
        /// </summary>
        [WebMethod]
        public static string PrintIPDReceipt(int ID, int Entrymode)
        {
            try
            {
                if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                {
                    return null;
                }
                if (ID <= 0) return "Error";
                if (Entrymode <= 0) return "Error";
                HttpContext.Current.Session["dsReportData"] = null;
                string Query = HttpContext.Current.Request.UrlReferrer.Query;
                string FormCode = Query.Substring(Query.LastIndexOf("=") + 1).ToString();
                string ReportName = "usp_REPORT_IPDReceipt";
                string Param2 = ID.ToString();
                // Entrymode is added as an extra parameter; for example, ID 15, mode 1 and form
                // code 42 give ?@FormID=42&@ID=15&@Entrymode=1&procName=usp_REPORT_IPDReceipt.
                string ReportPara = "@FormID=" + FormCode + "&@ID=" + Param2 + "&@Entrymode=" + Entrymode + "&procName=" + ReportName + "";
                string urlBase = ((Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                string ReportPath = urlBase + "?" + ReportPara;
                return ReportPath;
            }
            catch (Exception Ex)
            {
                Common.GlobalMethods.WriteError(Ex.Message);
                return Ex.Message;
            }
        }
        #endregion
        #endregion
    }
}

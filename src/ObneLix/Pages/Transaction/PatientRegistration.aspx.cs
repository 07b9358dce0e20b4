/*
 * Runs the patient registration form. On the first load it fills in the server date and time and
 * proposes the next PRN number. The static page methods below answer the browser's calls to fill
 * drop-downs and to list, load, save and delete patients. Each page method first checks the user
 * session and returns null when that check fails. Save, delete and the by-id lookup read form
 * rights from the referring page, not from the current request. For a new patient, saving replaces
 * the PRN sent by the client with one computed on the server.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;

namespace ObneLix.Pages.Transaction
{
    public partial class PatientRegistration : PageBase
    {
        /// <summary>
        /// Taken from the master page on each load and used for focus and for the error alert
        /// script.
        /// </summary>
        private System.Web.UI.ScriptManager ScriptManager;

        #region [ Page Properties ]
        /// <summary>
        /// User id kept in view state so it survives postbacks; it reads 0 until it has been set.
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
        /// Same view-state pattern as LoginID, defaulting to 0 when nothing is stored.
        /// </summary>
        private int PatientID
        {
            get
            {
                if (ViewState["PatientID"] != null)
                    return Convert.ToInt32(ViewState["PatientID"]);
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["PatientID"] = value;
            }
        }
        #endregion

        #region [ Page Event ]
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Assigned first so that the catch block below can use it to show the error alert.
                ScriptManager = this.Master.MasterScriptManager;
                this.Master.SetPageTitle("Patient Registeration");
                LoginID = Common.GlobalProperties.UserLogin.UserID;
                short formId;
                // A missing, non-numeric or out-of-range ID sends the user to the home page; for
                // example, ID=70000 does not fit in a short, so TryParse fails.
                if (!short.TryParse(Request.QueryString["ID"], out formId))
                    Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
                // FormID is set before FormAuthority is read on the next line.
                FormID = formId;
                if (!FormAuthority.CanBrowse)
                    Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
                // Shows an empty Normal message, which resets the master page message area on
                // every request, postbacks included.
                Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
                // Defaults are set only on the first request, so values the user has entered are
                // not overwritten on postback.
                if (!Page.IsPostBack)
                {
                    txtDate.Text = Common.GlobalMethods.GetServerDate();
                    txtTime.Text = Common.GlobalMethods.GetServerTime();
                    // Uses the same page method the browser can call. SaveDetails computes the
                    // number again for a new patient, so this value is a preview.
                    txtPatientID.Text = GetMaxPRNNo(txtDate.Text);
                    
                    ScriptManager.SetFocus(ddlPInitial);
                }
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError("Page Load - " + ex.Message);
                // The user sees only a generic alert; the exception message goes to the error log.
                ScriptManager.RegisterStartupScript(this, GetType(), "", "alertify.error('Some Error Occured !')", true);
            }
        }
        #endregion

        /// <summary>
        /// Returns the list for the drop-down named by BindFor, with a "--Select--" entry of id 0
        /// inserted at index 0. For example, "ddlState" gives the placeholder followed by the
        /// states. ddlInitial, ddlGaurdian1 and ddlGaurdian2 all get the same initials list. An
        /// unknown name, or a failed session check, returns null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            if (BindFor == "ddlInitial")
            {
                Masters.BusinessObjects.BOInitial oBOInitial = new Masters.BusinessObjects.BOInitial();
                oBOInitial.InitialID = 0;
                oBOInitial.InitialName = "--Select--";
                Masters.BusinessObjects.BOInitialList oBOInitialList = new Masters.BusinessObjects.BOInitialList();
                oBOInitialList = Common.GlobalMethods.GetInitialList();
                // The placeholder is inserted into the list returned by GetInitialList, not into
                // the empty list created just above.
                oBOInitialList.Insert(0, oBOInitial);
                return oBOInitialList;
            }
            else if (BindFor == "ddlGaurdian1")
            {
                Masters.BusinessObjects.BOInitial oBOInitial = new Masters.BusinessObjects.BOInitial();
                oBOInitial.InitialID = 0;
                oBOInitial.InitialName = "--Select--";
                Masters.BusinessObjects.BOInitialList oBOInitialList = new Masters.BusinessObjects.BOInitialList();
                oBOInitialList = Common.GlobalMethods.GetInitialList();
                oBOInitialList.Insert(0, oBOInitial);
                return oBOInitialList;
            }
            else if (BindFor == "ddlGaurdian2")
            {
                Masters.BusinessObjects.BOInitial oBOInitial = new Masters.BusinessObjects.BOInitial();
                oBOInitial.InitialID = 0;
                oBOInitial.InitialName = "--Select--";
                Masters.BusinessObjects.BOInitialList oBOInitialList = new Masters.BusinessObjects.BOInitialList();
                oBOInitialList = Common.GlobalMethods.GetInitialList();
                oBOInitialList.Insert(0, oBOInitial);
                return oBOInitialList;
            }
            else if (BindFor == "ddlPanel")
            {
                Masters.BusinessObjects.BOPanel oBOPanel = new Masters.BusinessObjects.BOPanel();
                oBOPanel.PanelId = 0;
                oBOPanel.PanelName = "--Select--";
                Masters.BusinessObjects.BOPanelList oBOPanelist = new Masters.BusinessObjects.BOPanelList();
                Masters.BusinessLogic.BLPanel oBLGLPanel = new Masters.BusinessLogic.BLPanel();
                oBOPanelist = oBLGLPanel.GetObjectList(1);
                oBOPanelist.Insert(0, oBOPanel);
                return oBOPanelist;
            }
            else if (BindFor == "ddlState")
            {
                Masters.BusinessObjects.State oState = new Masters.BusinessObjects.State();
                oState.StateID = 0;
                oState.StateName = "--Select--";
                Masters.BusinessObjects.StateList Statelist = new Masters.BusinessObjects.StateList();
                Masters.BusinessLogic.States ostate = new Masters.BusinessLogic.States();
                Statelist = ostate.GetStateList();
                Statelist.Insert(0, oState);
                return Statelist;
            }
            else if (BindFor == "ddlCity")
            {
                Masters.BusinessObjects.City oCity = new Masters.BusinessObjects.City();
                oCity.CityID = 0;
                oCity.CityName = "--Select--";
                Masters.BusinessObjects.CityList Citylist = new Masters.BusinessObjects.CityList();
                Masters.BusinessLogic.Cities oCities = new Masters.BusinessLogic.Cities();
                Citylist = oCities.GetCityList();
                Citylist.Insert(0, oCity);
                return Citylist;
            }
            else if ((BindFor == "ddlReligion"))
            {
                Masters.BusinessObjects.BOMasterDetail oBOMasterDetail = new Masters.BusinessObjects.BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                // Religion and Area both come from the master-detail list, selected by a category
                // name string.
                Masters.BusinessObjects.BOMasterDetailList oBOMasterDetailList = Common.GlobalMethods.GetMasterDetailList("Religion");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if ((BindFor == "ddlRegType"))
            {
                Masters.BusinessObjects.BOComboDetails oBOMasterDetail = new Masters.BusinessObjects.BOComboDetails();
                oBOMasterDetail.ComboItem = "0";
                oBOMasterDetail.ComboItem = "--Select--";
                // Registration types come from the combo list under the key "RegType", the same
                // key Receipt uses for its entry modes.
                Masters.BusinessObjects.BOComboDetailsList oBOMasterDetailList = Common.GlobalMethods.GetComboItemList("RegType");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if ((BindFor == "ddlArea"))
            {
                Masters.BusinessObjects.BOMasterDetail oBOMasterDetail = new Masters.BusinessObjects.BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList oBOMasterDetailList = Common.GlobalMethods.GetMasterDetailList("Area");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            return null;
        }
       

        /// <summary>
        /// Returns the next serial of the "UHID" series as text, for the given date and the user's
        /// session. It returns null when the session check fails. Page_Load calls it directly, and
        /// it is also exposed to the browser as a page method.
        /// </summary>
        [WebMethod]
        public static string GetMaxPRNNo(string Dated)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            return Common.GlobalMethods.GetMaxSNo("UHID", Dated, Common.GlobalProperties.UserLogin.SessionID).ToString();
        }

        
        /// <summary>
        /// Deletes the patient with Id and records the current user. It returns null when the
        /// session check fails or the referring form lacks the delete right, a fixed success text
        /// on success, and the exception message on failure, so callers tell the outcomes apart by
        /// the returned value.
        /// </summary>
        [WebMethod]
        public static string Delete(int Id)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLPatient oObj = new Masters.BusinessLogic.BLPatient();

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority oFAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!oFAuth.CanDelete)
                    return null;
                oObj.Delete(Id, Common.GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return err.Message;
            }
        }

        /// <summary>
        /// Inserts when PID is 0 and updates otherwise. The right it checks and the success text it
        /// returns both follow that case, and a failure returns the exception message.
        /// </summary>
        [WebMethod]
        public static string SaveDetails(Masters.BusinessObjects.BOPatient obj)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority oFAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // PID 0 needs the add right and any other PID needs the modify right; a user
                // lacking it gets null rather than a message.
                if (obj.PID == 0 ? !oFAuth.CanAdd : !oFAuth.CanModify)
                    return null;
                if (obj.PID == 0)
                {
                    Masters.BusinessObjects.BOResultMsg Result = new Masters.BusinessObjects.BOResultMsg();
                    // Only new patients get the back-date check. Dated must be
                    // day/month/four-digit year with slashes; any other layout makes ParseExact
                    // throw a FormatException, and the catch returns its message.
                    string errMsg = Common.GlobalMethods.BackDateCheck("PATIENT", 0, DateTime.ParseExact(obj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), Common.GlobalProperties.UserLogin.SessionID);
                    // A non-blank result is the refusal text, and it is returned instead of
                    // saving.
                    if (errMsg.Trim() != "")
                    {
                        Result.MsgID = 0;
                        Result.Msg = errMsg;
                        return Result.Msg;
                    }
                }
                Masters.BusinessLogic.BLPatient oBLObj = new Masters.BusinessLogic.BLPatient();

                // Session and user come from the server-side login, overwriting whatever the
                // client sent in obj.
                obj.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                if (obj.PID == 0)//  for patient 
                {
                    // For a new patient the PRN is taken again from the "UHID" series at save
                    // time, replacing the client's value.
                    obj.PRN= Common.GlobalMethods.GetMaxSNo("UHID", obj.Dated, obj.SessionID).ToString();
                }


                oBLObj.SaveData(obj);

                if (obj.PID == 0 )
                {
                    return "Save Successfully";
                }
                else
                {
                    return "Update Successfully";
                }
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return err.Message;
            }
        }

        /// <summary>
        /// Returns the patients between FDate and TDate for the user's session. On error the empty
        /// list is logged and returned, so the client cannot tell a failure from a range with no
        /// rows.
        /// </summary>
        [WebMethod]
        public static List<Masters.BusinessObjects.BOPatient> GetPatientList(string FDate, string TDate)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLPatient oBLObj = new Masters.BusinessLogic.BLPatient();
            List<Masters.BusinessObjects.BOPatient> Alist = new List<Masters.BusinessObjects.BOPatient>();
            try
            {
                Alist = oBLObj.GetObjectList(FDate, TDate, Common.GlobalProperties.UserLogin.SessionID);
                return Alist;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return Alist;
            }
        }

        /// <summary>
        /// Loads one patient and sets its CanModify flag from the rights of the referring page's
        /// form.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOPatient GetPatientById(int id)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLPatient oBLObj = new Masters.BusinessLogic.BLPatient();
            Masters.BusinessObjects.BOPatient obj = new Masters.BusinessObjects.BOPatient();
            try
            {
                obj = oBLObj.GetObject(id);
                // The form id is the text after the last '=' in the referrer's query; for example,
                // "?ID=12" gives "12". A missing referrer or text that is not a short throws, and
                // the catch returns whatever obj holds at that point.
                var PID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority oFAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(PID));
                obj.CanModify = oFAuth.CanModify;
                return obj;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return obj;
            }
        }

        /// <summary>
        /// Instance fields; the static page methods above create their own business-logic objects
        /// instead.
        /// </summary>
        private Masters.BusinessLogic.BLPatient oBLObj = new Masters.BusinessLogic.BLPatient();
        private Masters.BusinessLogic.BLOwner oBLOwner = new Masters.BusinessLogic.BLOwner();
    }
}

/*
 * Serves a doctor master form: on every request it sets the page title, clears the message area,
 * records the logged-in user and sends users without browse rights to Default.aspx, and on the
 * first request it fills five dropdowns from master detail lists. The static web methods are
 * called from client script to check code duplicates, load a doctor by code or id, list doctors,
 * save, delete, build a report URL and look up a dropdown's text. Every web method checks the
 * session first and returns null, or 0 for the code check, when it fails. Several of them take the
 * form ID from the referring page's query string, reading the text after its last '='.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ObneLix.Pages.Master
{
    public partial class Doctor : PageBase
    {
        #region VIEW STATE
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; reads 0 when it has never been set.
        /// </summary>
        private int BillTypeID
        {
            get
            {
                if (ViewState["BillTypeId"] != null)
                {
                    return Convert.ToInt32(ViewState["BillTypeId"]);
                }
                return Convert.ToInt32(0);
            }
            set
            {
                ViewState["BillTypeId"] = value;
            }
        }
        /// <summary>
        /// Kept in ViewState like BillTypeID and reads 0 when unset; Page_Load overwrites it from
        /// the current user on every request, postbacks included.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(ViewState["LoginID"]);
                }
                return Convert.ToInt32(0);
            }

            set
            {
                ViewState["LoginID"] = value;
            }
        }
        #endregion
        #region FORM EVENTS
        /// <summary>
        /// Holds the master page's script manager; Page_Load reassigns it on every request.
        /// </summary>
        private System.Web.UI.ScriptManager ScriptManager;
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Doctor");
            // Empty text with the Normal type resets any message left from an earlier request, on
            // postbacks as well.
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
            this.LoginID = Common.GlobalProperties.UserLogin.UserID;
            //Save access rights of web user
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            // The browse check runs after FormID is set from the ID query-string value, and it
            // runs before any binding, so a user without rights is redirected before the dropdowns
            // are filled.
            if (!FormAuthority.CanBrowse)
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));

            // Binding only on the first request lets postbacks keep the user's selections, since
            // the items come back from ViewState.
            if (!IsPostBack)
            {
                this.BindCombobox();
            }
        }

        #endregion
        #region MPS
        void BindCombobox()
        {
            // This single ListItem is inserted at index 0 of all five lists, so a selected value
            // of "0" in any of them means nothing was chosen.
            ListItem li = new ListItem();
            li.Text = "--Select--";
            li.Value = "0";

            // Each list is loaded by a category name; the item text comes from FieldValue and the
            // item value from MasterDetailID.
            ddlDesignation.DataSource = Common.GlobalMethods.GetMasterDetailList("Doctor Designation");
            ddlDesignation.DataTextField = "FieldValue";
            ddlDesignation.DataValueField = "MasterDetailID";
            ddlDesignation.DataBind();
            // The placeholder is inserted after DataBind, because DataBind replaces the list's
            // items.
            ddlDesignation.Items.Insert(0, li);


            ddlSpeciality.DataSource = Common.GlobalMethods.GetMasterDetailList("Doctor Speciality");
            ddlSpeciality.DataTextField = "FieldValue";
            ddlSpeciality.DataValueField = "MasterDetailID";
            ddlSpeciality.DataBind();
            ddlSpeciality.Items.Insert(0, li);

            ddlReligion.DataSource = Common.GlobalMethods.GetMasterDetailList("Religion");
            ddlReligion.DataTextField = "FieldValue";
            ddlReligion.DataValueField = "MasterDetailID";
            ddlReligion.DataBind();
            ddlReligion.Items.Insert(0, li);

            ddlDoctorType.DataSource = Common.GlobalMethods.GetMasterDetailList("Doctor Type");
            ddlDoctorType.DataTextField = "FieldValue";
            ddlDoctorType.DataValueField = "MasterDetailID";
            ddlDoctorType.DataBind();
            ddlDoctorType.Items.Insert(0, li);

            ddlArea.DataSource = Common.GlobalMethods.GetMasterDetailList("Area");
            ddlArea.DataTextField = "FieldValue";
            ddlArea.DataValueField = "MasterDetailID";
            ddlArea.DataBind();
            ddlArea.Items.Insert(0, li);
        }
        #endregion
        #region WEB METHODS
        /// <summary>
        /// Check code is exist or not ,Validate Doctor
        /// </summary>
        /// <param name="ID">HiddenValueField</param>
        /// <param name="Code">Doctor Code</param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static int CheckCodeExist(int ID, string Code)
        {
            // An expired session also returns 0, which the caller cannot tell apart from "code is
            // free".
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return 0;
            //Validate Doctor Id
            if (Common.GlobalMethods.CheckDuplicateCode("tbDoctor", "DoctorCode='" + (Code ?? "").Replace("'", "''") + "' and ID<>" + ID) == true)
            {
                // The filter leaves out the row whose ID was passed, so an edited doctor does not
                // clash with its own code. A new doctor sends ID 0, so every row is checked.
                // Single quotes in Code are doubled, and a null Code is treated as an empty
                // string.
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Gets the doctor by code.
        /// </summary>
        /// <param name="Code">The code.</param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BODoctor GetDoctorByCode(string Code)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessObjects.BODoctor doctorObj = new Masters.BusinessObjects.BODoctor();
            try
            {
                // Only rows with IsDeleted=0 are matched, and the code is trimmed first. A null
                // Code throws inside the try, so the caller gets the empty object.
                string doctorID = Common.GlobalMethods.GetColumnValue("tbDoctor", "ID", "IsDeleted=0 and DoctorCode='" + Code.Trim().Replace("'", "''") + "'");
                // No match gives an empty string, which becomes id 0 and is passed on to
                // GetDoctorById.
                int docID = doctorID != "" ? Convert.ToInt32(doctorID) : 0;
                // GetDoctorById runs its own session check and sets CanModify; the lines below set
                // CanModify again from the same referrer.
                doctorObj = GetDoctorById(docID);
                //get form authority
                string fid = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                // The form ID is the text after the last '=' in the referrer query, so "?ID=12"
                // gives 12. It must parse as an Int16.
                Security.BusinessLogic.UserAccess.UserFormAuthority formAuthority = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(fid));
                doctorObj.CanModify = formAuthority.CanModify;
                return doctorObj;
            }
            catch (Exception ex)
            {
                // The error is logged and whatever object exists so far is returned, possibly a
                // default BODoctor.
                Common.GlobalMethods.WriteError(ex.Message);
                return doctorObj;
            }
        }
        /// <summary>
        /// Gets the doctor by id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// BO Doctor object.
        /// </returns>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BODoctor GetDoctorById(int id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDoctor oblObj = new Masters.BusinessLogic.BLDoctor();
            Masters.BusinessObjects.BODoctor returnObj = new Masters.BusinessObjects.BODoctor();
            try
            {
                // The business layer loads the record; CanModify is then added so the client can
                // enable or disable editing.
                returnObj = oblObj.GetObject(id);
                //get form authority
                string fid = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority formAuthority = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(fid));
                returnObj.CanModify = formAuthority.CanModify;
                return returnObj;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                // On failure the default object created above is returned after logging, not null.
                return returnObj;
            }
        }
        /// <summary>
        /// Gets the doctor list.
        /// </summary>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static List<Masters.BusinessObjects.BODoctor> GetDoctorList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDoctor oblObj = new Masters.BusinessLogic.BLDoctor();
            List<Masters.BusinessObjects.BODoctor> arrObj = new List<Masters.BusinessObjects.BODoctor>();
            try
            {
                // The list is requested with an argument of 0; on error an empty list is returned
                // after logging.
                arrObj = oblObj.GetObjectList(Convert.ToInt32(0));
                return arrObj;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return arrObj;
            }
        }
        /// <summary>
        /// Saves the doctor.
        /// </summary>
        /// <param name="docobj">The docobj.</param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static string SaveDoctor(Masters.BusinessObjects.BODoctor docobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                //get form authority
                Security.BusinessLogic.UserAccess.UserFormAuthority formAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A new record (ID 0) needs the add right, and an existing one needs the modify
                // right. Without it the method returns null, the same result as a failed session
                // check.
                if (docobj.ID == 0 ? !formAuthority.CanAdd : !formAuthority.CanModify) return null;
                Masters.BusinessLogic.BLDoctor oblObj = new Masters.BusinessLogic.BLDoctor();
                // The login ID is always taken from the server-side user, replacing any value sent
                // by the client.
                docobj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                //Save data
                try
                {
                    // When the "DOCTOR MOBILE MANDATORY" setting exists and is on, a blank Mobile1
                    // returns a message and nothing is saved. The empty catch means any error
                    // while reading settings skips this check and the save goes ahead.
                    var oSetting = Common.GlobalProperties.Settings.Find(c => c.SettingName == "DOCTOR MOBILE MANDATORY");
                    if (oSetting != null && oSetting.Value)
                    {
                        if (string.IsNullOrWhiteSpace(docobj.Mobile1)) return "Mobile No. Manadatory";
                    }
                }
                catch{}
                oblObj.SaveData(docobj);

                // The result is read from docobj.ID after SaveData: "0" while it is still zero,
                // "1" otherwise. "2" is returned for an exception.
                if (docobj.ID == 0)
                    return "0";
                else
                    return "1";
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return "2";
            }
        }
        /// <summary>
        /// Deletes the Doctor by Id.
        /// </summary>
        /// <param name="Id">The id.</param>
        /// <returns>
        /// Succes or error message
        /// </returns>
        [System.Web.Services.WebMethod]
        public static string Delete(int Id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDoctor oblObj = new Masters.BusinessLogic.BLDoctor();
            try
            {
                //get form authority
                Security.BusinessLogic.UserAccess.UserFormAuthority formAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // Without the delete right the method returns null and nothing is deleted.
                if (!formAuthority.CanDelete) return null;
                //Delete record
                oblObj.Delete(Id, Common.GlobalProperties.UserLogin.UserID);
                //Show success message
                return "Delete Successfully";

            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                // The exception text is logged and also returned to the client as the result.
                return ex.Message;
            }
        }
        /// <summary>
        /// Builds the report url for the doctor.
        /// </summary>
        /// <param name="ID">The doctor ID.</param>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static string Print(int ID)
        {
            //Check for session
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // An ID of 0 or less returns "Error" before any session data is touched. Otherwise the
            // report data held in session is cleared and a URL is built. For example, form ID 12
            // and ID 5 give
            // "/report/DisplayReport.aspx?@FormID=12&@ID=5&procName=usp_REPORT_Doctor".
            try
            {
                //Check if doctor is selected.
                if (ID <= 0) { return "Error"; }
                //Clear report session
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                //Get form ID
                string fID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_Doctor";
                string param = ID.ToString();
                string reportProperties = "@FormID=" + fID + "&" + "@ID=" + param + "&" + "procName=" + procName;
                return "/report/DisplayReport.aspx?" + reportProperties;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Gets Text field by ValueFor and ValueId.
        /// </summary>
        /// <param name="ValueFor">The value.</param>
        /// <param name="ValueID">The value ID.</param>
        /// <returns>
        /// Text field
        /// </returns>
        [System.Web.Services.WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDoctor oblObj = new Masters.BusinessLogic.BLDoctor();
            try
            {
                // Only "ddlSpeciality" is resolved, by reading FieldValue from tbMasterDetail for
                // the given ID; any other name returns an empty string.
                if (ValueFor == "ddlSpeciality")
                {
                    return Common.GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Hides Page.Master with a typed cast so MasterScriptManager, SetPageTitle and
        /// MasterMessageControl can be reached. The cast throws if the page runs under a different
        /// master page.
        /// </summary>
        new public ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }
        #endregion
    }
}

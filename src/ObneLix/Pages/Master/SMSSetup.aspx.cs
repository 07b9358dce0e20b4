/*
 * Backs the page for SMS setup records, each holding an SMSType value and an SMSTo value picked
 * from two drop-downs. Page load checks browse right and then fills both drop-downs through the
 * same BindComboBox web method that client script can call. Static web methods list, load,
 * duplicate-check, save and delete records through BLSMSSetup. Each of them returns null or false
 * when the session check fails. Save and Delete read the caller's rights from
 * UserFormAuthority.OfReferrer, and GetById parses the form ID from the referring URL, so these
 * calls expect to come from this page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;

namespace ObneLix.Pages.Master
{
    public partial class SMSSetup : PageBase
    {
        ScriptManager ScriptManager;
        /// <summary>
        /// Held in ViewState so it survives postbacks; reads as 0 when unset.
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
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("SMS Setup");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The query string must carry an ID that parses as a 16-bit integer; without it
            // ToString throws.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (FormAuthority.CanBrowse == false)
            {
                // Redirect with one argument ends the response, so BindComboBox is never reached
                // for a user without browse right.
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            // This call is not guarded by IsPostBack, so both drop-downs are rebound on every
            // load, postbacks included.
            BindComboBox();
        }

        /// <summary>
        /// Uses the static overload below with each control's name as the key. It shows ComboItem
        /// as the text and SortID as the value.
        /// </summary>
        private void BindComboBox()
        {
            ddlSMSType.DataSource = BindComboBox("ddlSMSType");
            ddlSMSType.DataTextField = "ComboItem";
            ddlSMSType.DataValueField = "SortID";
            ddlSMSType.DataBind();

            ddlSMSTo.DataSource = BindComboBox("ddlSMSTo");
            ddlSMSTo.DataTextField = "ComboItem";
            ddlSMSTo.DataValueField = "SortID";
            ddlSMSTo.DataBind();
        }

        /// <summary>
        /// Maps a control name to its combo list: "ddlSMSType" reads the SMSType items and
        /// "ddlSMSTo" the SMSTo items. Any other key, and a failed session, return null.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Object BindComboBox(string BindFor)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            if (BindFor == "ddlSMSType")
            {
                BOComboDetails oBOComboDetails = new BOComboDetails();
                BOComboDetailsList oBOComboDetailsList = GlobalMethods.GetComboItemList("SMSType");
                return oBOComboDetailsList;
            }
            if (BindFor == "ddlSMSTo")
            {
                BOComboDetails oBOComboDetails = new BOComboDetails();
                BOComboDetailsList oBOComboDetailsList = GlobalMethods.GetComboItemList("SMSTo");
                return oBOComboDetailsList;
            }
            return null;
        }

        public MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }

        /// <summary>
        /// Returns null when the session fails or the caller lacks the needed right. Otherwise
        /// MsgID carries SaveData's result and Msg a save or update text, and on an exception MsgID
        /// is 0 with the exception text.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOResultMsg Save(BOSMSSetup obj)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BOResultMsg oResMsg = new BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A new record (ID 0) needs add right and an existing one needs modify right. For
                // example, SMSSetupID 7 with CanModify false returns null.
                if (obj.SMSSetupID == 0 ? !FormAuthority.CanAdd : !FormAuthority.CanModify)
                    return null;
                BLSMSSetup oBLSMSSetup = new BLSMSSetup();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oResMsg.MsgID = oBLSMSSetup.SaveData(obj);
                if (obj.SMSSetupID == 0)
                    oResMsg.Msg = "Save Successfully";
                else
                    oResMsg.Msg = "Update Successfully";
                return oResMsg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                oResMsg.MsgID = 0;
                oResMsg.Msg = ex.Message;
                return oResMsg;
            }

        }

        /// <summary>
        /// Delegates the duplicate test for this type and recipient pair to BLSMSSetup. It answers
        /// false when the session is invalid, the same answer as "no duplicate".
        /// </summary>
        [System.Web.Services.WebMethod]
        public static bool CheckIsExist(int SMSSetupID, string SMSType, string SMSTo)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return false;
            BLSMSSetup oBLSMSSetup = new BLSMSSetup();
            return oBLSMSSetup.CheckIsExist(SMSSetupID, SMSType, SMSTo);
        }

        /// <summary>
        /// Gives null on session failure and an empty list when loading throws, after logging.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOSMSSetup> GetList()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetup oBLSMSSetup = new BLSMSSetup();
            List<BOSMSSetup> oBOSMSSetupList = new List<BOSMSSetup>();
            try
            {
                oBOSMSSetupList = oBLSMSSetup.GetObjectList();
                return oBOSMSSetupList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOSMSSetupList;
            }
        }

        [System.Web.Services.WebMethod]
        public static BOSMSSetup GetById(int id)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetup oBLSMSSetup = new BLSMSSetup();
            BOSMSSetup oBOSMSSetup = new BOSMSSetup();
            try
            {
                oBOSMSSetup = oBLSMSSetup.GetObject(id);
                // Takes the form ID as the text after the last '=' in the referrer query, e.g.
                // "?ID=9" gives "9". A failure is caught below, and the loaded object is returned
                // without CanModify being set here.
                string fromurl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1);
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(fromurl));
                oBOSMSSetup.CanModify = FormAuthority.CanModify;
                return oBOSMSSetup;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOSMSSetup;
            }
        }

        /// <summary>
        /// Returns null for a failed session or missing delete right, "Delete Successfully" on
        /// success, and the exception text on error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string Delete(int Id)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetup oBLSMSSetup = new BLSMSSetup();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (FormAuthority.CanDelete == false)
                    return null;
                oBLSMSSetup.Delete(Id, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

    }
}

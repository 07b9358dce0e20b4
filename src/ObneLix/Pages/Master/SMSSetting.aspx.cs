/*
 * Backs the page for maintaining SMS sender settings. Page load reads the form ID from the query
 * string and sends users without browse right to the home page. Client script then uses the static
 * web methods to list, load, duplicate-check, save and delete settings through BLSMSSetting. Every
 * web method first checks the session and stops early when it fails. Modify and delete rights come
 * from UserFormAuthority.OfReferrer, and GetById parses the form ID out of the referring URL, so
 * these calls expect to be made from this page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;

namespace ObneLix.Pages.Master
{
    public partial class SMSSetting : PageBase
    {
        ScriptManager ScriptManager;
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; reads as 0 when nothing has been
        /// stored yet.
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
            Master.SetPageTitle("SMS Setting");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The query string must carry an ID that parses as a 16-bit integer; a missing ID
            // makes ToString throw here.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (FormAuthority.CanBrowse == false)
            {
                // Redirect with one argument ends the response, so nothing later in the page runs
                // for a user without browse right.
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }            
        }

        /// <summary>
        /// Hides the base Master with a typed cast so the page can reach MasterScriptManager,
        /// SetPageTitle and MasterMessageControl.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }

        /// <summary>
        /// Only updates (SMSSettingID not 0) are checked for modify right; inserts with ID 0 skip
        /// the check. Returns null when the session fails. Otherwise MsgID holds SaveData's result,
        /// or 0 on denial or error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static BOResultMsg Save(BOSMSSetting obj)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BOResultMsg oResMsg = new BOResultMsg();
            try
            {
                BLSMSSetting oBLSMSSetting = new BLSMSSetting();
                if (obj.SMSSettingID != 0)
                {
                    Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                    if (FormAuthority.CanModify == false)
                    {
                        oResMsg.MsgID = 0;
                        oResMsg.Msg = "You do not have permission to modify";
                        return oResMsg;
                    }
                }
                // The login ID is stamped from the server-side session user, replacing whatever
                // the client sent.
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oResMsg.MsgID = oBLSMSSetting.SaveData(obj);
                // The message follows the incoming ID, so ID 0 reports a save and any other ID
                // reports an update.
                if (obj.SMSSettingID == 0)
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
        /// Returns 1 when another row already uses SenderID, else 0; an invalid session also gives
        /// 0. Quotes are doubled and the record's own ID is excluded, e.g. ID 5 with "O'Neil" gives
        /// SenderID='O''Neil' and SMSSettingID&lt;&gt;5.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int CheckCodeExist(int ID, string SenderID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return 0;
            if (GlobalMethods.CheckDuplicateCode("tbSMSSetting", "SenderID='" + (SenderID ?? "").Replace("'", "''") + "' and SMSSettingID<>" + ID) == true)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Gives null when the session fails and an empty list when loading throws, after logging
        /// the error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOSMSSetting> GetList()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetting oBLSMSSetting = new BLSMSSetting();
            List<BOSMSSetting> oBOSMSSettingList = new List<BOSMSSetting>();
            try
            {
                oBOSMSSettingList = oBLSMSSetting.GetObjectList();
                return oBOSMSSettingList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOSMSSettingList;
            }
        }

        [System.Web.Services.WebMethod]
        public static BOSMSSetting GetById(int id)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetting oBLSMSSetting = new BLSMSSetting();
            BOSMSSetting oBOSMSSetting = new BOSMSSetting();
            try
            {
                oBOSMSSetting = oBLSMSSetting.GetObject(id);
                // The form ID is the text after the last '=' in the referrer's query, e.g.
                // "?ID=12" gives "12". Any failure here is caught below, and the loaded object is
                // returned without CanModify being set by this call.
                string fromurl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1);
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(fromurl));
                oBOSMSSetting.CanModify = FormAuthority.CanModify;
                return oBOSMSSetting;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOSMSSetting;
            }
        }

        /// <summary>
        /// Returns null on session failure or missing delete right, "Delete Successfully" on
        /// success, and the exception message on error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string Delete(int Id)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSMSSetting oBLSMSSetting = new BLSMSSetting();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (FormAuthority.CanDelete == false)
                    return null;
                oBLSMSSetting.Delete(Id, GlobalProperties.UserLogin.UserID);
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

/*
 * Code-behind for the panel master screen: Page_Load takes the form id from the ID query value and
 * sends users without browse right back to Default.aspx, while the static page methods below
 * answer calls from the client script. Most page methods begin with UserSession.CheckSession and
 * return null when it fails. Save and delete also return null when the UserFormAuthority from
 * OfReferrer lacks the needed right. Record reads and writes go through BLPanel, while the code
 * check and the code lookup pass hand-built where-clause text to GlobalMethods. Caught exceptions
 * are logged with WriteError, and for save, delete and print their message is sent back as the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ObneLix.MasterPages;
using Common;
using Security.BusinessLogic.UserAccess;



namespace ObneLix.Pages.Master
{
    public partial class Panel : PageBase
    {
        #region "Variable"
        private ScriptManager scriptManager;
        private int LoginID;
        /// <summary>
        /// Panel id kept in ViewState so it lasts across postbacks of this page; it reads as 0
        /// until something has been stored.
        /// </summary>
        private int PanelId
        {
            get
            {
                if (this.ViewState["PanelId"] != null)
                {
                    return Convert.ToInt32(this.ViewState["PanelId"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                this.ViewState["PanelId"] = value;
            }
        }

        #endregion "Variable"

        #region "Page Methods"
        protected void Page_Load(object sender, EventArgs e)
        {
            this.scriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Panel");
            // A missing ID query value makes ToString throw, and a value outside the Int16 range,
            // such as 40000, makes Convert.ToInt16 throw. FormID is set here before CanBrowse is
            // read below.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                // Response.Redirect with one argument ends the response, so nothing after it runs
                // for a user without browse right.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
        }

        

        #endregion "Page Methods"

        #region "Ajax Methods"
        /// <summary>
        /// Returns "1" when the code is already in use under a different id and "0" otherwise.
        /// Leaving out the record's own id lets an edit keep its code: ID 7 with code " P1 " builds
        /// PanelCode='P1' and PanelId&lt;&gt;7, and a new record with ID 0 is compared against
        /// every row whose id is not 0. Single quotes are doubled so the code stays inside the SQL
        /// literal.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            if (GlobalMethods.CheckDuplicateCode("tbPanel", "PanelCode='" + Code.Trim().Replace("'", "''") + @"' and PanelId<>" + ID))
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// Trims the code and looks up the id of a panel with IsDeleted=0 that has this code. An
        /// empty result from GetColumnValue is sent back as "0", so the client treats 0 as no
        /// match.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetPanelIDByCode(string Code)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            String Val = GlobalMethods.GetColumnValue("tbPanel", "PanelId", "IsDeleted=0 and PanelCode='" + Code.Trim().Replace("'", "''") + "'");
            if (Val == "")
                return "0";
            else
                return Val;
        }
        [System.Web.Services.WebMethod]
        public static List<Masters.BusinessObjects.BOPanel> GetPanelList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            List<Masters.BusinessObjects.BOPanel> List = new List<Masters.BusinessObjects.BOPanel>();
            Masters.BusinessLogic.BLPanel BO = new Masters.BusinessLogic.BLPanel();
            List = BO.GetObjectList(0);

            return List;
        }

        /// <summary>
        /// Loads the panel, then sets CanModify from a UserFormAuthority built for the current user
        /// and the form id read from the referring URL. That id is the text after the last "=" in
        /// the referrer query, so "?ID=12" gives "12". If any step throws, the error is logged and
        /// whatever oBOPanel holds at that point is returned. That may be the loaded record with
        /// CanModify not set by this method.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOPanel GetPanelById(int PanelId)
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }

            Masters.BusinessLogic.BLPanel oBLPanel = new Masters.BusinessLogic.BLPanel();
            Masters.BusinessObjects.BOPanel oBOPanel = new Masters.BusinessObjects.BOPanel();
            try
            {
                oBOPanel = oBLPanel.GetObject(PanelId);
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                oBOPanel.CanModify = FormAuth.CanModify;
                return oBOPanel;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);

                return oBOPanel;
            }
        }

        [System.Web.Services.WebMethod]
        public static string SavePanel(Masters.BusinessObjects.BOPanel obj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A PanelId of 0 marks a new record and needs the add right; any other id needs
                // the modify right.
                if (obj.PanelId == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                {
                    return null;
                }
                Masters.BusinessLogic.BLPanel oBL = new Masters.BusinessLogic.BLPanel();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oBL.SaveData(obj);
                // The message is chosen from obj.PanelId as it reads after SaveData returns.
                if (obj.PanelId == 0)
                {
                    return "Save Successfully";
                }
                else
                {
                    return "Update Successfully";
                }
            }
            catch (Exception ex)
            {

                GlobalMethods.WriteError(ex.Message);

                return ex.Message;
            }
        }

        [System.Web.Services.WebMethod]
        public static string Delete(int PanelId)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            Masters.BusinessLogic.BLPanel oBL = new Masters.BusinessLogic.BLPanel();

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!FormAuth.CanDelete)
                {
                    return null;
                }
                // A false result from Delete is sent back as "FALSE", which differs from both the
                // success text and the null used for a failed session or a missing right.
                bool result = oBL.Delete(PanelId, GlobalProperties.UserLogin.UserID);
                if (result == false)
                    return "FALSE";
                else
                    return "Delete Successfully";

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [System.Web.Services.WebMethod]
        public static string Print(int ID)
        {
            try
            {
                if (ID <= 0)
                    return "Error";
                // Clears any data an earlier report left under this session key before the new
                // report URL is returned.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                string procName = "usp_REPORT_Panel";
                string Param1 = ID.ToString();

                string url = "@FormID=" + FormID + "&@ID=" + Param1 + "&procName=" + procName;

                // The current handler is cast to Page so that ResolveClientUrl can turn the
                // app-relative path into a URL the browser can use.
                string AbsoluteURL = ((Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                return AbsoluteURL + "?" + url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion "Ajax Methods"

        #region "EventHandler"

        #endregion "EventHandler"

        #region Constructors

        /// <summary>
        /// Hides base.Master behind the typed MasterPageMain so that MasterScriptManager and
        /// SetPageTitle can be reached; a master page of another type makes this cast throw
        /// InvalidCastException.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((MasterPageMain)(base.Master));
            }
        }
        #endregion

        #region "Variables"

        private Masters.BusinessLogic.BLCompliment oBLCompliment = new Masters.BusinessLogic.BLCompliment();


        #endregion

    }

}

/*
 * Runs a master-list maintenance page. The browser script loads lists and details, and saves or
 * deletes entries, through static page methods. Page_Load only sets page state: the title, a blank
 * message, the user's ID and the form ID from the query string. It redirects users without browse
 * rights. Each page method checks the session first and returns null or 0 when it has expired,
 * then delegates to BLMasterList. The writing methods also check add, modify or delete rights
 * against the referring form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using Common;
using System.Web.Services;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public class MasterList : PageBase
    {
        private ScriptManager ScriptManager;
        protected HiddenField hdfMasterListId;
        protected ListBox lstMain;
        protected HiddenField hdfMasterDetailId;
        protected CheckBox chkLock;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnDelete;
        protected ListBox lstDetail;
        #region Properties
        /// <summary>
        /// Copy of the user's ID kept in ViewState. It reads 0 until set, and Page_Load sets it on
        /// every request.
        /// </summary>
        private int LoginID
        {
            get {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set {
                ViewState["LoginID"] = value;
            }
        }
        #endregion
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {

            // Keeps the master page's script manager in the page's own field. Master is the typed
            // property declared at the end of this class.
            ScriptManager = this.Master.MasterScriptManager;
            
            this.Master.SetPageTitle("Master List");
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // A missing ID query value makes ToString throw, and a non-numeric or out-of-range
            // value makes Convert.ToInt16 throw, so the page fails before the rights check.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                // Response.Redirect ends the request here, so nothing after it runs for a user
                // without browse rights.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {

            }
        }
        #endregion

        #region page method
        /// <summary>
        /// Static page methods run without a page instance, so they cannot use LoginID or the
        /// controls. The ones below that need the user read GlobalProperties.UserLogin instead.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOMasterList GetMasterList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLMasterList blmaster = new BLMasterList();
            BOMasterList masterlist = new BOMasterList();
            masterlist = blmaster.GetMasterList();


            return masterlist;
        }
        [WebMethod]
        public static Masters.BusinessObjects.BOMasterDetailList GetMasterDetailList(int MasterListingId)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLMasterList blmaster = new BLMasterList();
            BOMasterDetailList masterDetaillist = new BOMasterDetailList();
            // Returns the detail entries of the master list whose ID the client passes.
            masterDetaillist = blmaster.GetMasterDetail(MasterListingId);


            return masterDetaillist;
        }
        [WebMethod]
        public static Masters.BusinessObjects.BOMasterDetail FillDetails(int MasterDetailID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLMasterList blmaster = new BLMasterList();
            BOMasterDetail masterDetail = new BOMasterDetail();
            masterDetail = blmaster.GetObject(MasterDetailID);

            // Takes the text after the last '=' in the referring page's query as the form ID, e.g.
            // "?ID=12" gives "12". A query with no '=' yields the whole query with its '?', which
            // Convert.ToInt16 rejects. A missing referrer throws, and nothing here catches it.
            string urlquery = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
            UserFormAuthority F1 = new UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(urlquery));
            // The record goes back carrying the user's modify right for that form.
            masterDetail.CanModify = F1.CanModify;
            return masterDetail;
        }
        [WebMethod]
        public static int SaveData(BOMasterDetail obj)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return 0;
            }

            try
            {
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                // A zero MasterDetailID marks a new record and needs the add right. Any other ID
                // is an edit and needs the modify right.
                if (obj.MasterDetailID == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                {
                    return 0;
                }

                BLMasterList blmaster = new BLMasterList();


                // Stamps the session user on the record, replacing whatever the client sent.
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;

                blmaster.SaveData(obj);
                // 1 means saved. 0 covers an expired session, a missing right and a logged
                // exception alike.
                return 1;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return 0;
            }
        }
        [WebMethod]
        public static int Delete(int MasterDetailId)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return 0;
            }

            try
            {
                // Deleting needs only the delete right of the referring form.
                if (!UserFormAuthority.OfReferrer().CanDelete)
                {
                    return 0;
                }

                BLMasterList blmaster = new BLMasterList();

                blmaster.Delete(MasterDetailId, GlobalProperties.UserLogin.UserID);
                return 1;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return 0;
            }
        }
        #endregion
        #region Properties

        public MasterPageMain Master
        {
            // Hides Page.Master with a typed version. A page under any other master type throws
            // InvalidCastException here.
            get { return (MasterPageMain)base.Master; }

        }

        #endregion
    }

}

/*
 * Code-behind for the salt master screen: Page_Load stores the user id and the form id, clears the
 * master's message area and sends users without browse right to Default.aspx, while static page
 * methods answer the client script. Every page method checks the session first and returns null
 * when that check fails. Save and delete also return null when the authority from
 * UserFormAuthority.OfReferrer lacks the right. Reads and writes go through BLSaltMaster. Saving
 * answers with a BOResultMsg that carries an id and a text, and GetSaltByCode turns a salt name
 * into an id before reusing GetSaltById.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ObneLix.MasterPages;
using Common;
using Security.BusinessLogic.UserAccess;



namespace ObneLix.Pages.Master
{
    public partial class SaltMaster : PageBase
    {
        #region "Variable"
        private ScriptManager ScriptManager;
        /// <summary>
        /// User id kept in ViewState and refreshed from GlobalProperties on every load; it reads as
        /// 0 before it has been set.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (this.ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                this.ViewState["LoginID"] = value;
            }
        }
        #endregion "Variable"

        #region "Page Methods"
        protected void Page_Load(object sender, EventArgs e)
        {
            this.ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Salt Master");
            // Runs on every load, postbacks included, and passes empty text with the Normal type
            // to the master's message control.
            Message.ShowMessage(this.Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // A missing ID query value throws at ToString, and a number outside the Int16 range
            // throws in Convert.ToInt16. FormID is in place before CanBrowse is read.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
        }
        #endregion "Page Methods"

        #region "Ajax Methods"

        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOSaltMasterList GetSaltMaster()
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }
            // The empty list made here is replaced by the result of GetObjectList(0).
            Masters.BusinessObjects.BOSaltMasterList List = new Masters.BusinessObjects.BOSaltMasterList();
            Masters.BusinessLogic.BLSaltMaster BO = new Masters.BusinessLogic.BLSaltMaster();
            List = BO.GetObjectList(0);
            return List;
        }

        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOResultMsg SaveSalt(Masters.BusinessObjects.BOSaltMaster obj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            Masters.BusinessObjects.BOResultMsg Msg = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                // SaltID 0 marks a new salt and needs the add right; any other id needs modify. A
                // denied right returns null rather than a BOResultMsg, so the client sees the same
                // result as for a lost session.
                if (obj.SaltID == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                    return null;
                Masters.BusinessLogic.BLSaltMaster oBL = new Masters.BusinessLogic.BLSaltMaster();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                // MsgID holds whatever SaveSalt returns. On an exception it is set to 0 instead,
                // and Msg carries the exception text.
                Msg.MsgID = oBL.SaveSalt(obj);
                if (obj.SaltID == 0)
                {
                    Msg.Msg = "Save Successfully";
                }
                else
                {
                    Msg.Msg = "Update Successfully";
                }

                return Msg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                Msg.MsgID = 0;
                Msg.Msg = ex.Message;
                return Msg;
            }
        }

        /// <summary>
        /// Returns "1" when this salt name exists under another id and "0" otherwise. ID 4 with "
        /// Zinc " builds Salt='Zinc' and SaltID&lt;&gt;4, so a record being edited does not match
        /// its own row. Single quotes are doubled so the name stays inside the SQL literal.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            if (GlobalMethods.CheckDuplicateCode("tbSaltmaster", "Salt='" + Code.Trim().Replace("'", "''") + @"' and SaltID<>" + ID))
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// Finds the id of a non-deleted salt with this trimmed name and loads that salt through
        /// GetSaltById. No match gives an empty string, so SaltID becomes 0 and the object for id 0
        /// is loaded. A name lookup that returns non-numeric text makes Convert.ToInt32 throw; the
        /// error is then logged and the empty BOSaltMaster created above is returned.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOSaltMaster GetSaltByCode(string Code)
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessObjects.BOSaltMaster oBO = new Masters.BusinessObjects.BOSaltMaster();
            try
            {
                String Val = GlobalMethods.GetColumnValue("tbSaltMaster", "SaltID", "IsDeleted=0 and Salt='" + Code.Trim().Replace("'", "''") + "'");
                int SaltID = (Val != "" ? Convert.ToInt32(Val) : 0);
                oBO = GetSaltById(SaltID);
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                return oBO;
            }

            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);

                return oBO;
            }
        }

        /// <summary>
        /// Loads one salt through BLSaltMaster.GetObject. Calls coming from GetSaltByCode pass
        /// through the session check a second time.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOSaltMaster GetSaltById(int SaltID)
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessObjects.BOSaltMaster oBO = new Masters.BusinessObjects.BOSaltMaster();
            Masters.BusinessLogic.BLSaltMaster oBL = new Masters.BusinessLogic.BLSaltMaster();
            oBO = oBL.GetObject(SaltID);
            return oBO;
        }

        /// <summary>
        /// The result of oBL.Delete is not read, so the success text is returned whenever Delete
        /// does not throw. A missing delete right returns null.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string DeleteSalt(int SaltID)
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }

            Masters.BusinessLogic.BLSaltMaster oBL = new Masters.BusinessLogic.BLSaltMaster();
            try
            {
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                if (!FormAuth.CanDelete)
                    return null;
                oBL.Delete(SaltID, GlobalProperties.UserLogin.UserID);
                return "Deleted Successfully";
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

            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID <= 0)
                    return "Error";
                // Clears any data an earlier report left under this session key before the URL is
                // handed out.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                string procName = "usp_REPORT_Salt";
                string Param1 = ID.ToString();

                string url = "@FormID=" + FormID + "&@ID=" + Param1 + "&procName=" + procName;

                // The path is returned exactly as written, starting from the site root.
                return "/report/DisplayReport.aspx?" + url;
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
        /// Gives typed access to MasterPageMain for MasterScriptManager and SetPageTitle; a master
        /// page of another type makes this cast throw InvalidCastException.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((MasterPageMain)(base.Master));
            }
        }
        #endregion
    }
}

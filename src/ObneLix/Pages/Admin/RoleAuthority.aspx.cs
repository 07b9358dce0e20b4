/*
 * Backs an admin page that edits which forms a role may browse, add, modify, delete and print.
 * Page_Load copies the page's add and delete rights into session flags and fills the role
 * dropdown. The static web methods then work on one list of forms cached in Session["FormList"]:
 * FillFormGrid loads and filters it, UpdateList changes flags in it, and SaveData writes it back
 * and clears it. SessionEmpty clears the cache and reports the chosen role's state, so it has to
 * run whenever the client switches role, or the grid keeps showing the previous role's forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Common;
namespace ObneLix.Pages.Admin
{
    public partial class RoleAuthority : PageBase
    {

        #region Feilds
        /// <summary>
        /// Taken from the master page on every load; the methods here only store it.
        /// </summary>
        ScriptManager scriptManager;
        /// <summary>
        /// Current user's ID, set on every load from the logged-in user; not kept in ViewState.
        /// </summary>
        int LoginID;
        #endregion

        #region Propertys

        /// <summary>
        /// Role being edited, kept in ViewState across postbacks; reads as 0 until it is first set.
        /// </summary>
        int RoleID
        {
            get
            {
                if (ViewState["RoleID"] != null)
                {
                    return Convert.ToInt32(ViewState["RoleID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["RoleID"] = value;
            }
        }

        #endregion
        /// <summary>
        /// FormID is assigned first, and FormAuthority is read after it. The add and delete rights
        /// are copied into session because the static web methods have no page instance to ask.
        /// Those methods only read these flags, so they reflect whatever page load last ran for
        /// this user.
        /// </summary>
        private void validateFormOnLoad(short formid)
        {
            FormID = formid;
            HttpContext.Current.Session["RoleAuthorityCanAdd"] = FormAuthority.CanAdd;
            HttpContext.Current.Session["RoleAuthorityCanDelete"] = FormAuthority.CanDelete;
            if (FormAuthority.CanAdd == false)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }
            if (FormAuthority.CanDelete == false)
            {
                btnDelete.Visible = false;
            }
            else
            {
                btnDelete.Visible = true;
            }
            // The browse check runs after the button and session setup, so the session flags are
            // written even for a user who is then redirected away.
            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect("/Default.aspx");
            }
        }

        #region Events

        /// <summary>
        /// The form ID comes from the "ID" query value, and the rights check runs on every request,
        /// postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Role Authority");
            Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            if (!IsPostBack)
            {
                // Dropping any cached form list on first load means the first FillFormGrid call
                // reloads from the database instead of reusing another role's edits.
                HttpContext.Current.Session["FormList"] = null;
                BLUsers Obj = new BLUsers();
                ddlRole.DataSource = Obj.GetActiveRoleList();
                ddlRole.DataTextField = "Role";
                ddlRole.DataValueField = "RoleId";
                ddlRole.DataBind();
                // The "Select" entry with value 0 is inserted after DataBind, because binding
                // would wipe any item added earlier.
                ddlRole.Items.Insert(0, new ListItem("Select", "0"));
            }
        }

        #endregion

        #region Web method
        BLRoleAuthority oBLObj = new BLRoleAuthority();

        /// <summary>
        /// Returns every module row from the business layer, or null when the session check fails.
        /// </summary>
        [WebMethod]
        public static BOModule[] FillModuleGrid()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLRoleAuthority Obj = new BLRoleAuthority();
            List<BOModule> result = Obj.GetModuleList();
            return result.ToArray();
        }

        /// <summary>
        /// The first call loads the full form list for RoleID and caches it in session. Later calls
        /// reuse that cache whatever RoleID they pass and only filter it by parent. For example, a
        /// cached list with parents 1, 1 and 2 returns two forms for ParentFormID 1.
        /// </summary>
        [WebMethod]
        public static BOForms[] FillFormGrid(int ParentFormID, int RoleID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            List<BOForms> lstForm = new List<BOForms>();
            // Reusing the cached list keeps unsaved checkbox edits from UpdateList visible when
            // another module's grid is opened.
            if (HttpContext.Current.Session["FormList"] != null)
            {
                lstForm = (List<BOForms>)HttpContext.Current.Session["FormList"];
            }
            else
            {
                HttpContext.Current.Session["FormList"] = null;
                BLRoleAuthority BLObj = new BLRoleAuthority();
                lstForm = BLObj.GetFormListByParentFormID(RoleID);
                HttpContext.Current.Session["FormList"] = lstForm;
            }
            return lstForm.Where(t => t.ParentFormID == ParentFormID).ToArray();
        }

        /// <summary>
        /// Sets one permission flag on cached forms. Tag picks the flag, and FormID 0 means every
        /// form under ParentFormID. For example, (3, 0, "CanAdd", true) turns on CanAdd for all
        /// forms whose parent is 3, while (3, 17, "CanAdd", true) changes only form 17. An unknown
        /// Tag changes nothing.
        /// </summary>
        [WebMethod]
        public static void UpdateList(int ParentFormID, int FormID, string Tag, bool TagVal)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return;
            List<BOForms> lstForm = (List<BOForms>)HttpContext.Current.Session["FormList"];
            // Nothing changes when both IDs are 0 or less, or when no list is cached yet because
            // FillFormGrid has not run.
            if (ParentFormID > 0 || FormID > 0)
            {
                if (lstForm != null)
                {
                    #region Browse
                    if (Tag == "CanBrowse")
                    {
                        if (FormID == 0)
                        {
                            lstForm.FindAll(li => li.ParentFormID == ParentFormID).ForEach(o => { o.CanBrowse = TagVal; });
                        }
                        else
                        {
                            lstForm.FindAll(li => li.FormID == FormID).ForEach(o => { o.CanBrowse = TagVal; });
                        }
                    }
                    #endregion

                    #region Add
                    if (Tag == "CanAdd")
                    {
                        if (FormID == 0)
                        {
                            lstForm.FindAll(li => li.ParentFormID == ParentFormID).ForEach(o => { o.CanAdd = TagVal; });
                        }
                        else
                        {
                            lstForm.FindAll(li => li.FormID == FormID).ForEach(o => { o.CanAdd = TagVal; });
                        }
                    }
                    #endregion

                    #region Modify
                    if (Tag == "CanModify")
                    {
                        if (FormID == 0)
                        {
                            lstForm.FindAll(li => li.ParentFormID == ParentFormID).ForEach(o => { o.CanModify = TagVal; });
                        }
                        else
                        {
                            lstForm.FindAll(li => li.FormID == FormID).ForEach(o => { o.CanModify = TagVal; });
                        }
                    }
                    #endregion

                    #region Delete
                    if (Tag == "CanDelete")
                    {
                        if (FormID == 0)
                        {
                            lstForm.FindAll(li => li.ParentFormID == ParentFormID).ForEach(o => { o.CanDelete = TagVal; });
                        }
                        else
                        {
                            lstForm.FindAll(li => li.FormID == FormID).ForEach(o => { o.CanDelete = TagVal; });
                        }
                    }
                    #endregion

                    #region Print
                    if (Tag == "CanPrint")
                    {
                        if (FormID == 0)
                        {
                            lstForm.FindAll(li => li.ParentFormID == ParentFormID).ForEach(o => { o.CanPrint = TagVal; });
                        }
                        else
                        {
                            lstForm.FindAll(li => li.FormID == FormID).ForEach(o => { o.CanPrint = TagVal; });
                        }
                    }
                    #endregion

                    // The list was changed in place, and it is stored back under the same key.
                    HttpContext.Current.Session["FormList"] = lstForm;
                }
            }
        }

        /// <summary>
        /// Returns 1 only when the business layer answers "Saved"; a missing session or a missing
        /// add right gives 0 without saving.
        /// </summary>
        [WebMethod]
        public static int SaveData(int RoleID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return 0;
            // Reads the flag that validateFormOnLoad stored; if it was never set, it converts to
            // false and the save is refused.
            if (!Convert.ToBoolean(HttpContext.Current.Session["RoleAuthorityCanAdd"])) return 0;
            List<BOForms> lstForm = (List<BOForms>)HttpContext.Current.Session["FormList"];
            BLRoleAuthority BLObj = new BLRoleAuthority();
            string msg = BLObj.SaveData(lstForm, RoleID);
            // Clearing the cache after a save makes the next grid fill read the stored rights back
            // from the database.
            if (msg == "Saved")
            {
                HttpContext.Current.Session["FormList"] = null;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Always clears the cached list. For RoleID 0 or less it returns "Save"; otherwise it
        /// returns the business layer's answer, or "Save" if that call throws.
        /// </summary>
        [WebMethod]
        public static string SessionEmpty(int RoleID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            string RetStr = "Save";
            HttpContext.Current.Session["FormList"] = null;
            if (RoleID > 0)
            {
                BLRoleAuthority BLObj = new BLRoleAuthority();
                try
                {
                    RetStr = BLObj.CheckRoleIDExists(RoleID);
                }
                catch (Exception ex)
                {
                    return RetStr;
                }
            }
            return RetStr;
        }

        /// <summary>
        /// Needs a live session and the delete flag set on page load; otherwise it returns null.
        /// Exceptions from the business layer reach the caller.
        /// </summary>
        [WebMethod]
        public static string Delete(int RoleID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            if (!Convert.ToBoolean(HttpContext.Current.Session["RoleAuthorityCanDelete"])) return null;
            BLRoleAuthority BLObj = new BLRoleAuthority();
            try
            {
                return BLObj.Delete(RoleID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Feilds
        /// <summary>
        /// Typed view of the master page, so the script manager, title setter and message control
        /// can be reached.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master { get { return ((ObneLix.MasterPages.MasterPageMain)base.Master); } }
        #endregion
    }
}

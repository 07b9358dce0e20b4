/*
 * Serves the Company master page: a full load checks browse rights and fills four dropdowns from
 * one custom list, and the static web methods below answer the page's script calls for duplicate
 * checks, load, save, list, delete and print. Each web method first checks the session and returns
 * null, or 0 for the duplicate check, when that check fails. Add, modify and delete rights come
 * from UserFormAuthority.OfReferrer or from a form ID cut from the referrer query, so these
 * methods rely on the calling page's URL carrying that ID. GetCompanyByCode turns a code into an
 * ID and then goes through GetCompanyById.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Security.BusinessLogic.UserAccess;
using Common;

namespace ObneLix.Pages.Master
{
    public partial class Company : PageBase
    {
        private ScriptManager ScriptManager;
        /// <summary>
        /// Narrows base.Master to MasterPageMain so the title, message control and script manager
        /// can be used; the explicit cast throws if the page runs under a different master type.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Kept in ViewState so it survives postbacks; it reads 0 until a value has been stored.
        /// </summary>
        int LoginID
        {
            set { ViewState["LoginID"] = value; }
            get
            {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
        }

        /// <summary>
        /// One business object serves all four dropdown bindings.
        /// </summary>
        private BLDepartment oblObj = new BLDepartment();

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Company");
            // Resets the master's message area to an empty Normal message on every load.
            Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The ID query value is required: a missing ID throws on ToString, and it must fit
            // Int16. FormID is assigned before FormAuthority is consulted.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            
            // Users without browse rights are sent to the home page, and Redirect ends the
            // response here.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            // Dropdowns are bound only on the first load, so postbacks keep the user's selections
            // instead of rebinding.
            if (!IsPostBack)
            {
                BindCombo();
            }
        }

        /// <summary>
        /// Binds the custom list, fetched again for each control, to four dropdowns and puts a
        /// '--Select--' entry with value 0 at the top, so 0 means nothing is chosen.
        /// </summary>
        private void BindCombo()
        {          

            ddlPCustom.DataSource = oblObj .GetCustomList();
            ddlPCustom.DataTextField = "CustomName";
            ddlPCustom.DataValueField = "CustomId";           
            ddlPCustom.DataBind();
            ddlPCustom.Items.Insert(0, new ListItem("--Select--", "0"));

            ddlPRCustom.DataSource = oblObj.GetCustomList();
            ddlPRCustom.DataTextField = "CustomName";
            ddlPRCustom.DataValueField = "CustomId";           
            ddlPRCustom.DataBind();
            ddlPRCustom.Items.Insert(0, new ListItem("--Select--", "0"));

            ddlSCustom.DataSource = oblObj.GetCustomList();
            ddlSCustom.DataTextField = "CustomName";
            ddlSCustom.DataValueField = "CustomId";           
            ddlSCustom.DataBind();
            ddlSCustom.Items.Insert(0, new ListItem("--Select--", "0"));

            ddlSRCustom .DataSource = oblObj.GetCustomList();
            ddlSRCustom.DataTextField = "CustomName";
            ddlSRCustom.DataValueField = "CustomId";           
            ddlSRCustom.DataBind();
            ddlSRCustom.Items.Insert(0, new ListItem("--Select--", "0"));
        }      

      
        #region  WebMethods

        /// <summary>
        /// Returns 1 when another tbCompany row already has this CompanyType, and 0 otherwise.
        /// Excluding the ID lets an edited record keep its own value: with ID 7 and code 'A', a
        /// match on row 7 alone gives 0.
        /// </summary>
        [WebMethod]
        public static int CheckCodeExist(int ID, String Code)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return 0;
            }
            // A null code becomes empty, and each single quote is doubled so the value stays
            // inside the quoted literal, for example O'Hara becomes O''Hara.
            if (GlobalMethods.CheckDuplicateCode("tbCompany", "CompanyType='" + (Code ?? "").Replace("'", "''") + "' and CompanyID<>" + ID))
                return 1;
            return 0;
        }

        /// <summary>
        /// Returns '0' when CompanyID is 0 and '1' otherwise, '2' when anything throws, and null
        /// when the session or the needed right is missing.
        /// </summary>
        [WebMethod]
        public static string SaveCompany(BOCompanyMaster companyobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                // A zero ID means a new record and needs the add right; any other ID is an edit
                // and needs the modify right.
                if (companyobj.CompanyID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    return null;
                }
                BLCompanyMaster objCom = new BLCompanyMaster();
                // The login ID is taken from the server-side user, not from the posted object.
                companyobj.LoginId = GlobalProperties.UserLogin.UserID;
                objCom.SaveData(companyobj);
                // The result is decided from CompanyID as it stands after SaveData returns.
                if (companyobj.CompanyID == 0) return "0";
                else return "1";

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return "2";
            }
        }

        /// <summary>
        /// Finds the undeleted company whose CompanyType equals the trimmed code and loads it
        /// through GetCompanyById; a null code throws on Trim, and the empty object is returned
        /// after logging.
        /// </summary>
        [WebMethod]
        public static BOCompanyMaster GetCompanyByCode(String Code)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BOCompanyMaster Companyobj = new BOCompanyMaster();
            try
            {
                string cStr = GlobalMethods.GetColumnValue("tbCompany", "CompanyID", "IsDeleted=0 and CompanyType='" + Code.Trim().Replace("'", "''") + "'");
                // An empty lookup result maps to ID 0, which is still passed on to GetCompanyById.
                int result = cStr != "" ? Convert.ToInt32(cStr) : 0;

                Companyobj = GetCompanyById(result);
                string refUrl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(refUrl));
                return Companyobj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return Companyobj;
            }
        }

        /// <summary>
        /// Loads one company and sets its CanModify from the form's rights. On an exception it logs
        /// and returns whatever object it holds, either the fetched one without CanModify set or
        /// the new empty one.
        /// </summary>
        [WebMethod]
        public static BOCompanyMaster GetCompanyById(int id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BLCompanyMaster oBL = new BLCompanyMaster();
            BOCompanyMaster CompanyObj = new BOCompanyMaster();
            try
            {
                CompanyObj = oBL.GetObject(id);
                // The form ID is the text after the last '=' in the referrer query: '?ID=12' gives
                // '12', and so does '?x=1&ID=12'. A query with no '=' keeps the whole string
                // including '?', so Convert.ToInt16 throws and the catch runs; a missing referrer
                // also throws here.
                string refUrl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(refUrl));
                CompanyObj.CanModify = objAuthority.CanModify;
                return CompanyObj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return CompanyObj;
            }
        }

        /// <summary>
        /// Returns every company through GetObjectList(0); on failure it logs and returns the list
        /// created before the call.
        /// </summary>
        [WebMethod]
        public static BOCompanyMasterList GetCompanyList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BLCompanyMaster oBL = new BLCompanyMaster();
            BOCompanyMasterList oBLCompanyMasterList = new BOCompanyMasterList();
            try
            {
                oBLCompanyMasterList = oBL.GetObjectList(0);               
                return oBLCompanyMasterList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBLCompanyMasterList;
            }
        }

        /// <summary>
        /// Returns fixed success text, null when the session or delete right is missing, or the
        /// exception message on failure, so callers tell these outcomes apart by value.
        /// </summary>
        [WebMethod]
        public static String Delete(int Id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BLCompanyMaster objBL = new BLCompanyMaster();
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (!objAuthority.CanDelete)
                {
                    return null;
                }
                objBL.Delete(Id, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds the report viewer URL rather than the report itself; an ID of 0 or less gives
        /// 'Error'.
        /// </summary>
        [WebMethod]
        public static String Print(int ID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                HttpContext.Current.Session["dsReportData"] = null;

                string refUrl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_Company";
                string id = ID.ToString();

                string parameters = "@FormID=" + refUrl + "&@ID=" + id + "&procName=" + procName;


                // The path is root-relative and is not resolved against the application path. With
                // referrer form 12 and ID 5 the result is
                // /report/DisplayReport.aspx?@FormID=12&@ID=5&procName=usp_REPORT_Company.
                string url = "/report/DisplayReport.aspx?" + parameters;

                return url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

       
        #endregion

    }

}

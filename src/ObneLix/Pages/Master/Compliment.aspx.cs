/*
 * Serves the Compliment master page: a full load checks browse rights and fills the type dropdown
 * through the same BindComboBox web method the client can call. The static web methods check the
 * session first, return null when it is missing, and otherwise look up, list, save, delete and
 * print compliment records by CompCategory or ComplimentID. Save and delete read rights through
 * UserFormAuthority.OfReferrer and answer with readable text; GetComplimentById reads rights from
 * a form ID cut from the referrer query.
 */
using System;
using System.Collections.Generic;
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
    public partial class Compliment : PageBase
    {
        private ScriptManager scriptManager;
        private BLCompliment oBLCompliment = new BLCompliment();
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Compliment");
            // The ID query value is required and must fit Int16; FormID is assigned before
            // FormAuthority is consulted.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            // Binding happens only on the first load, so postbacks keep the chosen type.
            if (!IsPostBack)
            {
                BindAllCombobox();
            }
        }

        /// <summary>
        /// ComboItem is both the text and the value, so a selection posts back the displayed text.
        /// </summary>
        private void BindAllCombobox()
        {            
            ddlType.DataSource = BindComboBox("ddlType");
            ddlType.DataTextField = "ComboItem";
            ddlType.DataValueField = "ComboItem";
            ddlType.DataBind();           
        }

        private int LoginID;
       
        #region WebMethod

        /// <summary>
        /// For 'ddlType' returns the ComplimentType combo items with a placeholder entry first; any
        /// other name gives null.
        /// </summary>
        [WebMethod]
        public static Object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            if (BindFor == "ddlType")
            {
                BOComboDetails  objBOcomb= new BOComboDetails();
                objBOcomb.ComboItem = "0";
                objBOcomb.ComboItem = "--Select--";
                BOComboDetailsList oBOCombo = GlobalMethods.GetComboItemList("ComplimentType");
                oBOCombo.Insert(0, objBOcomb);
                return (oBOCombo);
            }
            else
            {
                return null;
            }
            
        }

        /// <summary>
        /// Returns '1' when a tbCompliment row other than ID has the trimmed CompCategory, else
        /// '0'; the answer is a string here, unlike the Company page's int.
        /// </summary>
        [WebMethod]
        public static string CheckCodeExist(int ID, String Compliment)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            if (GlobalMethods.CheckDuplicateCode("tbCompliment", "CompCategory='" + Compliment.Trim().Replace("'", "''") + "' and ComplimentID<>" + ID ))
                return "1";
            return "0";
        }

        /// <summary>
        /// Returns the ID, as text, of the undeleted compliment with this trimmed category, or '0'
        /// when none matches.
        /// </summary>
        [WebMethod]
        public static string GetComplimentIDByCompliment(String Compliment)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            string CID = GlobalMethods.GetColumnValue("tbCompliment", "ComplimentID", "IsDeleted=0 and CompCategory='" + Compliment.Trim().Replace("'", "''") + "'");
            if (CID != "")
                return CID;
            return "0";
        }

        /// <summary>
        /// Returns the whole list from GetObjectList(0) with no try block, so a failure reaches the
        /// caller as a service error.
        /// </summary>
        [WebMethod]
        public static List<BOCompliment> GetComplimentList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            List<BOCompliment> objOCompliment = new List<BOCompliment>();
            BLCompliment objBL = new BLCompliment();

            objOCompliment = objBL.GetObjectList(0);
            return objOCompliment;

        }
        

        /// <summary>
        /// Fetches the record, then sets CanModify from the form ID after the last '=' in the
        /// referrer query, '?ID=4' giving 4; any failure is logged and the object held so far is
        /// returned.
        /// </summary>
        [WebMethod]
        public static BOCompliment GetComplimentById(int ComplementID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BLCompliment oBL = new BLCompliment();
            BOCompliment Compobj = new BOCompliment();

            try
            {
                Compobj = oBL.GetObject(ComplementID);
                string refUrl = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(refUrl));
                Compobj.CanModify = objAuthority.CanModify;
                return Compobj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return Compobj;
            }
        }
        /// <summary>
        /// Answers 'Save Successfully' when ComplimentID is 0 and 'Update Successfully' otherwise,
        /// permission text when the add right (new) or modify right (existing) is missing, and the
        /// exception message on failure.
        /// </summary>
        [WebMethod]
        public static string SaveComp(BOCompliment obj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (obj.ComplimentID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    return "You do not have permission to save this record";
                }
                BLCompliment oBLCompliment = new BLCompliment();
                // The login ID comes from the server-side user, not from the posted object.
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oBLCompliment.SaveData(obj);
                if (obj.ComplimentID == 0)
                    return "Save Successfully";
                return "Update Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static string Delete(int ComplementID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            BLCompliment oBLCompliment = new BLCompliment();

            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (!objAuthority.CanDelete)
                {
                    return "You do not have permission to delete this record";
                }
                // The user's ID is passed along with the record ID; a false result is reported as
                // 'FALSE', apart from the success and permission texts.
                bool IsExist = oBLCompliment.Delete(ComplementID, GlobalProperties.UserLogin.UserID);
                if (!IsExist)
                {
                    return "FALSE";
                }
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Builds the report viewer URL and returns 'Error' for an ID of 0 or less.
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
                string procName = "usp_REPORT_Compliment";
                string id = ID.ToString();

                string parameters = "@FormID=" + refUrl + "&@ID=" + id + "&procName=" + procName;

                // The path is resolved through the current page, so an application in a virtual
                // directory gets its prefix; at the site root with form 3 and ID 9 the URL is
                // /report/DisplayReport.aspx?@FormID=3&@ID=9&procName=usp_REPORT_Compliment.
                string url = ((Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx") + "?" + parameters;

                return url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }



        /// <summary>
        /// Narrows base.Master to MasterPageMain for the title and script manager; the explicit
        /// cast throws under a different master type.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Kept in ViewState so it survives postbacks; it reads 0 until a value has been stored.
        /// </summary>
        private int ComplimentID
        {
            set { ViewState["ComplimentID"] = value; }
            get
            {
                if (ViewState["ComplimentID"] != null)
                    return Convert.ToInt32(ViewState["ComplimentID"]);
                else
                    return Convert.ToInt32(0);
            }
        }
        #endregion
    }
}

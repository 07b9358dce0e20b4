/*
 * Backs the HSN master page. Page_Load sets the title, clears the master message, records the user
 * and sets the form number from the ID query string, then redirects users without browse rights.
 * Static web methods check the session, then check codes and list, load, save, delete and print
 * HSN records through BLHSNMaster. Rights are judged from the form number in the referring page's
 * query string. SaveHSN replies with a code rather than a message: "0" for a new record, "1" for
 * an update and "2" after an error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Web.Security;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public partial class HSNMaster : PageBase
    {
        ScriptManager ScriptManager;
        /// <summary>
        /// Kept in ViewState across postbacks; it reads as 0 until Page_Load stores the user id.
        /// </summary>
        private int LoginID
        {
            set
            {
                this.ViewState["LoginID"] = value;
            }
            get
            {
                if (this.ViewState["LoginID"] != null)
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
        }

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            this.Master.SetPageTitle("HSN Master");
          
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;

            if (Request.QueryString["ID"].ToString() != null)
            {
                // FormID must be set before the FormAuthority check below, which looks up rights
                // for this form.
                FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            }
            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
        }
        #endregion

        #region Web Methods

        [System.Web.Services.WebMethod]
        public static int CheckCodeExist(int ID, string Code)
        {

            if (UserSession.CheckSession() == false)
                return 0;

            // Returns 1 when another row in tbHSNMaster has this HSN, otherwise 0. A null code is
            // treated as empty, quotes are doubled, and HSNID<>ID skips the row being edited. An
            // expired session also gives 0.
            if (GlobalMethods.CheckDuplicateCode("tbHSNMaster", "HSN='" + (Code ?? "").Replace("'", "''") + "' and HSNID<>" + ID + ""))
            {
                return 1;
            }
            else
            {
                return 0;
            }

            
        }
        [System.Web.Services.WebMethod]
        public static string SaveHSN(BOHSNMaster hsnobj)
        {

            if (UserSession.CheckSession() == false)
                return null;

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // HSNID 0 is a new record and needs add rights; any other id needs modify rights.
                // Null means the session or rights check failed.
                if (hsnobj.HSNID == 0 ? !obj.CanAdd : !obj.CanModify)
                    return null;

                BLHSNMaster objBLHSNMaster = new BLHSNMaster();
                // Both fields are set to the logged-in user whether the record is new or edited.
                hsnobj.CreatedBy = GlobalProperties.UserLogin.UserID;
                hsnobj.ModifiedBy = GlobalProperties.UserLogin.UserID;
                objBLHSNMaster.SaveData(hsnobj);
                if (hsnobj.HSNID == 0)
                {
                    return "0";
                }
                else
                {
                    return "1";
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // The exception text is only logged; the client receives just the code "2".
                return "2";

            }

        }
        [System.Web.Services.WebMethod]
        public static BOHSNMaster GetHSNByCode(string Code)
        {

            if (UserSession.CheckSession() == false)
                return null;
            BOHSNMaster objBOHSNMaster = new BOHSNMaster();
            try
            {
                // Finds the id of a non-deleted row with this trimmed HSN, with quotes doubled.
                // When there is no match the id becomes 0, and the reply is whatever GetObject
                // returns for 0.
                String HSNID = GlobalMethods.GetColumnValue("tbHSNMaster", "HSNID", "IsDeleted=0 and HSN='" + Code.Trim().Replace("'", "''") + "'");
                int ID = HSNID != "" ? Convert.ToInt32(HSNID) : 0;
                // GetHSNById repeats the session check and sets CanModify, so this reply carries
                // the rights as well.
                objBOHSNMaster = GetHSNById(ID);
                string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(qryStr));
                return objBOHSNMaster;

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objBOHSNMaster;
            }
        }
        [System.Web.Services.WebMethod]
        public static BOHSNMaster GetHSNById(int id)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLHSNMaster objBLHSNMaster = new BLHSNMaster();
            BOHSNMaster objBOHSNMaster = new BOHSNMaster();
            try
            {
                objBOHSNMaster = objBLHSNMaster.GetObject(id);

                // The form number is the text after the last '=' in the referrer's query, so
                // "?ID=9" gives 9. Its rights set CanModify on the returned record.
                string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(qryStr));

                objBOHSNMaster.CanModify = obj.CanModify;
                return objBOHSNMaster;

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objBOHSNMaster;
            }
        }
        [System.Web.Services.WebMethod]
        public static BOHSNMasterList GetHSNList()
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLHSNMaster objBLHSNMaster = new BLHSNMaster();
            BOHSNMasterList objBOHSNMasterList = new BOHSNMasterList();
            try
            {
                // Fetched with argument 0. On an error the empty list created above is returned.
                objBOHSNMasterList = objBLHSNMaster.GetObjectList(0);
                return objBOHSNMasterList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objBOHSNMasterList;
            }
        }

        [System.Web.Services.WebMethod]
        public static string Delete(int Id)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLHSNMaster objBLHSNMaster = new BLHSNMaster();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // Missing delete rights give a readable message here, where the Employee and
                // EmailSetup pages return null.
                if (obj.CanDelete == false)
                    return "You do not have authority to delete";
                objBLHSNMaster.Delete(Id, GlobalProperties.UserLogin.UserID);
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
            if (UserSession.CheckSession() == false)
                return null;

            try
            {
                // Only a positive id produces a URL; any other id returns "Error".
                if (ID > 0)
                {
                    // Clears any report data left in this session by an earlier print before the
                    // new URL is built.
                    System.Web.HttpContext.Current.Session["dsReportData"] = null;
                    string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                    string procName = "usp_REPORT_HSN";
                    string urlParameter = "@FormID=" + qryStr + "&@ID=" + ID.ToString() + "&procName=" + procName;
                    
                    // The path is root-relative and is not resolved through the application path,
                    // unlike Employee.Print. Form 9 and ID 3 give
                    // "/report/DisplayReport.aspx?@FormID=9&@ID=3&procName=usp_REPORT_HSN".
                    return "/report/DisplayReport.aspx?" + urlParameter;
                }
                else
                {
                    return "Error";
                }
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

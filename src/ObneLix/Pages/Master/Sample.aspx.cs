/*
 * Code-behind for the sample master screen: Page_Load sets the form id from the ID query value and
 * sends users without browse right to Default.aspx, while static page methods serve the client
 * script. Every page method returns null when UserSession.CheckSession fails. Save and delete also
 * return null when the authority from UserFormAuthority.OfReferrer lacks the add, modify or delete
 * right they need. Data goes through BLSample, and the name check and the name lookup hand
 * where-clause text to GlobalMethods. Caught exceptions are logged with WriteError, and their
 * message goes back to the client as the string result.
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
    public partial class Sample : PageBase
    {
        #region "Variable"
        private ScriptManager scriptManager;
        private int LoginID;
        private Masters.BusinessLogic.BLSample oBLSample = new Masters.BusinessLogic.BLSample();
        /// <summary>
        /// Sample id kept in ViewState across postbacks of this page; it reads as 0 when nothing is
        /// stored.
        /// </summary>
        private int SampleID
        {
            get
            {
                if (this.ViewState["SampleID"] != null)
                {
                    return Convert.ToInt32(this.ViewState["SampleID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                this.ViewState["SampleID"] = value;
            }
        }
        #endregion "Variable"

        #region "Page Methods"
        protected void Page_Load(object sender, EventArgs e)
        {
            this.scriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Sample");
            // ToString throws when the ID query value is missing, and Convert.ToInt16 throws for
            // text outside the Int16 range. FormID is set before CanBrowse is checked.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
        }


        #endregion "Page Methods"

        #region "Ajax Methods"
        /// <summary>
        /// Returns "1" when this sample name exists under an id other than ID, else "0". ID 0 with
        /// "Blood" builds SampleName='Blood' and SampleId&lt;&gt;0, which checks a new record
        /// against all saved rows. Quotes in the name are doubled for the SQL literal.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string CheckCodeExist(int ID, string Sample)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            if (GlobalMethods.CheckDuplicateCode("tbSample", "SampleName='" + Sample.Trim().Replace("'", "''") + @"' and SampleId<>" + ID))
                return "1";
            else
                return "0";
        }

        /// <summary>
        /// Looks up the id of a sample with IsDeleted=0 that has this trimmed name; an empty result
        /// comes back as "0".
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string GetSampleIDBySampleName(string Sample)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            String Val = GlobalMethods.GetColumnValue("tbSample", "SampleId", "IsDeleted=0 and SampleName='" + Sample.Trim().Replace("'", "''") + "'");
            if (Val == "")
                return "0";
            else
                return Val;
        }
        [System.Web.Services.WebMethod]
        public static List<Masters.BusinessObjects.BOSample> GetSampleList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            // The empty list made here is replaced by the result of GetObjectList(0).
            List<Masters.BusinessObjects.BOSample> List = new List<Masters.BusinessObjects.BOSample>();
            Masters.BusinessLogic.BLSample BO = new Masters.BusinessLogic.BLSample();
            List = BO.GetObjectList(0);


            return List;
        }

        /// <summary>
        /// Loads the sample, then sets CanModify from a UserFormAuthority for the current user and
        /// the form id after the last "=" in the referrer query. A query with no "=" makes
        /// LastIndexOf return -1, so Substring(0) keeps the whole query. If that text is not a
        /// number, Convert.ToInt16 throws and the already loaded oBO is returned after logging.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOSample GetSampleById(int SampleID)
        {

            if (!UserSession.CheckSession())
            {
                return null;
            }
            Masters.BusinessLogic.BLSample oBL = new Masters.BusinessLogic.BLSample();
            Masters.BusinessObjects.BOSample oBO = new Masters.BusinessObjects.BOSample();
            try
            {
                oBO = oBL.GetObject(SampleID);
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                oBO.CanModify = FormAuth.CanModify;
                return oBO;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);

                return oBO;
            }
        }

        [System.Web.Services.WebMethod]
        public static string SaveSample(Masters.BusinessObjects.BOSample obj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            try
            {
                Masters.BusinessLogic.BLSample oBL = new Masters.BusinessLogic.BLSample();
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                // SampleId 0 means a new sample and needs the add right; any other id needs the
                // modify right.
                if (obj.SampleId == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                    return null;
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oBL.SaveData(obj);
                // The save or update text depends on obj.SampleId as it reads after SaveData.
                if (obj.SampleId == 0)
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
        public static string Delete(int SampleID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            Masters.BusinessLogic.BLSample oBL = new Masters.BusinessLogic.BLSample();

            try
            {
                // A missing delete right returns null. A false result from Delete returns "FALSE",
                // and the success text is returned only when Delete returns true.
                if (!UserFormAuthority.OfReferrer().CanDelete)
                    return null;
                bool result = oBL.Delete(SampleID, GlobalProperties.UserLogin.UserID);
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
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID <= 0)
                    return "Error";
                // Clears any data an earlier report left under this session key before the report
                // URL is returned.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string path = HttpContext.Current.Request.UrlReferrer.Query;
                int i = path.LastIndexOf("=");
                string FormID = path.Substring(i + 1).ToString();
                string procName = "usp_REPORT_Sample";
                string Param1 = ID.ToString();

                string url = "@FormID=" + FormID + "&@ID=" + Param1 + "&procName=" + procName;

                // The handler is cast to Page so that ResolveClientUrl can turn the app-relative
                // report path into a client URL.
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
        /// Typed access to MasterPageMain; a master page of another type makes this cast throw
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
    }
}

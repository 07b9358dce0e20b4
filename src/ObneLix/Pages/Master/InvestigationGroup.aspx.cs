/*
 * Code-behind for a page that maintains test groups: on first load it checks browse rights and
 * fills the department dropdown, and all other work goes through static page methods called from
 * client script. Each web method first checks the user session and returns null if it has lapsed,
 * then hands off to BLTestGroup or GlobalMethods. Methods that save, delete or renumber read the
 * caller's rights for the referring page and return null when the right is missing. Most methods
 * log a caught exception and return its message as the result string.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ObneLix.MasterPages;
using Security.BusinessLogic.UserAccess;
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Web.Services;
using Security.BusinessLogic;


namespace ObneLix.Pages.Master
{
    public partial class InvestigationGroup : PageBase
    {
        ScriptManager scriptManager;
        BLTestGroup oBLObj = new BLTestGroup();
        int LoginID;
        public MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Kept in ViewState so the value survives postbacks; reads 0 when nothing has been stored
        /// yet. The static web methods below cannot reach it and take the group id as a parameter
        /// instead.
        /// </summary>
        private int GroupID
        {
            get
            {
                if (ViewState["GroupID"] != null)
                    return Convert.ToInt32(ViewState["GroupID"]);
                return Convert.ToInt32(0);

            }
            set { ViewState["GroupID"] = value; }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Investigation Group");
            // FormID comes from the ID query-string value and is set before the browse check runs.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            // Binding only on the first load lets postbacks keep the user's selected department
            // through ViewState.
            if (!IsPostBack) { BindAllCombobox(); }
        }

        private void BindAllCombobox()
        {
            // Reuses the web method, so a lapsed session returns null here and the dropdown binds
            // with no items.
            ddlDepartment.DataSource = BindComboBox("ddlDepartment");
            ddlDepartment.DataTextField = "DeptCode";
            ddlDepartment.DataValueField = "DeptId";
            ddlDepartment.DataBind();
        }

        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession())
                return null;

            // Only the department list is recognised; any other name returns null.
            if (BindFor == "ddlDepartment")
            {
                BODepartment it = new BODepartment();
                it.DeptId = 0;
                it.DeptCode = "--Select--";

                BLDepartment obj = new BLDepartment();
                BODepartmentList Listobj = new BODepartmentList();
                Listobj = obj.GetObjectList(1);
                // The placeholder with id 0 is put first, so "--Select--" shows by default and a
                // value of 0 means no department was chosen.
                Listobj.Insert(0, it);
                return Listobj;


            }
            return null;
        }

        [WebMethod]
        public static List<String> GetMaxSno()
        {
            if (!UserSession.CheckSession())

                return null;
            // The single value is wrapped in a one-element list for the client call.
            return new List<string>() { GlobalMethods.GetMaxNo("tbTestGroup", "GroupSNo", "").ToString() };
        }

        [WebMethod]
        public static List<BOTestGroup> GetTestGroupList()
        {
            if (!UserSession.CheckSession())

                return null;

            List<BOTestGroup> Listobj = new List<BOTestGroup>();
            BLTestGroup obj = new BLTestGroup();
            Listobj = obj.GetObjectList(0);
            return Listobj;
        }

        [WebMethod]
        public static BOTestList GetTestListByGroupId(int GroupID)
        {
            if (!UserSession.CheckSession())

                return null;

            BOTestList Listobj = new BOTestList();
            BLTestGroup obj = new BLTestGroup();
            Listobj = obj.GetTestListByGroupId(GroupID);
            return Listobj;
        }

        [WebMethod]
        public static BOTestGroup GetGroupById(int GroupID)
        {
            if (!UserSession.CheckSession())

                return null;

            BLTestGroup obj = new BLTestGroup();
            BOTestGroup it = new BOTestGroup();
            try
            {

                it = obj.GetObject(GroupID);

                // Takes the text after the last '=' in the referring page's query, so a referrer
                // query of "?ID=12" gives "12". Without a referrer the call throws, and the catch
                // block returns whatever object has been loaded so far.
                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority obFormAuth = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                // The modify right is sent with the record so the client can decide whether to
                // allow editing.
                it.CanModify = obFormAuth.CanModify;
                return it;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return it;
            }
        }

        [WebMethod]
        public static string SaveGroupTest(BOTestGroup obj)
        {
            if (!UserSession.CheckSession())

                return null;

            try
            {
                UserFormAuthority obFormAuth = UserFormAuthority.OfReferrer();
                // A GroupID of 0 marks a new record and needs the add right; any other id is an
                // update and needs the modify right.
                if (obj.GroupID == 0 ? !obFormAuth.CanAdd : !obFormAuth.CanModify)
                    return null;
                BLTestGroup BL = new BLTestGroup();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                BL.SaveData(obj);
                // The message is chosen from obj.GroupID as it stands after SaveData returns.
                if (obj.GroupID == 0)
                    return "Save Successfully";
                return "Update Successfully";

            }
            catch (Exception exc)
            {
                GlobalMethods.WriteError(exc.Message);
                return exc.Message;
            }
        }

        [WebMethod]
        public static string Delete(int GroupID)
        {
            if (!UserSession.CheckSession())

                return null;

            BLTestGroup obj = new BLTestGroup();

            try
            {
                if (!UserFormAuthority.OfReferrer().CanDelete)
                    return null;
                bool Result = obj.Delete(GroupID, GlobalProperties.UserLogin.UserID);
                // A false result from the business layer is reported as the literal "FALSE" rather
                // than as an exception.
                if (!Result)
                    return "FALSE";

                else
                    return "Delete Successfully";
            }
            catch (Exception exc)
            {
                GlobalMethods.WriteError(exc.Message);
                return exc.Message;
            }

        }

        [WebMethod]
        public static string GetGroupIDByGroupName(string GroupName)
        {
            if (!UserSession.CheckSession())

                return null;

            string GroupDocID = "";
            // Single quotes are doubled so the name stays inside the SQL string literal, so
            // "O'Neil" becomes "O''Neil". Deleted groups are excluded by the IsDeleted filter.
            GroupDocID = GlobalMethods.GetColumnValue("tbTestGroup", "GroupID", "IsDeleted=0 and Groupname='" + GroupName.Trim().Replace("'", "''") + "'");
            // An empty lookup becomes "0", the same id used for a new record.
            if (GroupDocID != "")
                return GroupDocID;
            else
                return "0";

        }

        [WebMethod]
        public static string CheckCodeExist(int ID, string GroupName)
        {
            if (!UserSession.CheckSession())

                return null;

            // The record's own ID is excluded, so saving an existing group under its current name
            // is not flagged as a duplicate. The result is "1" for a clash and "0" otherwise.
            if (GlobalMethods.CheckDuplicateCode("tbTestGroup", "Groupname='" + GroupName.Trim().Replace("'", "''") + "' and GroupID<>" + ID + ""))
                return "1";
            return "0";

        }
        [WebMethod]
        public static string UpdateTestSNo(int GroupID)
        {
            if (!UserSession.CheckSession())

                return null;

            BLTestGroup obj = new BLTestGroup();

            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                obj.UpdateTestSNo(GroupID, GlobalProperties.UserLogin.UserID);


                return "SNo. Updated Successfully";
            }
            catch (Exception exc)
            {
                GlobalMethods.WriteError(exc.Message);
                return exc.Message;
            }

        }

        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {

            if (!UserSession.CheckSession())

                return null;

            try
            {
                // Only department ids are resolved; any other ValueFor returns an empty string.
                if (ValueFor == "ddlDepartment")
                    return GlobalMethods.GetColumnValue("tbDepartment", "DeptCode", "DeptId=" + ValueID + "");

                return "";
            }

            catch (Exception exc)
            {
                GlobalMethods.WriteError(exc.Message);
                return exc.Message;
            }
        }
        [WebMethod]
        public static string Print(int ID)
        {
            if (!UserSession.CheckSession())

                return null;

            try
            {
                // Ids of zero or below return "Error" before any session data is touched.
                if (ID <= 0)
                { return "Error"; }

                // Clears report data left by an earlier report before the new report URL is built.
                HttpContext.Current.Session["dsReportData"] = null;
                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procname = "usp_REPORT_Group";
                string Para1 = ID.ToString();
                // With FormID "12" and ID 7 this gives
                // "@FormID=12&@ID=7&procName=usp_REPORT_Group".
                string urlToSend = "@FormID=" + FormID + "&@ID=" + Para1 + "&procName=" + procname + "";
                // The report path is resolved through the current handler, cast to a Page, so the
                // returned URL is relative to the client.
                string path = ((Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                return path + "?" + urlToSend;


            }
            catch (Exception exc)
            {
                GlobalMethods.WriteError(exc.Message);
                return exc.Message;
            }
        }      
        
    }
}

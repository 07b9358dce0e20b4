/*
 * Backs the employee profile page. Page_Load sets the title, reads the form number from the ID
 * query string and redirects users without browse rights. On the first request only, it fills four
 * drop-downs through BindComboBox, which is also exposed as a web method for the browser script.
 * The other static web methods check the session and then look up codes, list, load, save and
 * delete employees through BLEmployee and the shared GlobalMethods helpers. Rights are checked
 * against the form number taken from the referring page's query string. Print clears the session's
 * report data and returns a URL to DisplayReport.aspx carrying the report procedure and record id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using ObneLix.MasterPages;
using System.Web.Services;
using Security.BusinessLogic.UserAccess;



namespace ObneLix.Pages.Master
{
    public partial class Employee : PageBase
    {
        ScriptManager scriptManager;
        int LoginID;
        BLEmployee oBLEmployee = new BLEmployee();

        /// <summary>
        /// Kept in ViewState so it survives postbacks; it reads as 0 when nothing has been stored.
        /// </summary>
        private int EmployeeID
        {
            set { this.ViewState["EmployeeID"] = value; }
            get
            {
                if (this.ViewState["EmployeeID"] != null)
                    return Convert.ToInt32(this.ViewState["EmployeeID"]);
                else
                    return Convert.ToInt32(0);
            }
        }

        /// <summary>
        /// Shows or hides Save, Delete and Print from the rights of the given form, then redirects
        /// when browsing isn't allowed. FormID is assigned first because every FormAuthority check
        /// below is made for that form.
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
        {
            FormID = formid;
            //For add and save button. if user authority is no add.
            if (FormAuthority.CanAdd == false)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }

            if (FormAuthority.CanDelete == false) //For delete button. if user authority is no delete.
            {
                btnDelete.Visible = false;
            }
            else
            {
                btnDelete.Visible = true;
            }

            if (FormAuthority.CanPrint == false)
            {
                btnPrint.Visible = false;
            }
            else
            {
                btnPrint.Visible = true;
            }

            if (FormAuthority.CanBrowse == false)      //Authority of user for viewing the form
            {

                // This path is root-relative, whereas Page_Load resolves "~/Default.aspx" against
                // the application path.
                Response.Redirect("/Default.aspx");
            }
        }



        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            this.Master.SetPageTitle("Employee Profile");
            // The form number is set before FormAuthority is checked, since rights are held per
            // form.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());//fetching the form ID
            if (FormAuthority.CanBrowse == false) //Authority of user for viewing the form
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
            // The lists are bound only on the first request, so postbacks don't rebind them and
            // reset the user's selections.
            if (!IsPostBack)
            {
                BindAllCombobox();
            }
        }

        private void BindAllCombobox()
        {
            // Each list arrives from BindComboBox with a "--Select--" entry at the top. The text
            // and value field names set here must match properties of the objects in that list.
            ddlType.DataSource = BindComboBox("ddlType");
            ddlType.DataTextField = "FieldValue";
            ddlType.DataValueField = "MasterDetailID";
            ddlType.DataBind();

            ddlInitial.DataSource = BindComboBox("ddlInitial");
            ddlInitial.DataTextField = "InitialName";
            // For initials the value field is Gender, so the placeholder's value is the string "0"
            // rather than a numeric id.
            ddlInitial.DataValueField = "Gender";
            ddlInitial.DataBind();

            ddlDept.DataSource = BindComboBox("ddlDept");
            ddlDept.DataTextField = "DeptCode";
            ddlDept.DataValueField = "DeptId";
            ddlDept.DataBind();

            ddlArea.DataSource = BindComboBox("ddlArea");
            ddlArea.DataTextField = "FieldValue";
            ddlArea.DataValueField = "MasterDetailID";
            ddlArea.DataBind();
        }

        [System.Web.Services.WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false)
                return null;
            // Each branch inserts a placeholder at index 0 of the fetched list, with id 0, or
            // Gender "0" for initials. An unknown BindFor returns null, as does an expired
            // session.
            if (BindFor == "ddlType")
            {
                BOMasterDetail bo = new BOMasterDetail();
                bo.MasterDetailID = 0;
                bo.FieldValue = "--Select--";
                BOMasterDetailList Lst = GlobalMethods.GetMasterDetailList("Employee Type");
                Lst.Insert(0, bo);
                return Lst;
            }

            if (BindFor == "ddlInitial")
            {
                BOInitial bo = new BOInitial();
                bo.Gender = "0";
                bo.InitialName = "--Select--";
                BOInitialList Lst = new BOInitialList();
                Lst = GlobalMethods.GetInitialList();
                Lst.Insert(0, bo);
                return Lst;
            }
            if (BindFor == "ddlDept")
            {
                BODepartment bo = new BODepartment();
                bo.DeptId = 0;
                bo.DeptCode = "--Select--";
                BLDepartment objBLDepartment = new BLDepartment();

                BODepartmentList Lst = new BODepartmentList();
                Lst = objBLDepartment.GetObjectList(1);
                Lst.Insert(0, bo);
                return Lst;
            }

            if (BindFor == "ddlArea")
            {
                BOMasterDetail bo = new BOMasterDetail();
                bo.MasterDetailID = 0;
                bo.FieldValue = "--Select--";
                BOMasterDetailList Lst = GlobalMethods.GetMasterDetailList("Area");
                Lst.Insert(0, bo);
                return Lst;
            }
            return null;
        }
        #region WebMethod

        [System.Web.Services.WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            if (UserSession.CheckSession() == false)
                return null;

            // Returns "1" when another employee already has this code, otherwise "0". The code is
            // trimmed and its quotes are doubled for the SQL literal. EmpId<>ID skips the record
            // being edited, so for a new employee with ID 0 any match counts.
            if (GlobalMethods.CheckDuplicateCode("tbEmployee", "EmpCode='" + Code.Trim().Replace("'", "''") + "' and EmpId<>" + ID + ""))
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        [System.Web.Services.WebMethod]
        public static string GetEmployeeIDByCode(string Code)
        {
            if (UserSession.CheckSession() == false)
                return null;

            // Only rows not marked deleted are matched. An empty result from GetColumnValue is
            // turned into "0", so the caller gets "0" when no employee has the code.
            String ID = GlobalMethods.GetColumnValue("tbEmployee", "EmpId", "IsDeleted=0 and EmpCode='" + Code.Trim().Replace("'", "''") + "'");
            if (ID != "")
            {
                return ID;
            }
            else
            {
                return "0";
            }
        }

        [System.Web.Services.WebMethod]
        public static List<BOEmployee> GetEmployeeList()
        {
            if (UserSession.CheckSession() == false)
                return null;

            List<BOEmployee> lst = new List<BOEmployee>();
            BLEmployee oBLEmployee = new BLEmployee();
            try
            {
                // Called with 0 and an empty string. If it fails, the error is logged and the
                // empty list created above is returned.
                lst = oBLEmployee.GetObjectList(0, "");
                return lst;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return lst;
            }
        }

        [System.Web.Services.WebMethod]
        public static BOEmployee GetEmployeeById(int EmpID)
        {
            if (UserSession.CheckSession() == false)
                return null;

            BLEmployee oBLEmployee = new BLEmployee();
            BOEmployee oBOEmployee = new BOEmployee();
            try
            {
                oBOEmployee = oBLEmployee.GetObject(EmpID);
                // The form number is the text after the last '=' in the referrer's query, so
                // "...?ID=7" gives 7. The rights found for that form set CanModify on the returned
                // employee.
                string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(qryStr));
                oBOEmployee.CanModify = obj.CanModify;

                return oBOEmployee;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // Returns whatever the variable holds when the exception hits: the empty object if
                // loading failed, or the loaded employee without CanModify if the rights lookup
                // failed.
                return oBOEmployee;
            }
        }

        [System.Web.Services.WebMethod]
        public static string SaveEmployee(Masters.BusinessObjects.BOEmployee obj)
        {
            if (UserSession.CheckSession() == false)
                return null;

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // An EmpId of 0 is a new employee and needs add rights; any other id needs modify
                // rights. Null means the session or rights check failed. A zero id gets the save
                // text below and any other id the update text.
                if (obj.EmpId == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                BLEmployee BLObj = new BLEmployee();
                // The user id is stamped from the server-side login, not taken from the client.
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                BLObj.SaveData(obj);
                if (obj.EmpId == 0)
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
        public static string Delete(int EmployeeID)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLEmployee oBLEmployee = new BLEmployee();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // Without delete rights null is returned, the same reply as an expired session.
                // The current user's id is passed along with the record id.
                if (objAuthority.CanDelete == false)
                    return null;
                oBLEmployee.Delete(EmployeeID, GlobalProperties.UserLogin.UserID);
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
                // Only a positive id produces a URL; zero or a negative id returns the string
                // "Error".
                if (ID > 0)
                {
                    //Empty the existing report data table
                    System.Web.HttpContext.Current.Session["dsReportData"] = null;

                    //FormID of the calling form, taken from the referrer's query string
                    string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                    
                    // The form number above comes from the text after the last '=' in the
                    // referrer's query.
                    string procName = "usp_REPORT_Employee";//Report procedure name

                    // With form number 12 and ID 5 this gives
                    // "@FormID=12&@ID=5&procName=usp_REPORT_Employee"; the parameter names keep
                    // their @ signs.
                    string urlParameter = "@FormID=" + qryStr + "&@ID=" + ID.ToString() + "&procName=" + procName;

                    // The current handler is cast to Page so that "~/report/DisplayReport.aspx" is
                    // resolved against the application root. This keeps the URL correct when the
                    // site runs under a virtual directory.
                    string baseurl = ((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                    string url = baseurl + "?" + urlParameter;
                    return url;

                }
                else
                {
                    return "Error";
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // The exception text is returned in place of a URL, so the caller must tell it
                // apart from a URL and from "Error".
                return ex.Message;
            }
        
        }
        #endregion

    }
}

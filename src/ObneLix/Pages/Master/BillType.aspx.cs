/*
 * Backs a bill type master page whose client calls static web methods to list, read, save, delete,
 * print and check bill types for duplicate names. Page_Load checks browse rights and, on first
 * load, puts the user's financial-year tag in a hidden field for the client script. The save,
 * delete and detail methods look up the user's rights on the form from the request's referrer. Add
 * and modify rights are told apart by whether the incoming ID is 0. Print does no database work;
 * it returns a report URL for the client to open.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Common;
namespace ObneLix.Pages.Master
{
    public partial class BillType : PageBase
    {
        #region Feilds
        /// <summary>
        /// Taken from the master page on each load.
        /// </summary>
        ScriptManager ScriptManager;
        /// <summary>
        /// Instance business object; the static methods create their own.
        /// </summary>
        BLBillType oblObj = new BLBillType();
        #endregion

        #region Propertys
        /// <summary>
        /// Bill type kept in ViewState; reads as 0 when unset.
        /// </summary>
        int BillTypeID
        {
            get
            {
                if (ViewState["BillTypeId"] != null)
                {
                    return Convert.ToInt32(ViewState["BillTypeId"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["BillTypeId"] = value;
            }
        }

        /// <summary>
        /// Logged-in user ID kept in ViewState, refreshed on every load.
        /// </summary>
        int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(ViewState["LoginID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }

        /// <summary>
        /// Financial-year tag kept in ViewState; reads as an empty string when unset.
        /// </summary>
        string FYearTag
        {
            get
            {
                if (ViewState["FYearTag"] != null)
                {
                    return ViewState["FYearTag"].ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                ViewState["FYearTag"] = value;
            }
        }
        #endregion

        #region events
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Bill Type");
            Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // Rights are resolved for the form named by the "ID" query value before the browse
            // check.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
            // The tag is read only on first load; postbacks keep the ViewState copy.
            if (!IsPostBack)
            {
                // The hidden field mirrors the tag so the client script can read it.
                FYearTag = GlobalProperties.UserLogin.FYearTag;
                hdfFYTag.Value = FYearTag;
            }
        }
        #endregion

        #region Feilds
        public ObneLix.MasterPages.MasterPageMain Master { get { return ((ObneLix.MasterPages.MasterPageMain)base.Master); } }
        #endregion

        #region Fuction
        /// <summary>
        /// The business layer is asked for the list with argument 0. On an exception the error is
        /// logged and an empty list is returned instead of an error.
        /// </summary>
        [WebMethod]
        public static List<BOBillType> GetBillTypeList()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLBillType ObjBLRecpt = new BLBillType();
            List<BOBillType> objList = new List<BOBillType>();
            try
            {
                // The 0 is passed as it stands to GetObjectList.
                objList = ObjBLRecpt.GetObjectList(0);
                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }
        }

        /// <summary>
        /// BillTypeId 0 means a new record and needs add rights; any other value is an update and
        /// needs modify rights. Missing rights give null, and an exception returns its message to
        /// the client.
        /// </summary>
        [WebMethod]
        public static string SaveBill(BOBillType obj)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (obj.BillTypeId == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                    return null;
                BLBillType BLObj = new BLBillType();
                // The saving user is taken from the server session and replaces any LoginID the
                // client sent.
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                BLObj.SaveData(obj);
                // The ID is read after SaveData, so the wording depends on whether SaveData
                // changes BillTypeId on the object.
                if (obj.BillTypeId == 0)
                {
                    return "Save Successfully";
                }
                return "Update Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Loads one bill type and marks whether the user may modify it on the referring form, so
        /// the client can enable or disable editing.
        /// </summary>
        [WebMethod]
        public static BOBillType GetBillDetail(int ID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BOBillType objRecpt = new BOBillType();
            BLBillType ObjBLRecpt = new BLBillType();
            try
            {
                objRecpt = ObjBLRecpt.GetObject(ID);
                // The form ID is the text after the last '=' in the referrer's query. For example,
                // "?ID=42" gives "42". Anything that is not a number fails in Convert.ToInt16, is
                // logged, and returns the record without the rights set.
                string Cfrm = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(Cfrm));
                objRecpt.CanModify = FormAuth.CanModify;
                return objRecpt;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objRecpt;
            }
        }

        [WebMethod]
        public static string Delete(int ID)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLBillType ObjBLRecpt = new BLBillType();
            try
            {
                // Only users with delete rights on the referring form may delete; others get null.
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!FormAuth.CanDelete)
                    return null;
                ObjBLRecpt.Delete(ID, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static string Print(int ID)
        {
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                // Clears any report data left in session by an earlier report before the viewer
                // opens.
                HttpContext.Current.Session["dsReportData"] = null;
                string Cfrm = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName, parameter;
                procName = "usp_REPORT_BillType";
                parameter = ID.ToString();
                string MainParam = "@FormID=" + Cfrm + "&@ID=" + parameter + "&procName=" + procName;
                // The URL is resolved through the current handler cast to a Page, since a static
                // method has no page instance of its own.
                string strUrl = ((Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                string fullurl = (strUrl + "?" + MainParam);
                return fullurl;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Returns "1" when another bill type already uses the trimmed name, and "0" otherwise.
        /// </summary>
        [WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            // Single quotes are doubled so the name stays inside its quoted literal. The
            // BillTypeId condition leaves out the record being edited, so saving it under its own
            // name is not counted as a duplicate.
            if (GlobalMethods.CheckDuplicateCode("tbBillType", "BillName='" + Code.Trim().Replace("'", "''") + "' and BillTypeId<>" + ID))
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }
        #endregion
    }
}

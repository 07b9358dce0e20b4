/*
 * Serves an IPD head-setting master screen. The page load sets the title, reads the form number
 * from the ID query value, sends users without browse rights to the default page, and fills three
 * drop-downs on the first request only. All other work is done by static web methods called from
 * client script, and most of them return null at once when the session check fails. They check
 * tbHeadSetting for duplicates, supply the next serial number, read, save and delete records, and
 * build a report link. Add, modify and delete rights come from the form authority of the referring
 * page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Data.SqlClient;
using Security.BusinessLogic.UserAccess;
using System.Web.Services;
namespace ObneLix.Pages.Master
{
    public class IPDHeadSetting : PageBase
    {
        protected DropDownList ddlMainHead;
        protected DropDownList ddlHeadType;
        protected HiddenField hdfHeadSettingID;
        protected TextBox txtSNo;
        protected TextBox txtHead;
        protected TextBox txtCaption;
        protected DropDownList ddlHeadTable;
        protected TextBox txtDPer;
        protected TextBox txtDValue;
        protected TextBox txtHPer;
        protected TextBox txtHValue;
        protected TextBox txtRate;
        protected CheckBox chkShow;
        protected CheckBox chkShowOnWard;
        protected CheckBox chkAuto;
        protected TextBox txtATime;
        protected CheckBox chkLock;
        protected CheckBox chkMain;
        protected Button btnCLose;

        /// <summary>
        /// Record id kept in view state so it survives postbacks; it reads as 0 until a value is
        /// stored.
        /// </summary>
        int HeadSettingID
        {
            get
            {
                if (this.ViewState["HeadSettingID"] != null)
                    return Convert.ToInt32(this.ViewState["HeadSettingID"]);
                else
                    return Convert.ToInt32(0);
            }
            set { this.ViewState["HeadSettingID"] = value; }
        }


        public ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }
        BLCompliment oBLCompliment = new BLCompliment();
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {

            Master.SetPageTitle("IPD Head Setting");
            // Must run before the FormAuthority check below, which depends on FormID; a request
            // without an ID query value throws here.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            // Drop-downs are bound only on the first request. On postbacks their items come back
            // from view state, and binding again would reset the user's selection.
            if (!IsPostBack)
            {
                BindAllCombobox();
            }
        }

        #endregion
        #region User Defind Function
      
        private void BindAllCombobox()
        {
            // Each list uses ComboItem for both text and value, so the selected value is the text
            // itself, including the leading --Select-- entry.
            ddlMainHead.DataSource = BindComboBox("ddlMainHead");
            ddlMainHead.DataTextField = "ComboItem";
            ddlMainHead.DataValueField = "ComboItem";
            ddlMainHead.DataBind();

            ddlHeadTable.DataSource = BindComboBox("ddlHeadTable");
            ddlHeadTable.DataTextField = "ComboItem";
            ddlHeadTable.DataValueField = "ComboItem";
            ddlHeadTable.DataBind();

            ddlHeadType.DataSource = BindComboBox("ddlHeadType");
            ddlHeadType.DataTextField = "ComboItem";
            ddlHeadType.DataValueField = "ComboItem";
            ddlHeadType.DataBind();

        }
        [WebMethod]
        public static string CheckSnoexists(int ID, string HeadSNO)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // Single quotes are doubled before HeadSNO goes into the filter, and HeadSettingID<>ID
            // leaves out the record being edited; with ID 0 every stored row counts. The result is
            // the string True or False, not a bool.
            if (GlobalMethods.CheckDuplicateCode("tbHeadSetting", "HeadSNO='" + HeadSNO.Trim().Replace("'", "''") + "' and HeadSettingID<>" + ID + ""))
                return "True";
            else
                return "False";
        }
        [WebMethod]
        public static string checkMain(int ID, string HeadTable)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // Follows the same pattern as CheckSnoexists but tests HeadTable: True means another
            // record already uses that table.
            if (GlobalMethods.CheckDuplicateCode("tbHeadSetting", "HeadTable='" + HeadTable.Trim().Replace("'", "''") + "' and HeadSettingID<>" + ID + ""))
                return "True";
            else
                return "False";
        }
        [WebMethod]
        public static string CheckHeadAccType(int ID, string Head, string HeadType)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // A clash needs both Head and HeadType to match another record, and the answer is 1 or
            // 0, unlike the True/False of the two checks above.
            if (GlobalMethods.CheckDuplicateCode("tbHeadSetting", "Head='" + Head.Trim().Replace("'", "''") + "' and HeadType='" + HeadType.Trim().Replace("'", "''") + "' and HeadSettingID<>" + ID + ""))
                return "1";
            else
                return "0";
        }
        /// <summary>
        /// Also called on the server from BindAllCombobox. Each branch puts a --Select-- entry at
        /// index 0 of the named combo group's list, and an unknown BindFor gives null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            if (BindFor == "ddlMainHead")
            {
                BOComboDetails oBO = new BOComboDetails();
                oBO.ComboItem = "0";
                oBO.ComboItem = "--Select--";
                BOComboDetailsList BoList = GlobalMethods.GetComboItemList("HeadSettingMainHead");
                BoList.Insert(0, oBO);
                return BoList;
            }
            else if (BindFor == "ddlHeadType")
            {
                BOComboDetails oBO = new BOComboDetails();
                oBO.ComboItem = "0";
                oBO.ComboItem = "--Select--";
                BOComboDetailsList BoList = GlobalMethods.GetComboItemList("HeadSettingHeadType");
                BoList.Insert(0, oBO);
                return BoList;
            }
            else if (BindFor == "ddlHeadTable")
            {
                BOComboDetails oBO = new BOComboDetails();
                oBO.ComboItem = "0";
                oBO.ComboItem = "--Select--";
                BOComboDetailsList BoList = GlobalMethods.GetComboItemList("HeadTable");
                BoList.Insert(0, oBO);
                return BoList;
            }

            return null;
        }
      
    
        [WebMethod]
        public static List<string> GetMaxSno()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // The single maximum serial number is wrapped in a one-element list of strings for the
            // client.
            List<string> maxNolist = new List<string>
                                         {
                                             GlobalMethods.GetMaxNo("tbHeadSetting", "HeadSNO","").ToString()
                                         };
            return maxNolist;
        }
        [WebMethod]
        public static List<BOHeadSetting> GetHeadSettingList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;

            List<BOHeadSetting> oList = new List<BOHeadSetting>();
            BLHeadSetting oBLHeadSetting = new BLHeadSetting();

            // The business layer's list is returned as is, with no per-row rights added here.
            oList = oBLHeadSetting.GetObjectList(0);

            return oList;
        }
        [WebMethod]
        public static BOHeadSetting GetHeadSettingById(int HeadSettingID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLHeadSetting oBLConsumption = new BLHeadSetting();
            BOHeadSetting oBO = new BOHeadSetting();
            try
            {
                oBO = oBLConsumption.GetObject(HeadSettingID);
                // Takes the text after the last = in the referring page's query as the form
                // number, so ?ID=42 gives 42. CanModify is then set from that form's rights so the
                // client can lock editing. Any failure, such as a missing referrer, is logged, and
                // the record is returned without CanModify set here.
                string strQueryString = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority oFormAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(strQueryString));
                oBO.CanModify = oFormAuthority.CanModify;
                return oBO;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBO;
            }

        }

        [WebMethod]
        public static string SaveIPDHeadSetting(BOHeadSetting obj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                // HeadSettingID 0 marks a new record and needs add rights; any other id is an
                // update and needs modify rights. Without the right the caller gets null.
                if (obj.HeadSettingID == 0 ? !oFormAuthority.CanAdd : !oFormAuthority.CanModify) return null;
                BLHeadSetting oBL = new BLHeadSetting();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                oBL.SaveData(obj);
                // The message is chosen from obj.HeadSettingID as it stands after SaveData: Save
                // for 0, Update otherwise. Errors return the exception text instead.
                if (obj.HeadSettingID == 0)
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
        public static string Delete(int HeadSettingID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLHeadSetting oBLHeadSetting = new BLHeadSetting();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                if (!oFormAuthority.CanDelete) return null;
                // A false result from the business layer comes back as the string FALSE, which is
                // distinct from the null returned for missing rights.
                bool bo = oBLHeadSetting.Delete(HeadSettingID, GlobalProperties.UserLogin.UserID);
                if (bo == false)
                {
                    return "FALSE";
                }
                else
                {
                    return "Delete Successfully";
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static String Print(int ID)
        {
            try
            {
                // Ids of 0 or less get the string Error instead of a link.
                if (ID <= 0)
                {
                    return "Error";
                }
                else
                {
                    // Clears any report data left in session before a new report is requested.
                    HttpContext.Current.Session["dsReportData"] = null;
                    string QueryString = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();


                    String ProcedureName = "usp_REPORT_IPDHeadSetting";

                    String Param1 = ID.ToString();

                    // For form 42 and ID 7 this gives
                    // @FormID=42&@ID=7&procName=usp_REPORT_IPDHeadSetting. The app-relative page
                    // path is resolved through the current handler.
                    string param = "@FormID=" + QueryString + "&@ID=" + Param1 + "&procName=" + ProcedureName;
                    string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                    return url + "?" + param;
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

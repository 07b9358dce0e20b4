/*
 * Serves the refund entry page. On first load it checks browse rights, stores the form ID in
 * session, fills the drop-down lists and shows the next refund number for today's date. The page
 * script then calls the static web methods to list patients, departments and refunds, load one
 * record, save, cancel or build a print link. Every web method except PrintRefund first checks the
 * user session and returns null if it has ended. SaveDetails and CancelRefund rebuild the user's
 * rights from the form ID that Page_Load put in session, so they refuse the action until the page
 * has been loaded in the same session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Security.BusinessLogic;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Collections.Generic;
using System.Web.Services;


namespace ObneLix.Pages.Transaction
{
    public partial class Refund : PageBase
    {
        public MasterPages.MasterPageMain Master { get { return (MasterPages.MasterPageMain)base.Master; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The form ID comes from the "ID" query value, so the page must be opened with a
            // numeric ID; Convert.ToInt16 throws on text or on values outside -32768 to 32767.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            // Users without browse rights are sent to the home page; Response.Redirect ends the
            // request, so the lines below do not run for them.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            // The static web methods have no page instance, so they read this session value to
            // rebuild the user's rights for this form.
            Session["RefundFormID"] = FormID;

            if (!IsPostBack)
            {
                // This is the same dd/MM/yyyy format that SaveDetails parses RefundDate with.
                txtDate.Text = DateTime.Now.ToString("dd/MM/yyyy");

                BindAllCombobox();

                //Get Max No
                List<string> msg = GetMaxRefundNo(txtDate.Text);
                // The next refund number is the single entry of the list returned for the
                // displayed date.
                txtRefundNo.Text = msg[0];


            }
        }

        /// <summary>
        /// Returns null when no form ID has been stored in this session; both callers treat null as
        /// having no permission.
        /// </summary>
        private static Security.BusinessLogic.UserAccess.UserFormAuthority GetRefundFormAuthority()
        {
            object id = HttpContext.Current.Session["RefundFormID"];
            if (id == null) return null;
            return new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(id));
        }

        /// <summary>
        /// Every list gets a "--Select--" item first from BindComboBox. Pay mode uses the item text
        /// as its value, so the FindByValue calls below match on the displayed words.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlEntryMode.DataSource = BindComboBox("ddlEntryMode");
            ddlEntryMode.DataTextField = "ComboItem";
            ddlEntryMode.DataValueField = "SortID";
            ddlEntryMode.DataBind();

            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            ddlPayMode.DataValueField = "ComboItem";
            ddlPayMode.DataBind();

            //Remove Credit & Free to pay mode combo
            ListItem li = ddlPayMode.Items.FindByValue("Credit");
            if (li != null) { ddlPayMode.Items.Remove(li); }

            li = ddlPayMode.Items.FindByValue("Free");
            if (li != null) { ddlPayMode.Items.Remove(li); }

            ddlReason.DataSource = BindComboBox("ddlReason");
            ddlReason.DataTextField = "FieldValue";
            ddlReason.DataValueField = "FieldValue";
            ddlReason.DataBind();

            ddlRefundBy.DataSource = BindComboBox("ddlRefundBy");
            ddlRefundBy.DataTextField = "FieldValue";
            ddlRefundBy.DataValueField = "FieldValue";
            ddlRefundBy.DataBind();

            ddlAuthority.DataSource = BindComboBox("ddlAuthority");
            ddlAuthority.DataTextField = "FieldValue";
            ddlAuthority.DataValueField = "FieldValue";
            ddlAuthority.DataBind();

            // The department value is DeptId, which SaveDetails later uses to look up the
            // department's BillTypeID.
            ddlDept.DataSource = BindComboBox("ddlDept");
            ddlDept.DataTextField = "DeptCode";
            ddlDept.DataValueField = "DeptId";
            ddlDept.DataBind();
        }



        /// <summary>
        /// Chooses the data source by control name and returns null for an unknown name or an ended
        /// session. Each list comes from a GlobalMethods or department lookup, with a placeholder
        /// inserted at index 0 so it shows first.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            object obj = null;

            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return obj;
            #endregion

            if (BindFor == "ddlPayMode")
            {
                BOComboDetails objall = new BOComboDetails();
                objall.ComboItem = "0";
                objall.ComboItem = "--Select--";
                BOComboDetailsList objList = new BOComboDetailsList();
                objList = GlobalMethods.GetComboItemList("Paymode");
                objList.Insert(0, objall);
                return objList;
            }

            if (BindFor == "ddlEntryMode")
            {
                BOComboDetails objall = new BOComboDetails();
                objall.SortId = 0;
                objall.ComboItem = "--Select--";
                BOComboDetailsList objList = new BOComboDetailsList();
                objList = GlobalMethods.GetComboItemList("RegType");
                objList.Insert(0, objall);
                return objList;
            }

            // The three master-detail lists share one placeholder with ID 0 and differ only in the
            // master key passed: Reason, RefundBy or ApprovedBy.
            if (BindFor == "ddlReason" || BindFor == "ddlRefundBy" || BindFor == "ddlAuthority")
            {
                BOMasterDetail objall = new BOMasterDetail();
                objall.MasterDetailID = 0;
                objall.FieldValue = "--Select--";

                BOMasterDetailList objList = new BOMasterDetailList();
                if (BindFor == "ddlReason")
                {
                    objList = GlobalMethods.GetMasterDetailList("Reason");
                }
                else if (BindFor == "ddlRefundBy")
                {
                    objList = GlobalMethods.GetMasterDetailList("RefundBy");
                }
                else if (BindFor == "ddlAuthority")
                {
                    objList = GlobalMethods.GetMasterDetailList("ApprovedBy");
                }

                objList.Insert(0, objall);
                return objList;
            }

            if (BindFor == "ddlDept")
            {
                BODepartment objall = new BODepartment();
                objall.DeptId = 0;
                objall.DeptCode = "--Select--";
                BLDepartment objBLBank = new BLDepartment();
                BODepartmentList objBankList = new BODepartmentList();

                objBankList = objBLBank.GetObjectList(1);
                objBankList.Insert(0, objall);
                return objBankList;
            }

            return null;
        }

        /// <summary>
        /// Asks GlobalMethods.GetMaxSNo for the next "RefundNO" serial for the given date and the
        /// login's SessionID, and wraps it in a one-item list for the page script.
        /// </summary>
        [WebMethod]
        public static List<string> GetMaxRefundNo(string Date)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            List<string> t = new List<string>();

            string AI = GlobalMethods.GetMaxSNo("RefundNO", Date, GlobalProperties.UserLogin.SessionID);

            t.Add(AI.ToString());
            return t;
        }

        /// <summary>
        /// On an error the message is logged and the empty list created above is returned instead
        /// of an exception.
        /// </summary>
        [WebMethod]
        public static List<BOReceipt> GetDepartmentList(string EntryMode)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            BLReceipt objBLObj = new BLReceipt();
            List<BOReceipt> objList = new List<BOReceipt>();

            try
            {
                objList = objBLObj.GetDepartmentList(EntryMode);
                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }
        }

        /// <summary>
        /// Returns the patients for an entry mode between two dates; errors are logged and an empty
        /// list is returned.
        /// </summary>
        [WebMethod]
        public static List<BORefund> GetPatientList(string EntryMode, string FDate, string TDate)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            BLRefund objBLObj = new BLRefund();
            List<BORefund> objList = new List<BORefund>();

            try
            {
                objList = objBLObj.GetPatientList(EntryMode, FDate, TDate);
                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }
        }

        /// <summary>
        /// Same pattern as GetPatientList, with the department ID added as a filter.
        /// </summary>
        [WebMethod]
        public static List<BORefund> GetRefundList(string EntryMode, string FDate, string TDate, int DeptID)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            BLRefund objBLObj = new BLRefund();
            List<BORefund> objList = new List<BORefund>();

            try
            {
                objList = objBLObj.GetRefundList(EntryMode, FDate, TDate, DeptID);
                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }
        }

        /// <summary>
        /// On an error the logged call returns a new empty BORefund rather than null.
        /// </summary>
        [WebMethod]
        public static BORefund GetPatientById(string EntryMode, int RegID)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            BLRefund objBLObj = new BLRefund();
            BORefund objList = new BORefund();

            try
            {
                objList = objBLObj.GetPatient(EntryMode, RegID);
                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }
        }

        /// <summary>
        /// Answers with a message string instead of throwing. A RefundID of 0 means a new refund
        /// and needs add rights; any other value needs modify rights.
        /// </summary>
        [WebMethod]
        public static string SaveDetails(BORefund obj)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            Security.BusinessLogic.UserAccess.UserFormAuthority SaveAuth = GetRefundFormAuthority();
            if (SaveAuth == null || (obj.RefundID == 0 ? !SaveAuth.CanAdd : !SaveAuth.CanModify))
                return "You do not have permission to perform this action";

            try
            {
                // The department's BillTypeID is read once and used both for the back-date check
                // and as the value stored on the record.
                int DeptType = Convert.ToInt32(GlobalMethods.GetColumnValue("tbDepartment", "BillTypeID", "DeptID=" + obj.DeptID));

                // Only new refunds go through the back-date check. RefundDate must be dd/MM/yyyy
                // or ParseExact throws and its message becomes the reply; a non-empty message from
                // BackDateCheck is returned and nothing is saved.
                if (obj.RefundID == 0)
                {
                    BOResultMsg objmsg = new BOResultMsg();
                    string msg = GlobalMethods.BackDateCheck("REFUND", DeptType, DateTime.ParseExact(obj.RefundDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (msg.Trim() != "")
                    {
                        objmsg.MsgID = 0; objmsg.Msg = msg;
                        return objmsg.Msg;
                    }
                }

                BLRefund objBLObj = new BLRefund();

                // Session and login are set here on the server after the rights checks.
                obj.SessionID = GlobalProperties.UserLogin.SessionID;
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                obj.BillTypeID = DeptType;
                objBLObj.SaveData(obj);

                return "Save Successfully";

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }

        /// <summary>
        /// Loads the record, then sets CanModify from the form ID taken from the referring page's
        /// query, the text after its last "="; for example a referrer ending in "?ID=42" gives 42.
        /// If there is no referrer or the ID is not numeric, the error is logged and the record is
        /// returned without CanModify being set here.
        /// </summary>
        [WebMethod]
        public static BORefund GetRefundById(string EntryMode, int RefundID)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            BLRefund objBLObj = new BLRefund();
            BORefund objList = new BORefund();

            try
            {
                objList = objBLObj.GetRefundById(EntryMode, RefundID);

                string ID = HttpContext.Current.Request.UrlReferrer.Query.Substring(
                    HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();

                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(ID));
                objList.CanModify = FormAuth.CanModify;

                return objList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objList;
            }

        }

        /// <summary>
        /// Cancelling requires modify rights; the remark and the current user ID are passed to
        /// BLRefund.CancelRefund.
        /// </summary>
        [WebMethod]
        public static string CancelRefund(int RefundID, string Remark)
        {
            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            Security.BusinessLogic.UserAccess.UserFormAuthority CancelAuth = GetRefundFormAuthority();
            if (CancelAuth == null || !CancelAuth.CanModify)
                return "You do not have permission to perform this action";

            BLRefund objBLObj = new BLRefund();
            try
            {
                objBLObj.CancelRefund(RefundID, Remark, GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }

        [WebMethod]
        public static string PrintRefund(int ID, int EntryMode)
        {

            try
            {
                if (ID <= 0)
                { return "Error"; }

                HttpContext.Current.Session["dsReportData"] = null;

                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(
                    HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();

                string procName = "usp_REPORT_Refund";
                string IDValue = ID.ToString();

                string strPara = "@FormID=" + FormID + "&@ID=" + IDValue + "&EntryMode=" + EntryMode + "&procName=" + procName;
                string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");

                return url + "?" + strPara;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
    }
}

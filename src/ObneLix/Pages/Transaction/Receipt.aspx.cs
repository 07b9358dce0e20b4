/*
 * Runs the receipt form. The first load binds the pay mode, entry mode and receipt type drop-downs
 * and sets today's date. The static page methods let the browser look up departments, patients and
 * receipts, fetch the next receipt number, save, cancel and get a print link. Each page method
 * returns null when the session check fails. The department drives numbering: its BillTypeID,
 * looked up by DeptID, is used for the receipt number, for the back-date check and on the saved
 * record. Save and cancel rights come from the referring page; the by-id lookups and Print take
 * the form id from the text after the last '=' in the referrer's query.
 */
using System;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.Adapters;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;

namespace ObneLix.Pages.Transaction
{
    public partial class Receipt : PageBase
    {
        /// <summary>
        /// Taken from the master page on each load.
        /// </summary>
        private System.Web.UI.ScriptManager ScriptManager;

        #region [ Page Properties ]
        /// <summary>
        /// User id kept in view state across postbacks; it reads 0 until it has been set.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }
        #endregion

        #region [ Page Event ]
        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Receipt");
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // Unlike the patient form, the ID value is converted directly: a missing ID throws on
            // ToString, a non-numeric one throws in Convert.ToInt16, and neither case redirects.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            // Lists are bound and the date set only on the first request; postbacks do not rebind
            // them.
            if (!Page.IsPostBack)
            {
                BindComboBox();
                // Uses the web server clock in dd/MM/yyyy, the same layout SaveDetails parses for
                // ReceiptDate.
                txtDate.Text = System.DateTime.Now.ToString("dd/MM/yyyy");
            }
        }
        #endregion

        #region User Method
        /// <summary>
        /// Binds the first-load lists on the server by calling the static page method of the same
        /// name, keyed by each drop-down's id.
        /// </summary>
        private void BindComboBox()
        {
            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            ddlPayMode.DataValueField = "ComboItem";
            ddlPayMode.DataBind();
            // Credit is removed from the pay modes on this form; if no item has the value
            // "Credit", the list stays as bound.
            ListItem lt = ddlPayMode.Items.FindByValue("Credit");
            if (lt != null)
            {
                ddlPayMode.Items.Remove(lt);
            }

            // Entry modes use SortID as their value, so the selected value is numeric text;
            // SaveDetails later converts EntryMode to int.
            ddlEntryMode.DataSource = BindComboBox("ddlEntryMode");
            ddlEntryMode.DataTextField = "ComboItem";
            ddlEntryMode.DataValueField = "SortID";
            ddlEntryMode.DataBind();

            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            List<Masters.BusinessObjects.BOReceipt> Dlist = new List<Masters.BusinessObjects.BOReceipt>();
            // Departments are fetched for the entry mode selected right after binding, which is
            // the first item, the "--Select--" placeholder.
            Dlist = oBLObj.GetDepartmentList(ddlEntryMode.SelectedValue.ToString());
            ddlDept.DataSource = Dlist;

            ddlReceiptType.DataSource = BindComboBox("ddlReceiptType");
            ddlReceiptType.DataTextField = "ComboItem";
            ddlReceiptType.DataValueField = "SortID";
            ddlReceiptType.DataBind();
        }
        #endregion

        #region [ WebMethod ]
        /// <summary>
        /// Uses the same placeholder pattern as the patient form: SortId 0 for combo lists and
        /// MasterDetailID 0 for master-detail lists. ddlPayMode gets no placeholder, and an unknown
        /// name returns null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            if (BindFor == "ddlReceiptType")
            {
                Masters.BusinessObjects.BOComboDetails oBOMasterDetail = new Masters.BusinessObjects.BOComboDetails();
                oBOMasterDetail.SortId = 0;
                oBOMasterDetail.ComboItem = "--Select--";
                Masters.BusinessObjects.BOComboDetailsList oBOMasterDetailList = Common.GlobalMethods.GetComboItemList("ReceiptType");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if ((BindFor == "ddlDisByID"))
            {
                Masters.BusinessObjects.BOMasterDetail oBOMasterDetail = new Masters.BusinessObjects.BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList oBOMasterDetailList = Common.GlobalMethods.GetMasterDetailList("DiscountBy");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if ((BindFor == "ddlBank"))
            {
                Masters.BusinessObjects.BOMasterDetail oBOMasterDetail = new Masters.BusinessObjects.BOMasterDetail();
                oBOMasterDetail.MasterDetailID = 0;
                oBOMasterDetail.FieldValue = "--Select--";
                Masters.BusinessObjects.BOMasterDetailList oBOMasterDetailList = Common.GlobalMethods.GetMasterDetailList("Bank");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            else if ((BindFor == "ddlPayMode"))
            {
                // With no placeholder, the first pay mode in the list is selected by default.
                Masters.BusinessObjects.BOComboDetailsList oBOComboDetailsList = Common.GlobalMethods.GetComboItemList("Paymode");

                return oBOComboDetailsList;
            }
            else if (BindFor == "ddlEntryMode")
            {
                Masters.BusinessObjects.BOComboDetails oBOMasterDetail = new Masters.BusinessObjects.BOComboDetails();
                oBOMasterDetail.SortId = 0;
                oBOMasterDetail.ComboItem = "--Select--";
                // Entry modes reuse the "RegType" combo list that the patient form uses for
                // registration types.
                Masters.BusinessObjects.BOComboDetailsList oBOMasterDetailList = Common.GlobalMethods.GetComboItemList("RegType");
                oBOMasterDetailList.Insert(0, oBOMasterDetail);
                return oBOMasterDetailList;
            }
            return null;
        }

        /// <summary>
        /// Returns the display text for a master-detail id when ValueFor is ddlDisByID or ddlBank;
        /// any other ValueFor gives an empty string. An exception returns its message in place of
        /// the text.
        /// </summary>
        [WebMethod]
        public static string GetComboTextById(string ValueFor, int ValueID)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            try
            {
                if (ValueFor == "ddlDisByID")
                {
                    // The filter is built from the int id; for example, ValueID 7 gives
                    // "MasterDetailID=7".
                    return Common.GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                else if (ValueFor == "ddlBank")
                {
                    return Common.GlobalMethods.GetColumnValue("tbMasterDetail", "FieldValue", "MasterDetailID=" + ValueID);
                }
                return "";
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return err.Message;
            }
        }

        /// <summary>
        /// Returns the departments for an entry mode; on error it logs and returns the empty list.
        /// </summary>
        [WebMethod]
        public static List<Masters.BusinessObjects.BOReceipt> GetDepartmentList(string EntryMode)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            List<Masters.BusinessObjects.BOReceipt> Alist = new List<Masters.BusinessObjects.BOReceipt>();
            try
            {
                Alist = oBLObj.GetDepartmentList(EntryMode);
                return Alist;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return Alist;
            }
        }

        /// <summary>
        /// Passes all filters to the business layer as received. On failure it logs and returns the
        /// empty list, which looks the same as no matches.
        /// </summary>
        [WebMethod]
        public static List<Masters.BusinessObjects.BOReceipt> GetObjectList(string EntryMode, string FDate, string TDate, string openfor, string DeptID)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            List<Masters.BusinessObjects.BOReceipt> Alist = new List<Masters.BusinessObjects.BOReceipt>();
            try
            {
                Alist = oBLObj.GetObjectList(EntryMode, FDate, TDate, openfor, DeptID);
                return Alist;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return Alist;
            }
        }
        /// <summary>
        /// Loads the patient for RegID under the given entry mode and adds a CanModify flag from
        /// the referring form's rights.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOReceipt GetPatientById(string EntryMode, int RegID)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            Masters.BusinessObjects.BOReceipt obj = new Masters.BusinessObjects.BOReceipt();
            try
            {
                obj = oBLObj.GetPatient(EntryMode, RegID);
                // The form id is the text after the last '=' in the referrer's query; for example,
                // "?ID=12" gives 12. Text that does not fit in a short throws, and the catch
                // returns obj as it stands then.
                var MenuID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority oFAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(MenuID));
                obj.CanModify = oFAuth.CanModify;
                return obj;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return obj;
            }
        }

        /// <summary>
        /// Follows the same steps as GetPatientById but loads a receipt by ReceiptID.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOReceipt GetReceiptById(string EntryMode, int ReceiptID)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            Masters.BusinessObjects.BOReceipt obj = new Masters.BusinessObjects.BOReceipt();
            try
            {
                obj = oBLObj.GetReceipt(EntryMode, ReceiptID);
                var MenuID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority oFAuth = new Security.BusinessLogic.UserAccess.UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(MenuID));
                obj.CanModify = oFAuth.CanModify;
                return obj;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return obj;
            }
        }

        /// <summary>
        /// Looks up the department's BillTypeID and asks the business layer for the next receipt
        /// number for that bill type, the session, the date and the entry mode.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOReceipt GetReceiptNo(string EntryMode, int DeptID, string RDate)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion

            // This runs before the try block, so an exception here is neither logged nor caught by
            // this method and reaches the caller.
            int BillTypeID = Convert.ToInt32(Common.GlobalMethods.GetColumnValue("tbDepartment", "BillTypeID", "DeptID=" + DeptID));
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();
            Masters.BusinessObjects.BOReceipt obj = new Masters.BusinessObjects.BOReceipt();
            
            try
            {
                obj = oBLObj.GetReceiptNo_Key(BillTypeID, Common.GlobalProperties.UserLogin.SessionID, RDate, EntryMode);
                return obj;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return obj;
            }
        }

        /// <summary>
        /// Cancels a receipt, recording the remark and the current user. It returns a refusal text
        /// without the modify right, a success text, or the exception message.
        /// </summary>
        [WebMethod]
        public static string CancelReceipt(int ReceiptID, int RegID, string Remark, string EntryMode)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();

            try
            {
                if (!Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer().CanModify)
                {
                    return "You do not have rights to modify this form";
                }
                oBLObj.CancelReceipt(ReceiptID, RegID, Remark, Common.GlobalProperties.UserLogin.UserID, EntryMode);
                return "Cancel Successfully";
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return err.Message;
            }
        }

        /// <summary>
        /// Inserts when ReceiptID is 0 and updates otherwise. MsgID is 0 for refusals and failures;
        /// on success it holds SaveData's return value.
        /// </summary>
        [WebMethod]
        public static Masters.BusinessObjects.BOResultMsg SaveDetails(Masters.BusinessObjects.BOReceipt obj)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            Masters.BusinessObjects.BOResultMsg oResultMsg = new Masters.BusinessObjects.BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority FormAuth = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (obj.ReceiptID == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                {
                    oResultMsg.MsgID = 0;
                    oResultMsg.Msg = "You do not have rights to modify this form";
                    return oResultMsg;
                }
                // BillTypeID is looked up on the server from the department, not taken from the
                // client. It is reused for the back-date check and stored on obj.
                int BillTypeID = Convert.ToInt32(Common.GlobalMethods.GetColumnValue("tbDepartment", "BillTypeID", "DeptID=" + obj.DeptID));
                if (obj.ReceiptID == 0)
                {
                    // Only new receipts get the back-date check, done per bill type. ReceiptDate
                    // must be dd/MM/yyyy, or ParseExact throws and the catch reports the message.
                    string errMsg = Common.GlobalMethods.BackDateCheck("RECEIPT", BillTypeID, DateTime.ParseExact( obj.ReceiptDate,"dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture), Common.GlobalProperties.UserLogin.SessionID);
                    if (errMsg.Trim() != "")
                    {
                        oResultMsg.MsgID = 0;
                        oResultMsg.Msg = errMsg;
                        return oResultMsg;
                    }
                }

                Masters.BusinessLogic.BLReceipt oBLObj = new Masters.BusinessLogic.BLReceipt();

                obj.SessionID = Common.GlobalProperties.UserLogin.SessionID;
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                obj.BillTypeID = BillTypeID;
                // EntryMode must hold an integer, such as the SortID value bound to ddlEntryMode,
                // or Convert.ToInt32 throws.
                obj.SlipNo = oBLObj.GetSlipNo(Convert.ToInt32(obj.EntryMode), obj.RegID, obj.SessionID);

                // A slip number of 1 is raised to 2; for example, GetSlipNo returning 1 stores 2,
                // while 3 stays 3.
                if (obj.SlipNo == 1)
                {
                    obj.SlipNo = 2;
                }

                oResultMsg.MsgID = oBLObj.SaveData(obj);
                if (obj.ReceiptID > 0)
                {
                    oResultMsg.Msg = "Update Successfully";
                }
                else
                {
                    oResultMsg.Msg = "Save Successfully";
                }
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                oResultMsg.MsgID = 0;
                oResultMsg.Msg = err.Message;
            }
            return oResultMsg;
        }

        /// <summary>
        /// Builds the report viewer URL with a query naming the form, the record id, the entry mode
        /// and the stored procedure. ID 0 or less returns "Error" and an exception returns its
        /// message, so the caller gets either a URL or plain text.
        /// </summary>
        [WebMethod]
        public static string Print(int ID, int EntryMode)
        {
            #region Session Checking
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
            {
                return null;
            }
            #endregion
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                
                // Clears the session's report data before the new link is built.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                var MenuID = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                var procName = "usp_REPORT_Receipt";
                var arg1 = ID;
                // For example, form id 12, ID 5 and EntryMode 1 give
                // "@FormID=12&@ID=5&EntryMode=1&procName=usp_REPORT_Receipt".
                var strQS = "@FormID="+MenuID + "&@ID=" + arg1 + "&EntryMode=" + EntryMode + "&procName=" + procName;
                // The current handler must be a Page for this cast. ResolveUrl turns the "~" path
                // into one under the application root.
                var strURL = ((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return strURL + "?" + strQS;
            }
            catch (Exception err)
            {
                Common.GlobalMethods.WriteError(err.Message);
                return err.Message;
            }
        }
        #endregion
    }
}

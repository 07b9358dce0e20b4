/*
 * Backs an item master screen that also maintains two side lists, manufacturers and item types.
 * The page load sets the title, clears the master message, stores the user id in view state, reads
 * the form number from the ID query value, and redirects users without browse rights. All data
 * work is done by static web methods called from client script. These provide combo lists with a
 * leading --Select-- row, duplicate-name checks, loading, saving and deleting of companies, types
 * and items, and a report link. Each method checks the session first, and the save and delete
 * methods also check rights of the referring page's form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Security.BusinessLogic.UserAccess;
using Common;
using System.Web.Script.Services;
using System.Web.Services;

namespace ObneLix.Pages.Master
{
    public class ItemMaster : PageBase
    {
        /// <summary>
        /// Assigned on every load from the master page's script manager.
        /// </summary>
        ScriptManager ScriptManager;

        protected TextBox txtCode;
        protected HiddenField hdfItemID;
        protected TextBox txtItemName;
        protected TextBox txtPrint;
        protected TextBox txtPacking;
        protected TextBox txtConversion;
        protected TextBox txtUnit;
        protected TextBox txtBoxQty;
        protected DropDownList ddlDecimal;
        protected TextBox txtDecimal;
        protected DropDownList ddlNegative;
        protected TextBox txtNegative;
        protected TextBox txtMRP;
        protected TextBox txtPRate;
        protected TextBox txtSRate;
        protected TextBox txtTax;
        protected TextBox txtGST;
        protected TextBox txtMnStock;
        protected TextBox txtDeal;
        protected TextBox txtFreeQty;
        protected TextBox txtLocation;
        protected DropDownList ddlNarcotic;
        protected DropDownList ddlSchedule;
        protected DropDownList ddlScheduleh1;
        protected TextBox txtShortExp;
        protected DropDownList ddlBatch;
        protected CheckBox chckLock;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnRefresh;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        protected Button btnCLose;
        protected HiddenField hdfCompanyID;
        protected CheckBox chkCompanyLock;
        protected HtmlInputButton btnSaveCompany;
        protected HtmlInputButton btnDeleteCompany;
        protected HiddenField hdfTypeID;
        protected CheckBox chkTypeLock;
        protected HtmlInputButton btnSaveType;
        protected HtmlInputButton btnRefreshType;
        protected HtmlInputButton btnDeleteType;

        /// <summary>
        /// User id copied into view state on every load; it reads as 0 until set.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (this.ViewState["LoginID"] != null)
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set { this.ViewState["LoginID"] = value; }
        }

        public ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The script manager and message control come from the master page. The message is
            // reset to empty text on every request, postbacks included.
            ScriptManager = (ScriptManager)this.Master.MasterScriptManager;
            Master.SetPageTitle("Item Master");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // Must run before the FormAuthority check, which depends on FormID; a request without
            // an ID query value throws here.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
        }

        /// <summary>
        /// Each branch puts a placeholder with id 0 and text --Select-- at index 0 of a list from
        /// the matching business class; the company and type branches both use BLItemCompany. An
        /// unknown BindFor gives null.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;

            if (BindFor == "ddlCompany")
            {
                BLItemCompany obj = new BLItemCompany();
                BOItemCompany oBO = new BOItemCompany();
                oBO.ID = 0;
                oBO.Name = "--Select--";
                BOItemCompanyList BoList = obj.GetActiveObjectListCombo();
                BoList.Insert(0, oBO);
                return BoList;
            }
            else if (BindFor == "ddlType")
            {
                BLItemCompany obj = new BLItemCompany();
                BOItemType oBO = new BOItemType();
                oBO.ID = 0;
                oBO.Type = "--Select--";
                BOItemTypeList BoList = obj.GetActiveObjectTypeListcombo();
                BoList.Insert(0, oBO);
                return BoList;
            }
            else if (BindFor == "ddlSupplier")
            {

                // Status 1 is passed as the list argument, as in the HSN and salt branches below.
                int status = 1;
                BLVendor objBLVendor = new BLVendor();
                BOVendor oBO = new BOVendor();
                oBO.VendorID = 0;
                oBO.VendorName = "--Select--";
                BOVendorList BoList = objBLVendor.GetObjectList(status);
                BoList.Insert(0, oBO);

                return BoList;
            }
            else if (BindFor == "ddlHSN")
            {
                int status = 1;
                BLHSNMaster objBLHSN = new BLHSNMaster();
                BOHSNMaster oBO = new BOHSNMaster();
                oBO.HSNID = 0;
                oBO.HSN = "--Select--";
                BOHSNMasterList BoList = objBLHSN.GetObjectList(status);
                BoList.Insert(0, oBO);

                return BoList;
            }
            else if (BindFor == "ddlSalt")
            {
                int status = 1;
                BLSaltMaster objBL = new BLSaltMaster();
                BOSaltMaster oBO = new BOSaltMaster();
                oBO.SaltID = 0;
                oBO.Salt = "--Select--";
                BOSaltMasterList BoList = objBL.GetObjectList(status);
                BoList.Insert(0, oBO);

                return BoList;
            }

            return null;
        }


        #region Manufacturer

        [WebMethod]
        public static BOItemCompanyList GetCompanyMaster()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItemCompany BLRackMaster = new BLItemCompany();
            BOItemCompany obj = new BOItemCompany();
            // Returns the active companies as the business layer gives them, with no further
            // filtering here.
            BOItemCompanyList oList = BLRackMaster.GetActiveObjectList();
            oList = BLRackMaster.GetActiveObjectList();

            return oList;
        }
        [WebMethod]
        public static BOResultMsg SaveCompany(BOItemCompany obj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOResultMsg oBOResultMsg = new BOResultMsg();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                // ID 0 marks a new company and needs add rights; any other id needs modify rights.
                // Without the right the caller gets null rather than a message object.
                if (obj.ID == 0 ? !oFormAuthority.CanAdd : !oFormAuthority.CanModify)
                    return null;
                BLItemCompany BLBRand = new BLItemCompany();
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                // MsgID holds whatever SaveCompany returns. On failure MsgID is set to 0 and Msg
                // holds the exception text, so the client can tell the two cases apart by MsgID.
                oBOResultMsg.MsgID = BLBRand.SaveCompany(obj);
                if (obj.ID == 0)
                {
                    oBOResultMsg.Msg = "Save Successfully";
                }
                else
                {
                    oBOResultMsg.Msg = "Update Successfully";
                }
                return oBOResultMsg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                oBOResultMsg.MsgID = 0;
                oBOResultMsg.Msg = ex.Message;
                return oBOResultMsg;
            }
        }

        [WebMethod]
        public static string CheckCompanyExist(int ID, string Company)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // Names are trimmed and single quotes doubled. The row whose ItemCompanyID equals ID
            // is excluded, so an edit does not clash with itself. 1 means the name is taken by
            // another row.
            if (GlobalMethods.CheckDuplicateCode("tbItemCompany", "CompanyName='" + Company.Trim().Replace("'", "''") + "' and ItemCompanyID<>" + ID + ""))
                return "1";
            else
                return "0";

        }

        [WebMethod]
        public static string DeleteCompany(int CompanyID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItemCompany oBL = new BLItemCompany();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                if (!oFormAuthority.CanDelete)
                    return null;
                // The success text is returned regardless of what Delete yields; only an exception
                // produces a different message.
                oBL.Delete(CompanyID, GlobalProperties.UserLogin.UserID);
                return "Deleted Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }
        #endregion

        #region Type

        [WebMethod]
        public static BOItemTypeList GetTypeMaster()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItemCompany BLRackMaster = new BLItemCompany();
            BOItemType obj = new BOItemType();
            // Returns the active item types as the business layer gives them.
            BOItemTypeList oList = BLRackMaster.GetActiveObjectTypeList();
            oList = BLRackMaster.GetActiveObjectTypeList();

            return oList;
        }

        [WebMethod]
        public static BOResultMsg SaveType(BOItemType obj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOResultMsg oBOResultMsg = new BOResultMsg();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                // Uses the same add-or-modify rule as SaveCompany: ID 0 needs add rights, any
                // other id needs modify rights, and a missing right gives null.
                if (obj.ID == 0 ? !oFormAuthority.CanAdd : !oFormAuthority.CanModify)
                    return null;
                BLItemCompany BLBRand = new BLItemCompany();
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                // MsgID holds SaveType's result, or 0 with the exception text in Msg when saving
                // fails.
                oBOResultMsg.MsgID = BLBRand.SaveType(obj);
                if (obj.ID == 0)
                {
                    oBOResultMsg.Msg = "Save Successfully";
                }
                else
                {
                    oBOResultMsg.Msg = "Update Successfully";
                }
                return oBOResultMsg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                oBOResultMsg.MsgID = 0;
                oBOResultMsg.Msg = ex.Message;
                return oBOResultMsg;
            }
        }

        [WebMethod]
        public static string CheckTypeExist(int ID, string Type)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            // Compares TypeName after trimming and doubling quotes, leaving out the row with this
            // ItemTypeID; 1 means another type already has the name.
            if (GlobalMethods.CheckDuplicateCode("tbItemType", "TypeName='" + Type.Trim().Replace("'", "''") + "' and ItemTypeID<>" + ID + ""))
                return "1";
            else
                return "0";
        }

        [WebMethod]
        public static string DeleteType(int TypeID)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItemCompany oBL = new BLItemCompany();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                if (!oFormAuthority.CanDelete)
                    return null;
                // As with companies, the success text follows any call that does not throw.
                oBL.DeleteType(TypeID, GlobalProperties.UserLogin.UserID);
                return "Deleted Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }
        #endregion

        #region Item
        [WebMethod]
        public static BOItemList GetItemList()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItem oBL = new BLItem();
            BOItemList oBOList = new BOItemList();
            try
            {
                // On error the empty list created above is returned, so the client gets no rows
                // instead of a fault.
                oBOList = oBL.GetObjectList(0);
                return oBOList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOList;
            }
        }

        [WebMethod]
        public static int CheckCodeExist(int ID, string Code)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return 0;
            // A null code is treated as empty. Because the return type is int, 0 also stands for
            // an expired session, the same as "not taken".
            if (GlobalMethods.CheckDuplicateCode("tbItem", "ItemCode='" + (Code ?? "").Replace("'", "''") + "' and ItemID<>" + ID + ""))
                return 1;
            else
                return 0;
        }

        [WebMethod]
        public static BOItem GetItemByCode(string Code)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BOItem oBO = new BOItem();
            try
            {
                // Looks up the id of a non-deleted item with this code. An empty result becomes id
                // 0, which is still passed to GetItemById.
                string ID = GlobalMethods.GetColumnValue("tbItem", "ItemID", "IsDeleted=0 and ItemCode='" + Code.Trim().Replace("'", "''") + "'");
                int id = ID != "" ? Convert.ToInt32(ID) : 0;
                oBO = GetItemById(id);
                string strQueryString = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority oFormAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(strQueryString));
                
                return oBO;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBO;
            }

        }
        /// <summary>
        /// Also used by GetItemByCode once the code has been turned into an id.
        /// </summary>
        [WebMethod]
        public static BOItem GetItemById(int id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItem oBL = new BLItem();
            BOItem oBO = new BOItem();
            try
            {
                oBO = oBL.GetObject(id);
                // The form number is the text after the last = in the referrer's query, for
                // example 42 from ?ID=42. That form's modify right is copied onto the item so the
                // client can lock editing. A failure is logged and the item is returned without
                // CanModify set here.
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
        public static string SaveItem(BOItem Itemobj)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                // Only updates are checked against modify rights. The replies are 0 after a new
                // item is saved, 1 after an update, and 2 for missing rights or an error, with
                // errors logged.
                if (Itemobj.ItemID != 0 && !oFormAuthority.CanModify)
                    return "2";
                BLItem BLItem = new BLItem();
                Itemobj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                BLItem.SaveData(Itemobj);
                if (Itemobj.ItemID == 0)
                    return "0";
                else
                    return "1";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return "2";
            }
        }
        [WebMethod]
        public static string Delete(int Id)
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            BLItem oBLItem = new BLItem();
            try
            {
                UserFormAuthority oFormAuthority = UserFormAuthority.OfReferrer();
                // Unlike the company and type deletes, missing rights give a readable message
                // instead of null.
                if (!oFormAuthority.CanDelete)
                    return "You do not have rights to delete";
                oBLItem.Delete(Id, Common.GlobalProperties.UserLogin.UserID);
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
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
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


                    String ProcedureName = "usp_REPORT_Item";

                    String Param1 = ID.ToString();

                    string param = "@FormID=" + QueryString + "&@ID=" + Param1 + "&procName=" + ProcedureName;
                    // The path is fixed from the site root rather than resolved through the page.
                    // Form 42 and ID 7 give
                    // /report/DisplayReport.aspx?@FormID=42&@ID=7&procName=usp_REPORT_Item.
                    string url = "/report/DisplayReport.aspx";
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

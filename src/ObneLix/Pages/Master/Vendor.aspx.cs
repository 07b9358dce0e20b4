/*
 * Runs a vendor master page. On the first request it fills six drop-down lists, each starting with
 * a "--Select--" entry. The rest of the page is static web methods that client script calls to
 * list, look up, check codes for, save, delete and print vendors. Each web method first checks the
 * user session and returns null or 0 if that check fails. Page_Load takes the form ID from the
 * "ID" query string, but the web methods read it as the text after the last "=" in the referring
 * page's query, so they only work when called from that page.
 */
using System;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using Common;
using System.Data.Common;
using System.Data.SqlClient;
using Security.BusinessLogic.UserAccess;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;
using System.Web.Services;
using System.Web.Configuration;

namespace ObneLix.Pages.Master
{
    public partial class Vendor : PageBase
    {
        ScriptManager ScriptManager;
        /// <summary>
        /// Kept in ViewState so it survives postbacks. Reads as 0 until Page_Load first assigns it.
        /// </summary>
        private int LoginID
        {
            get { if (ViewState["LoginID"] != null)return Convert.ToInt32(ViewState["LoginID"]); else return Convert.ToInt32(0); }
            set { ViewState["LoginID"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = (ScriptManager)this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Vendor");
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);

            // Refreshed from the global login on every request, including postbacks.
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // FormID is assigned before FormAuthority is read on the next line. A request without
            // an "ID" query value fails here, because ToString is called on a null.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            // The browse right is checked on every request, and the redirect happens before any
            // list is bound.
            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
            // Lists are bound only on the first request; on postbacks the controls keep their
            // items through view state.
            if (!IsPostBack)
            {
                BindAllCombobox();
            }
        }
        /// <summary>
        /// Calls the BindComboBox web method on the server side for each list. The state and city
        /// lists use their own text and value field names because their item types differ from the
        /// generic combo items.
        /// </summary>
        private void BindAllCombobox()
        {
            //ddlGroup
            ddlGroup.DataSource = BindComboBox("ddlGroup");
            ddlGroup.DataTextField = "ComboItem";
            ddlGroup.DataValueField = "ComboID";
            ddlGroup.DataBind();


            //ddlCategory
            ddlCategory.DataSource = BindComboBox("ddlCategory");
            ddlCategory.DataTextField = "ComboItem";
            ddlCategory.DataValueField = "ComboID";
            ddlCategory.DataBind();

            //ddlNature
            ddlNature.DataSource = BindComboBox("ddlNature");
            ddlNature.DataTextField = "ComboItem";
            ddlNature.DataValueField = "ComboID";
            ddlNature.DataBind();

            //ddlPayMode
            ddlPayMode.DataSource = BindComboBox("ddlPayMode");
            ddlPayMode.DataTextField = "ComboItem";
            ddlPayMode.DataValueField = "ComboID";
            ddlPayMode.DataBind();

            //State
            ddlState.DataSource = BindComboBox("ddlState");
            ddlState.DataTextField = "StateName";
            ddlState.DataValueField = "StateID";
            ddlState.DataBind();

            ddlCity.DataSource = BindComboBox("ddlCity");
            ddlCity.DataTextField = "CityName";
            ddlCity.DataValueField = "CityID";
            ddlCity.DataBind();

        }
        /// <summary>
        /// Picks a data source by the name of the drop-down. Four names map to a GetComboItemList
        /// category key, while states and cities come from their own business classes. A
        /// placeholder is inserted at index 0 so it is the default selection. Any other name
        /// returns null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            if (BindFor == "ddlGroup")
            {
                BOComboDetails firstItem = new BOComboDetails();
                firstItem.ComboItem = "0";
                firstItem.ComboItem = "--Select--";
                BOComboDetailsList ObjList = new BOComboDetailsList();
                ObjList = Common.GlobalMethods.GetComboItemList("VendorGroup");
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            else if (BindFor == "ddlCategory")
            {
                BOComboDetails firstItem = new BOComboDetails();
                firstItem.ComboItem = "0";
                firstItem.ComboItem = "--Select--";
                BOComboDetailsList ObjList = new BOComboDetailsList();
                ObjList = Common.GlobalMethods.GetComboItemList("VendorCategory");
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            else if (BindFor == "ddlNature")
            {
                BOComboDetails firstItem = new BOComboDetails();
                firstItem.ComboItem = "0";
                firstItem.ComboItem = "--Select--";
                BOComboDetailsList ObjList = new BOComboDetailsList();
                ObjList = Common.GlobalMethods.GetComboItemList("VendorNature");
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            else if (BindFor == "ddlPayMode")
            {
                BOComboDetails firstItem = new BOComboDetails();
                firstItem.ComboItem = "0";
                firstItem.ComboItem = "--Select--";
                BOComboDetailsList ObjList = new BOComboDetailsList();
                ObjList = Common.GlobalMethods.GetComboItemList("Paymode");
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            else if (BindFor == "ddlState")
            {
                // A placeholder ID of 0 means a selected value of "0" stands for no state chosen;
                // the city placeholder works the same way.
                State firstItem = new State();
                firstItem.StateID = 0;
                firstItem.StateName = "--Select--";
                StateList ObjList = new StateList();
                States ObjState = new States();
                ObjList = ObjState.GetStateList();
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            else if (BindFor == "ddlCity")
            {
                City firstItem = new City();
                firstItem.CityID = 0;
                firstItem.CityName = "--Select--";
                CityList ObjList = new CityList();
                Cities ObjCity = new Cities();
                ObjList = ObjCity.GetCityList();
                ObjList.Insert(0, firstItem);
                return ObjList;
            }
            return null;
        }
        /// <summary>
        /// If the load throws, the error is logged and the empty list created above is returned, so
        /// the client gets an empty result rather than a failure.
        /// </summary>
        [WebMethod]
        public static BOVendorList GetVendorList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLVendor ObjBLVendor = new BLVendor();
            BOVendorList ObjBOVendro = new BOVendorList();

            try
            {
                ObjBOVendro = ObjBLVendor.GetObjectList(0);

                return ObjBOVendro;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ObjBOVendro;
            }

        }
        /// <summary>
        /// Returns 1 when another vendor already has the code, otherwise 0. Excluding the caller's
        /// own ID lets an edited record keep its code. For example, ID 5 with code A'B builds the
        /// condition VendorCode='A''B' and VendorID&lt;&gt;5: single quotes are doubled for the SQL
        /// literal, and a null code is treated as empty.
        /// </summary>
        [WebMethod]

        public static int CheckCodeExist(int ID, string Code)
        {
            if (!UserSession.CheckSession())
            {
                return 0;
            }
            if (GlobalMethods.CheckDuplicateCode("tbVendor", "VendorCode='" + (Code ?? "").Replace("'", "''") + "' and VendorID<>" + ID))
            {
                return 1;
            }
            else return 0;
        }
        /// <summary>
        /// Looks up the ID of a non-deleted vendor with the trimmed code, then delegates to
        /// GetVendorById, which also sets CanModify. A null code throws inside the try, and the
        /// catch returns an empty BOVendor.
        /// </summary>
        [WebMethod]
        public static BOVendor GetVendorByCode(string Code)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOVendor ObjBOVendor = new BOVendor();
            try
            {
                string VendorID = (GlobalMethods.GetColumnValue("tbVendor", "VendorID", "IsDeleted=0 and VendorCode='" + Code.Trim().Replace("'", "''") + "'"));

                // The lookup yields an empty string when nothing matches, which becomes ID 0.
                int ID = VendorID != "" ? Convert.ToInt32(VendorID) : 0;

                ObjBOVendor = GetVendorById(ID);

                string url = HttpContext.Current.Request.UrlReferrer.Query;
                string Id = url.Substring(url.LastIndexOf("=") + 1).ToString();

                UserFormAuthority formAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(Id));
                return ObjBOVendor;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ObjBOVendor;
            }
        }
        /// <summary>
        /// Loads the vendor, then sets CanModify from the referring form's rights so the client can
        /// decide whether to allow editing. If the load itself throws, the catch returns the empty
        /// object. If a later step throws, the catch returns the loaded vendor with CanModify left
        /// unset.
        /// </summary>
        [WebMethod]
        public static BOVendor GetVendorById(int id)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLVendor ObjBLVendor = new BLVendor();
            BOVendor ObjBOVendor = new BOVendor();

            try
            {
                ObjBOVendor = ObjBLVendor.GetObject(id);

                // The form ID is the text after the last "=" in the referrer query; for example
                // "?ID=14" gives "14". A missing referrer or non-numeric text throws and is
                // handled by the catch below.
                string url = HttpContext.Current.Request.UrlReferrer.Query;
                string Id = url.Substring(url.LastIndexOf("=") + 1).ToString();

                UserFormAuthority formAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(Id));
                ObjBOVendor.CanModify = formAuthority.CanModify;
                return ObjBOVendor;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ObjBOVendor;
            }
        }

        /// <summary>
        /// A VendorID of 0 is treated as a new vendor and needs the add right; any other ID needs
        /// the modify right. Returns null when there is no session or no right, "0" or "1"
        /// depending on VendorID as it stands after SaveData returns, and "2" after a logged
        /// exception.
        /// </summary>
        [WebMethod]
        public static string SaveVendor(BOVendor venobj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                BLVendor _BLVendor = new BLVendor();

                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                if (venobj.VendorID == 0 ? !formAuthority.CanAdd : !formAuthority.CanModify)
                {
                    return null;
                }

                // The login ID is set on the server, replacing whatever value the client sent.
                venobj.LoginID = GlobalProperties.UserLogin.UserID;

                _BLVendor.SaveData(venobj);
                if (venobj.VendorID == 0)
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
                return "2";
            }
        }
        /// <summary>
        /// Needs the delete right, otherwise returns null. On failure the exception message itself
        /// is returned, so the client shows it in place of the success text.
        /// </summary>
        [WebMethod]
        public static string Delete(int Id)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLVendor _BLVendor = new BLVendor();
            try
            {
                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                if (!formAuthority.CanDelete)
                {
                    return null;
                }
                _BLVendor.Delete(Id, GlobalProperties.UserLogin.UserID);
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
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID > 0)
                {
                    HttpContext.Current.Session["dsReportData"] = null;

                    string url = HttpContext.Current.Request.UrlReferrer.Query;
                    string Id = url.Substring(url.LastIndexOf("=") + 1).ToString();

                    string procName = "usp_REPORT_Vendor";
                    string _ProcParameters = ID.ToString();
                    string appendQS = "@FormID=" + Id + "&@ID=" + _ProcParameters + "&procName=" + procName;

                    return "/report/DisplayReport.aspx?" + appendQS;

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
        /// <summary>
        /// Typed access to the master page, which provides MasterScriptManager, SetPageTitle and
        /// MasterMessageControl. The cast throws if the page runs under a different master type.
        /// </summary>
        public new MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }
    }
}

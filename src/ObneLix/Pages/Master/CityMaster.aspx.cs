/*
 * Backs a city master page whose client calls static web methods to list states and cities, check
 * city names for duplicates, save and delete cities. Page_Load checks the form ID and browse
 * rights, fills the state dropdown on first load, and writes the user's delete, modify and add
 * rights into hidden fields for the client. Save and Delete look up rights on the referring form
 * before calling the business layer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Web.Services;
using System.Data.Sql;
using System.Data.SqlClient;
using Common;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public partial class CityMaster : PageBase
    {
        #region Feilds
        /// <summary>
        /// Taken from the master page; also used to show an error alert when loading fails.
        /// </summary>
        ScriptManager ScriptManager;
        #endregion

        #region Properties
        /// <summary>
        /// Logged-in user ID kept in ViewState, set on each load.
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
        #endregion

        #region Events
        /// <summary>
        /// Any exception during setup is logged, and an error alert is queued for the browser.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ScriptManager = Master.MasterScriptManager;
                Master.SetPageTitle("City Master");
                Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);
                LoginID = GlobalProperties.UserLogin.UserID;

                short formId;
                // A missing or non-numeric "ID" query value sends the user to the home page before
                // any rights lookup.
                if (!short.TryParse(Request.QueryString["ID"], out formId))
                    Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
                FormID = formId;
                if (FormAuthority.CanBrowse == false)
                {
                    Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
                }
                // The dropdown and the rights fields are filled only on first load; postbacks keep
                // their state.
                if (!IsPostBack)
                {
                    BindAllCombobox();
                    UserFormAuthority FormAuth = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                    // The hidden fields hold the booleans as the text "True" or "False" for the
                    // client script to read.
                    hdfisdelete.Value = FormAuth.CanDelete.ToString();
                    hdfismodify.Value = FormAuth.CanModify.ToString();
                    hdfissave.Value = FormAuth.CanAdd.ToString();
                }
            }
            catch (Exception err)
            {
                GlobalMethods.WriteError(err.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.error('Some Error Occured !')", true);
            }
        }
        #endregion

        #region Methodes
        /// <summary>
        /// Reuses the BindComboBox web method on the server to fill the state dropdown,
        /// "--Select--" entry included.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlState.DataSource = BindComboBox("ddlState");
            ddlState.DataTextField = "StateName";
            ddlState.DataValueField = "StateID";
            ddlState.DataBind();
        }
        #endregion

        #region WebMethod
        /// <summary>
        /// For "ddlState", returns the state list with a "--Select--" entry of ID 0 at the front;
        /// any other key gives null.
        /// </summary>
        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            if (BindFor == "ddlState")
            {
                Masters.BusinessObjects.State oState = new Masters.BusinessObjects.State();
                oState.StateID = 0;
                oState.StateName = "--Select--";
                Masters.BusinessObjects.StateList oStateList = new Masters.BusinessObjects.StateList();
                Masters.BusinessLogic.States oStateObj = new Masters.BusinessLogic.States();
                oStateList = oStateObj.GetStateList();
                // The entry is inserted after loading so it stays first, ahead of every stored
                // state.
                oStateList.Insert(0, oState);
                return oStateList;
            }
            return null;
        }

        /// <summary>
        /// Returns the cities of the given state; the second argument, 1, is passed to the business
        /// layer as it stands.
        /// </summary>
        [WebMethod]
        public static CityList GetCityListByStateID(int id)
        {
            CityList ToPList = new CityList();
            Cities objCity = new Cities();
            ToPList = objCity.GetCityListByStateID(id,1);
            return ToPList;
        }

        /// <summary>
        /// Returns 1 when a city other than the one with this ID already has the given name, and 0
        /// otherwise. Single quotes in the name are doubled so it stays inside its quoted literal.
        /// </summary>
        [WebMethod]
        public static int CheckCodeExist(int ID, string Code)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return 0;
            if (Common.GlobalMethods.CheckDuplicateCode("tbCity", " CityName='" + (Code == null ? null : Code.Replace("'", "''")) + "' and CityID<>" + ID))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// CityID 0 needs add rights and anything else needs modify rights; missing rights give
        /// null. MsgID is whatever Cities.Save returns. On an exception, MsgID is 0 and Msg holds
        /// the exception message.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Save(City obj)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BOResultMsg oRetMsg = new BOResultMsg();
            try
            {
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                if (obj.CityID == 0 ? !FormAuth.CanAdd : !FormAuth.CanModify)
                    return null;
                Cities objState = new Cities();
                oRetMsg.MsgID = objState.Save(obj);
                if (obj.CityID == 0)
                {
                    oRetMsg.Msg = "Save Successfully";
                }
                else
                {
                    oRetMsg.Msg = "Update Successfully";
                }
                return oRetMsg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                oRetMsg.MsgID = 0;
                oRetMsg.Msg = ex.Message;
                return oRetMsg;
            }
        }

        [WebMethod]
        public static string Delete(int Id)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            Cities obj = new Cities();
            try
            {
                // Only users with delete rights on the referring form may delete; the server-side
                // user ID goes with the request.
                UserFormAuthority FormAuth = UserFormAuthority.OfReferrer();
                if (!FormAuth.CanDelete)
                    return null;
                obj.Delete(Id, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        #endregion

        #region Feilds
        /// <summary>
        /// Typed view of the master page.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master { get { return ((ObneLix.MasterPages.MasterPageMain)base.Master); } }
        #endregion
    }
}

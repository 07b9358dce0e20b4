/*
 * Maintains a single owner record. Page_Load enforces browse rights and fills the state dropdown
 * on first load. Client script reads the record through ShowDetail and writes it through
 * SaveOwner. Both page methods return null on an expired session, and saving requires the modify
 * right of the referring form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using Common;
using System.Web.Services;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public class Owner : PageBase
    {

        protected HiddenField hdfId;
        protected DropDownList ddlState;
        protected DropDownList ddlCity;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected void Page_Load(object sender, EventArgs e)
        {
            // FormID is set before FormAuthority is read. A missing or non-numeric ID query value
            // throws here, and Response.Redirect below ends the request for users without browse
            // rights.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {
                States objstates = new States();
               
                ddlState.DataSource = objstates.GetStateList();
                ddlState.DataTextField = "StateName";
                ddlState.DataValueField = "StateID";
                ddlState.DataBind();
                // The placeholder is inserted after DataBind because binding clears existing
                // items. Its text and value are both "--Select--", not 0.
                ddlState.Items.Insert(0, "--Select--");
            }

           
        }
        [WebMethod]
        public static BOOwner ShowDetail()
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOOwner ownerobj = new BOOwner();
            try
            {
                BLOwner objowner = new BLOwner();
                // GetObject takes no key, so every call loads the same owner record.
                ownerobj = objowner.GetObject();

                string urlquery = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority F1 = new UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(urlquery));
                ownerobj.CanModify = F1.CanModify;
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the object goes back as far as it was filled. For
                // example, a referrer failure after loading leaves CanModify at BOOwner's default.
                GlobalMethods.WriteError(ex.Message);

            }
            return ownerobj;

        }


        [WebMethod]
        public static string SaveOwner(BOOwner ownerobj)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            try
            {


                UserFormAuthority F1 = UserFormAuthority.OfReferrer();
                // Only the modify right is checked, since saving always updates the one owner
                // record.
                if (!F1.CanModify)
                {
                    return null;
                }

                BLOwner blowner = new BLOwner();

                blowner.SaveData(ownerobj);
                return "Update Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }
    }
}

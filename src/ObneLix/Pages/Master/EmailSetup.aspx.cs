/*
 * Backs an email-setup page whose browser script calls static web methods. Page_Load sets the
 * title, clears the master message, records the user and takes the form number from the ID query
 * string, then redirects to Default.aspx when browsing isn't allowed. Each web method first checks
 * the session, then calls BLEmailSetup to list, read, save or delete records. Add, modify and
 * delete rights are judged from the form number in the referring page's query string, because a
 * static method has no page instance to read it from. Failures are logged through
 * GlobalMethods.WriteError and turned into a reply instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using Security.BusinessLogic.UserAccess;
namespace ObneLix.Pages.Master
{
    public partial class EmailSetup : PageBase
    {
        ScriptManager ScriptManager;        
       
        /// <summary>
        /// Kept in ViewState so the value survives postbacks; it reads as 0 before anything has
        /// been stored.
        /// </summary>
        private int LoginID
        {
            set
            {
                this.ViewState["LoginID"] = value;
            }
            get
            {
                if (this.ViewState["LoginID"] != null)
                    return Convert.ToInt32(this.ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
        }


        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            ScriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("Email Setup");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;

            if (Request.QueryString["ID"].ToString() != null)
            {
                // FormID is set before FormAuthority is read on the next step, because those
                // rights are looked up for this form number.
                FormID =  Convert.ToInt16(Request.QueryString["ID"].ToString());
            }
            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
        }
        #endregion

        #region Web Methods
        [System.Web.Services.WebMethod]
        public static BOResultMsg Save(BOEmailSetup obj)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BOResultMsg objResult = new BOResultMsg();
            
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // A zero EmailSetupID marks a new record, so it needs add rights; any other id is
                // an edit and needs modify rights. A null reply means either the session or the
                // rights check failed.
                if (obj.EmailSetupID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                    return null;
                BLEmailSetup BLObj = new BLEmailSetup();
                // The user id comes from the server-side login, not from the posted object.
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                // MsgID carries whatever SaveData returns; on failure the catch sets it to 0 and
                // puts the exception text in Msg.
                objResult.MsgID = BLObj.SaveData(obj);
                if (obj.EmailSetupID == 0)
                {
                    objResult.Msg = "Save Successfully";
                }
                else
                {
                    objResult.Msg = "Update Successfully";
                }
                return objResult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objResult.MsgID = 0;
                objResult.Msg = ex.Message;
                return objResult;
            }
        }

        [System.Web.Services.WebMethod]
        public static int CheckCodeExist(int ID, string EmailFor)
        {
            if (UserSession.CheckSession() == false)
                return 0;
            // Returns 1 when another row in tbEmailSetup already has this EmailFor. Excluding the
            // record's own id lets an edit keep its value. Quotes are doubled, so a'b becomes a''b
            // inside the SQL literal, and null is treated as an empty string.
            if (GlobalMethods.CheckDuplicateCode("tbEmailSetup", "EmailFor='" + (EmailFor ?? "").Replace("'", "''") + "' and EmailSetupID<>" + ID + ""))
            {
                return 1;
            }
            else
            {
                return 0;
            }


        }

        [System.Web.Services.WebMethod]
        public static List<BOEmailSetup> GetList()
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLEmailSetup bo = new BLEmailSetup();
            List<BOEmailSetup> lst = new List<BOEmailSetup>();
            try
            {
                // On an error the empty list created above is returned, so the caller sees no rows
                // instead of a failure.
                lst = bo.GetObjectList();
                return lst;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return lst;
            }
        }
        [System.Web.Services.WebMethod]
        public static BOEmailSetup GetById(int id)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLEmailSetup bo = new BLEmailSetup();
            BOEmailSetup objEmailSetup = new BOEmailSetup();
            try
            {
                objEmailSetup = bo.GetObject(id);

                // The form number is the text after the last '=' in the referrer's query, so
                // "?ID=12" gives "12". It feeds the rights lookup that sets CanModify on the
                // returned record.
                string qryStr = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                Security.BusinessLogic.UserAccess.UserFormAuthority obj = new Security.BusinessLogic.UserAccess.UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(qryStr));

                objEmailSetup.CanModify = obj.CanModify;
                return objEmailSetup;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // If GetObject throws, the empty object is returned; if the rights lookup throws,
                // the loaded record is returned with CanModify left at its default.
                return objEmailSetup;
            }
        }
        [System.Web.Services.WebMethod]
        public static string Delete(int Id)
        {
            if (UserSession.CheckSession() == false)
                return null;
            BLEmailSetup bo = new BLEmailSetup();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // Without delete rights null is returned, the same reply as an expired session.
                if (!objAuthority.CanDelete)
                    return null;
                bo.Delete(Id, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // The exception text becomes the reply, so the client shows it in place of the
                // success text.
                return ex.Message.ToString();
            }
        }
        #endregion
    }
}

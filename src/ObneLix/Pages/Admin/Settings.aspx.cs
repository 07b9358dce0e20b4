/*
 * Serves a settings page that only checks browse rights on load and leaves the work to static web
 * methods called from the client. Those methods list forms, list the settings for a form, save one
 * setting, check a string that unlocks showing all settings, and start a new financial year. Each
 * method returns early when the user session check fails.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
namespace ObneLix.Pages.Admin
{
    public partial class Settings : PageBase
    {
        /// <summary>
        /// The form ID comes from the "ID" query value, and users without browse rights on that
        /// form are sent to the home page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
        }

        /// <summary>
        /// Passes the business layer's form list through unchanged.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static List<BOForm> GetFormsList()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSettings ObjBLSettings = new BLSettings();
            List<BOForm> objFormList = ObjBLSettings.GetFormsList();
            return objFormList;
        }

        /// <summary>
        /// ShowAll is passed straight to the business layer along with the form ID.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static List<BOSettings> GetSettingListByID(int FormID, int ShowAll)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLSettings BLObj = new BLSettings();
            List<BOSettings> ObjList = BLObj.GetSettingListByID(FormID, ShowAll);
            return ObjList;
        }

        /// <summary>
        /// Returns null when the user lacks modify rights on the referring form, a success text
        /// after saving, and "0" after logging any exception.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static string SaveSetting(BOSettings obj)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            try
            {
                // Rights are taken from the form that referred this call, not from anything the
                // client sends.
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanModify)
                    return null;
                BLSettings BLObj = new BLSettings();
                BLObj.SaveData(obj);
                return "Update Successfully";
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return "0";
            }
        }

        /// <summary>
        /// Returns true only when the input equals a fixed literal exactly; empty or all-space
        /// input gives false. A null input throws on Trim, which is caught and logged, so it also
        /// gives false.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static bool ShowAllSetting(string pas)
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return false;
            try
            {
                if (pas.Trim() == "")
                {
                    return false;
                }
                else if (pas == "SETTINGS_PASSWORD_PLACEHOLDER")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Starts a new financial year through the business layer and reports success as true. Any
        /// exception is logged and gives false.
        /// </summary>
        [System.Web.Services.WebMethod()]
        public static bool MakeFY()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return false;
            try
            {
                BLOwner BLOwn = new BLOwner();
                BLOwn.MakeNewFY();
                return true;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return false;
            }
        }
        #region Feilds
        /// <summary>
        /// Typed view of the master page.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master { get { return ((ObneLix.MasterPages.MasterPageMain)base.Master); } }
        #endregion
    }
}

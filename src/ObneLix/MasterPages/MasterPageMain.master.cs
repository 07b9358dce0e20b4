/*
 * Serves as the master page that content pages share: it exposes the script manager, the message
 * panel and the message label, and it sets the page title. On load it fills the header with the
 * logged-in user's name and role from GlobalProperties.UserLogin and, on the first request only,
 * builds the sidebar menu as HTML from the user's menu list. Logout is available as a link-button
 * postback that redirects to the login page and as a static page method for script. Both record
 * the logout, clear the session and sign out of forms authentication.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Common;
using Security.BusinessLogic;
using Security.BusinessObjects;
using System.Linq;
using System.Text;
using Security.DataAccessLayer;

namespace ObneLix.MasterPages
{
    /// <summary>
    /// This is the master page for application.
    /// </summary>
    public partial class MasterPageMain : System.Web.UI.MasterPage
    {
        private Security.BusinessLogic.MainMenu oBLMainMenu = new Security.BusinessLogic.MainMenu();

        #region Public Properties

        /// <summary>
        /// Lets content pages reach the master's ScriptManager through their Master reference.
        /// </summary>
        public ScriptManager MasterScriptManager
        {
            get
            {
                return ScriptManager1;
            }
        }

        /// <summary>
        /// Lets content pages update the message area through its UpdatePanel.
        /// </summary>
        public UpdatePanel MasterMessageUpdatePanel
        {
            get
            {
                return upMessage;
            }
        }

        public Label MasterMessageControl
        {
            get
            {
                return lblMessage;
            }
        }

        #endregion

        #region Public Methods


        public void SetPageTitle(string pageTitle)
        {
            // For example, SetPageTitle("Patients") gives the title "ObneLix :: Patients".
            headMaster.Title = "ObneLix :: " + pageTitle;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Each read calls GetMainMenuDetails again and needs GlobalProperties.UserLogin to be
        /// non-null.
        /// </summary>
        private MainMenuList MainMenuList
        {
            get
            {
                return oBLMainMenu.GetMainMenuDetails(GlobalProperties.UserLogin.UserID);
            }
        }

        #endregion

        #region Private Methods

        private StringBuilder BuildMainMenu()
        {
            // Icons are picked by menu position, and the array holds eleven of them; a twelfth
            // main menu would throw IndexOutOfRangeException, which the catch below swallows, so
            // the menu ends there.
            string[] menuIcon=new string[]  {"fa fa-cog" ,"fa fa-book", "fa fa-user", "fa fa-tasks", "fa fa-thumbs-up",
                                      "fa fa-bar-chart", "fa fa-inr" ,"fa fa-glass", "fa fa-magnet", "fa fa-briefcase", "fa fa-asterisk"
                                            };

            StringBuilder sb = new StringBuilder();

            try
            {
                // ResolveClientUrl makes the link relative to the current page, so it works from
                // pages in nested folders.
                string dashboardUrl = this.Page.ResolveClientUrl("~/Pages/Dashboard.aspx");
                sb.Append("<ul class='nav side-menu'>");
                sb.Append("<li class='current-page'><a class='' href='" + dashboardUrl + "'><i class='fa fa-dashboard'></i><span>Dashboard</span> </a></li>");
              
                int itr = 0;
                // Each main menu becomes an li with a toggle anchor and a nested child_menu list
                // of its forms.
                foreach (Security.BusinessObjects.MainMenu mainMenu in this.MainMenuList)
                {
                    sb.Append("<li>");
                    sb.Append("<a class='' href='javascript:;'> <i class='" + menuIcon[itr] + "'></i><span>" + mainMenu.MenuName + "</span> <span class='fa fa-chevron-down'></span></a>");
                    sb.Append("<ul class='nav child_menu'>");
                    foreach (Form subMenu in mainMenu.SubMenu)
                    {
                        string subMenuUrl = this.Page.ResolveClientUrl("~/" + subMenu.FormLocation);
                        // The form ID is passed in the query string; FormID 12 gives "...?ID=12".
                        sb.Append("<li><a class='' href='" + subMenuUrl + "?ID=" + subMenu.FormID + "'>" + subMenu.FormName + "</a></li>");
                    }
                    sb.Append("</ul>");
                    sb.Append("</li>");
                    itr++;
                }
                
            }
            catch (Exception ex)
            {

            }

            // After an exception, the builder holds only the HTML appended before the failure.
            return sb;
        }

        #endregion

        /// <summary>Called when the load.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The System.EventArgs to process.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A UserID of 0 is treated the same as no logged-in user, so the header is left
            // unfilled.
            if (GlobalProperties.UserLogin != null)
            {
                if (GlobalProperties.UserLogin.UserID != 0)
                {
                    username.InnerHtml = GlobalProperties.UserLogin.Username.ToUpper();
                    rolename.InnerHtml = GlobalProperties.UserLogin.RoleName.ToUpper();
                    spanLoginName.InnerText = "WELCOME " + GlobalProperties.UserLogin.LoginName.ToUpper();
                    // The empty condition asks for the Tagline column of tbOwner with no filter.
                    lblName.Text = GlobalMethods.GetColumnValue("tbOwner", "Tagline", "");
                }
            }


           
            // The menu is built only on the first request, so the menu lookup does not run on
            // postbacks.
            if (!this.IsPostBack)
            {
                //load the role menu
                try
                {
                    sidebar.InnerHtml = BuildMainMenu().ToString();
                }
                catch (Exception ex)
                {

                }
            }

        }


        /// <summary>
        /// Event occurs on the click on logout link button.
        /// The session variable UserAccess, MainMenu and PageAccess are also killed.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">EventArgs</param>
        protected void lnklogout_Click(object sender, EventArgs e)
        {
            // The logout is recorded while GlobalProperties.UserLogin is still readable, before
            // the session is cleared.
            Security.DataAccessLayer.User user = new Security.DataAccessLayer.User();
            user.UpdateLogoutInfo(GlobalProperties.UserLogin.UserID);
            Session.Abandon();
            // Abandon takes effect only at the end of the request, so RemoveAll empties the
            // session items at once for the rest of this request.
            Session.RemoveAll();
            FormsAuthentication.SignOut();
            // The logout=true query parameter marks the redirect as coming from a logout.
            Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx?logout=true"));
        }
        /// <summary>
        /// A page-method version of logout that does not redirect; it returns 1 so the calling
        /// script can go to the next page itself.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int Logout()
        {
            Security.DataAccessLayer.User user = new Security.DataAccessLayer.User();
            user.UpdateLogoutInfo(GlobalProperties.UserLogin.UserID);
            System.Web.HttpContext.Current.Session.Abandon();
            System.Web.HttpContext.Current.Session.RemoveAll();
            FormsAuthentication.SignOut();
            return 1;
        }
        
    }
}

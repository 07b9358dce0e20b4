/*
 * Runs the login page. On every load it writes two fixed dates into GlobalProperties and, once
 * today is past the later one, hides the login button and starts a client-side script. On submit,
 * btnLogin_Click checks the fields, authenticates through oBLUser, rejects locked accounts, and
 * stores the user and the settings list in GlobalProperties before redirecting. Every failure path
 * keeps the user on this page with a message in lblLoginErrorMsg.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using Security.BusinessLogic;
using Security.BusinessObjects;
using System.Web.Configuration;

namespace ObneLix
{
    /// <summary>
    /// This is the login page of the application.
    /// </summary>
    public partial class Default : System.Web.UI.Page
    {
        // Business Logic variable
        Security.BusinessLogic.UserAccess.User oBLUser = new Security.BusinessLogic.UserAccess.User();
        /// <summary>
        /// There is no IsPostBack check, so both GlobalProperties dates are reset and the cutoff
        /// test repeats on every request, including the postback from the login button.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
           
             GlobalProperties.NRFDate = System.DateTime.Parse("10/Jun/2017");
            GlobalProperties.NRTDate = System.DateTime.Parse("20/Dec/2018");
            
            // Only date parts are compared, so the button stays visible through the whole of the
            // NRTDate day and is hidden from the next day on.
            if (DateTime.Now.Date > GlobalProperties.NRTDate)
            {
                btnLogin.Visible = false;
                // The script runs in the browser after load and only changes location.hash; the
                // key "Not Registered" stops the same script being registered twice on one page.
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Not Registered", "location.hash='#Unauthorized';", true);
            }

            
        }

        /// <summary>
        /// Event to occur on click on Login Button
        /// Authenticate the User and takes to the Dashboard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (txtUserID.Text != "")
            {
                if (txtPassword.Text != "")
                {
                    // A password holding ";" or "--" is refused before any authentication call,
                    // with the same text as bad credentials.
                    if (!txtPassword.Text.Contains(";") && !txtPassword.Text.Contains("--"))
                    {
                        UserLogin userLogin;
                        bool loggingSuccess = false;
                        string url = "";
                      
                        try
                        {
                            // A null result is treated as failed credentials; an exception thrown
                            // here goes to the catch below.
                            userLogin = oBLUser.AuthenticateUser(txtUserID.Text, txtPassword.Text);
                            if (userLogin != null)
                            {
                                // A locked account returns before GlobalProperties.UserLogin is
                                // set, so no user is stored and no redirect happens.
                                if ((userLogin).IsLock == 1)
                                {
                                    lblLoginErrorMsg.Text = "User Locked";
                                    return;
                                }
                                // Add the user in the Session
                                GlobalProperties.UserLogin = userLogin;


                                // Settings are loaded only after a successful, unlocked login, and
                                // are stored for the session with the user.
                                BOSettingList settingList = new BOSettingList();
                                BLSettings oBLSettings = new BLSettings();
                                settingList = oBLSettings.GetSettingList();
                                GlobalProperties.Settings = settingList;
                               
                                url = "Pages/Dashboard.aspx";

                                // This will be executed only
                                // 1) after logout the user.
                                // 2) when url is directly typed.
                                string returnUrl = Context.Request.QueryString["ReturnUrl"];
                                // ReturnUrl replaces the dashboard only when it is relative and
                                // does not start with "//", "/\" or "\", prefixes a browser can
                                // read as pointing at another host.
                                if (!String.IsNullOrEmpty(returnUrl) && Uri.IsWellFormedUriString(returnUrl, UriKind.Relative)
                                    && !returnUrl.StartsWith("//") && !returnUrl.StartsWith("/\\") && !returnUrl.StartsWith("\\"))
                                {
                                    url = returnUrl;
                                }

                                loggingSuccess = true;
                            }
                            else
                            {
                                lblLoginErrorMsg.Text="Invalid User ID/Password.";
                                // Only the user ID is cleared and focused after a failed attempt.
                                txtUserID.Text = "";
                                txtUserID.Focus();
                            }
                             
                         }
                        catch (Exception ex)
                        {
                            // Only the exception message is logged. loggingSuccess stays false, so
                            // no redirect follows.
                            GlobalMethods.WriteError(ex.Message);
                            lblLoginErrorMsg.Text = "Some Error Occured";
                        }

                        // The redirect sits outside the try because Response.Redirect(string) ends
                        // the response by throwing ThreadAbortException. Inside the try, the catch
                        // would log it and overwrite the message.
                        if (loggingSuccess)
                            Response.Redirect(url);
                    }
                    else
                    {
                            lblLoginErrorMsg.Text = "Invalid User ID/Password.";
                        return;
                    }
                }
                else
                {
                    lblLoginErrorMsg.Text = "Password is missing";
                    txtPassword.Focus();
                    return;
                }
            }
            else
            {
                lblLoginErrorMsg.Text = "User ID is missing";
                txtUserID.Focus();
            }
        }
    }
}

/*
 * Static checks that a signed-in user exists for the current web request. CheckActiveSession
 * redirects to the default page when GlobalProperties.UserLogin is null. CheckSession instead
 * answers with status 403, writes the login URL as the body, and returns false so the caller can
 * stop. Both cast the current handler to a Page to resolve ~/Default.aspx, so they must run during
 * a page request.
 */
using System;
using Common;

namespace Security.BusinessLogic.UserAccess
{
    public class UserSession
    {
        #region Constructors

        public UserSession()
        {
        }

        #endregion

        #region Methods

        public static void CheckActiveSession()
        {
            try
            {
                // ReturnUrl is the raw URL of the current request, for example
                // ~/Default.aspx?logout=true&ReturnUrl=/Page.aspx?id=5 once resolved.
                if (GlobalProperties.UserLogin == null)
                    System.Web.HttpContext.Current.Response.Redirect(((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveUrl("~/Default.aspx") + "?logout=true&ReturnUrl=" + System.Web.HttpContext.Current.Request.RawUrl);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        public static bool CheckSession()
        {
            // Reads the session key directly rather than going through GlobalProperties as
            // CheckActiveSession does.
            if (System.Web.HttpContext.Current.Session["UserLogin"] == null)
            {
                System.Web.HttpContext.Current.Response.Clear();
                System.Web.HttpContext.Current.Response.StatusCode = 403;
                // ReturnUrl is taken from the Referer header, so the request must carry one. The
                // whole body is just the resolved login URL.
                System.Web.HttpContext.Current.Response.Write(((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveUrl("~/Default.aspx") + "?logout=true&ReturnUrl=" + System.Web.HttpContext.Current.Request.UrlReferrer.PathAndQuery);
                return false;
            }
            else
                return true;
        }

        #endregion
    }
}

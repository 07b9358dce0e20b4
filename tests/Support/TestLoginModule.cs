// Test-only HTTP module (copied into the tests' own web root as App_Code; never in the product's Web.config).
// A request with the header X-Test-Login: user:password gets that user into its session as the login page
// puts it there: the user from AuthenticateUser and the settings list.
using System;
using System.Web;

public class TestLoginModule : IHttpModule
{
    public void Init(HttpApplication application)
    {
        application.AcquireRequestState += delegate (object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            string login = context.Request.Headers["X-Test-Login"];
            if (context.Session == null || string.IsNullOrEmpty(login) || context.Session["UserLogin"] != null)
                return;
            string[] parts = login.Split(new[] { ':' }, 2);
            Common.GlobalProperties.UserLogin = new Security.BusinessLogic.UserAccess.User().AuthenticateUser(parts[0], parts[1]);
            Common.GlobalProperties.Settings = new Masters.BusinessLogic.BLSettings().GetSettingList();
        };
    }

    public void Dispose()
    {
    }
}

using NUnit.Framework;

namespace ObneLix.Tests.Foundation
{
    public class LoginTests
    {
        [Test]
        public void LoginPageIsClosedAfterTheExpiryDate()
        {
            Site site = new Site(loggedIn: false);
            string html = site.Get("Default.aspx");
            StringAssert.Contains("location.hash='#Unauthorized'", html);
            StringAssert.DoesNotContain("btnLogin", html);
            StringAssert.Contains("id=\"Unauthorized\"", html);
        }
    }
}

using System;
using NUnit.Framework;

namespace ObneLix.Tests
{
    /// <summary>
    /// The print links as the code writes them: report/ in lower case, while the folder is Report/. Ordered before the
    /// other namespaces' tests, so that no right-case request has compiled the report page first on the fresh site.
    /// </summary>
    [Order(1)]
    public class ReportFolderTests
    {
        [Test]
        public void ALowerCasePrintLinkOpensTheReportOnAFreshSite()
        {
            const string page = "Pages/Master/Sample.aspx";
            var site = new Site();
            string link = (string)site.Call(page, "Print", new { ID = 1 });
            StringAssert.StartsWith("../../report/DisplayReport.aspx?", link);
            StringAssert.Contains("Blood", site.Open(new Uri(new Uri(new Uri(Site.BaseUrl), page), link).ToString()));
        }
    }
}

/*
 * Reads the database connection string and the report-server settings from the application
 * configuration through ConfigurationManager. Each value is exposed as a static member, so callers
 * need no instance. Each value is looked up again on every call.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Common
{
    public class AppConfiguration
    {
        public AppConfiguration()
        {

        }

        public static string ConnectionString()
        {
            string result = "";
            try
            {
                // The connection-string indexer returns null for a name that is not configured, so
                // ToString throws NullReferenceException and the catch passes it on unchanged.
                result = ConfigurationManager.ConnectionStrings["ConStrSaralSystem"].ToString();
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        public static string ReportServer()
        {
            try
            {
                // AppSettings returns null for a missing key, so an absent entry shows up as
                // NullReferenceException rather than an empty string. The three credential
                // properties below behave the same way.
                return ConfigurationManager.AppSettings["ReportServer"].ToString();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static string ReportServerUsername
        {
            get { return ConfigurationManager.AppSettings["RSUsername"].ToString(); }
        }

        public static string ReportServerPassword
        {
            get { return ConfigurationManager.AppSettings["RSPassword"].ToString(); }
        }

        public static string ReportServerDomain
        {
            get { return ConfigurationManager.AppSettings["RSDomain"].ToString(); }
        }
    }
}

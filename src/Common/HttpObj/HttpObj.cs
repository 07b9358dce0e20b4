/*
 * Centralizes the string keys used to store values in page ViewState and in session state, grouped
 * in two nested static classes. Callers write HttpObj.ViewState.RoleID instead of literal key
 * text. Each property just returns a private constant.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Common.HttpObj
{
    public class HttpObj
    {

        public HttpObj()
        {
        }
        public static class ViewState
        {
            private const string _isOldFormsList = "IsOldFormsList";
            public static string IsOldFormsList
            {
                get { return _isOldFormsList; }
            }

            

            private const string _isOldReportsList = "IsOldReportsList";
            public static string IsOldReportsList
            {
                get { return _isOldReportsList; }
            }

            private const string _roleID = "RoleID";
            public static string RoleID
            {
                get { return _roleID; }
            }

           
            
        }

        public static class Session
        {
            /// <summary>
            /// The stored key keeps the "Is" prefix even though the property name drops it. Both
            /// groups therefore use identical key strings in their separate collections.
            /// </summary>
            private const string _oldFormsList = "IsOldFormsList";
            public static string OldFormsList
            {
                get { return _oldFormsList; }
            }

            private const string _oldReportsList = "IsOldReportsList";
            public static string OldReportsList
            {
                get { return _oldReportsList; }
            }
        }
    }
}

using System;
using System.Web;
using Security.BusinessObjects;

namespace Common
{
    /// <summary>
    /// Per-user login state lives in Session, and so do FromDate and ToDate; NRFDate and NRTDate
    /// are plain statics shared by all users.
    /// </summary>
    public static class GlobalProperties
    {
        public static UserLogin UserLogin
        {
            // Returns null when no user has logged in this session; the cast throws if another
            // type was stored under the key.
            get { return (UserLogin)HttpContext.Current.Session["UserLogin"]; }
            set { HttpContext.Current.Session["UserLogin"] = value; }
        }

        public static Masters.BusinessObjects.BOSettingList Settings
        {
            get { return (Masters.BusinessObjects.BOSettingList)HttpContext.Current.Session["Settings"]; }
            set { HttpContext.Current.Session["Settings"] = value; }
        }

        public static Security.BusinessObjects.BOPatientLogin PatientLogin
        {
            get { return (Security.BusinessObjects.BOPatientLogin)HttpContext.Current.Session["PatientLogin"]; }
            set { HttpContext.Current.Session["PatientLogin"] = value; }
        }

        /// <summary>
        /// Static auto-properties are shared across every request and session, so one user's value
        /// is seen by all.
        /// </summary>
        public static System.DateTime NRFDate { get; set; }

        public static System.DateTime NRTDate { get; set; }

        private static System.DateTime GetSessionDate(string key)
        {
            object value = HttpContext.Current.Session[key];
            return value == null ? default(System.DateTime) : (System.DateTime)value;
        }

        /// <summary>
        /// FromDate is stored in Session, so each user keeps their own value.
        /// </summary>
        public static System.DateTime FromDate
        {
            get { return GetSessionDate("FromDate"); }
            set { HttpContext.Current.Session["FromDate"] = value; }
        }

        public static System.DateTime ToDate
        {
            get { return GetSessionDate("ToDate"); }
            set { HttpContext.Current.Session["ToDate"] = value; }
        }
    }
}

/*
 * Serves page methods that client script calls for lookup data: the list of states, the cities of
 * a state, the logged-in user's rights on a form, the server's date and time, and a doctor's
 * ProID. Every method except GetServerDateTime first calls UserSession.CheckSession and returns
 * null or 0 when that check fails, so callers must handle an empty reply. Errors from the
 * form-authority lookup are logged rather than passed to the client.
 */
using System;
using System.Web.UI;
using Masters.BusinessObjects;
using System.Globalization;
using System.Threading;
using Masters.BusinessLogic;
using System.Web.Services;
using Common;
using Security.BusinessLogic.UserAccess;
using Security.BusinessObjects;
using Security.BusinessLogic;
using System.Web;
using System.Net.NetworkInformation;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Services.Configuration;

namespace ObneLix
{
    public partial class Helper : System.Web.UI.Page
    {
        [WebMethod]
        public static State[] BindStates()
        {
            // The client gets null rather than an error when the session check fails.
            if (!UserSession.CheckSession())
                return null;
            States obj = new States();
            StateList list = new StateList();

            list = obj.GetStateList();
            return list.ToArray();
        }

      
        [WebMethod]
        public static City[] BindCities(short stateid)
        {
            if (!UserSession.CheckSession())
                return null;
            // A stateid of 0 counts as no state chosen and returns null without querying.
            if (stateid == 0)
                return null;

            Cities obj = new Cities();
            CityList list = new CityList();

            list = obj.GetCityListByStateID(stateid, 0);

            return list.ToArray();
        }

      
        [WebMethod]
        public static Security.BusinessObjects.FormAuthority CheckRoleAuthority(short FormID)
        {
            if (!UserSession.CheckSession())
                return null;
            Security.BusinessObjects.FormAuthority formAuthority = null;
            Security.BusinessLogic.FormAuthority oBLFormAuthority = new Security.BusinessLogic.FormAuthority();

            try
            {
                // The user ID comes from the server-side GlobalProperties.UserLogin, not from the
                // client, so the rights returned are always those of the session user.
                formAuthority = oBLFormAuthority.GetFormAuthority(GlobalProperties.UserLogin.UserID, FormID);
            }
            catch (Exception ex)
            {
                // formAuthority is still null at this point, so the client receives null after the
                // error is logged.
                GlobalMethods.WriteError(ex.Message);
                return formAuthority;
            }

            return formAuthority;
        }

     
        [WebMethod]
        public static string GetServerDateTime()
        {
            // This method does not check the session.
            DateTime ServerDateTime;
            ServerDateTime = DateTime.Now;
            // Setting en-US on the thread makes the returned text use the general format,
            // month/day/year followed by 12-hour time with AM or PM.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
             ServerDateTime.ToString("d");

            return ServerDateTime.ToString(""); ;
        }

        /// <summary>
        /// Gets the ProID of the given doctor.
        /// </summary>
        /// <param name="DoctorID"></param>
        /// <returns></returns>
        [WebMethod]
        public static int GetProID(int DoctorID)
        {
            if (!UserSession.CheckSession())
                return 0;
            // The doctor ID is added to the condition text as a number, because its type is int.
            string Value = GlobalMethods.GetColumnValue("tbDoctor", "ProID", " ID=" + DoctorID);

            int ProID;
            // TryParse leaves ProID at 0 when the value is empty or not numeric, which is the same
            // reply the client gets when the session check fails.
            Int32.TryParse(Value, out ProID);

            return ProID;
        }
    }
}

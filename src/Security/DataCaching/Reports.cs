using System;
using System.Web;
using Common;
using System.Data;
using Security.BusinessObjects;
using System.Web.Caching;

namespace Security.DataCaching
{
    /// <summary>
    /// This class is responsible for all the caching functionalities related to Report BOs
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Reports()
        { }


        /// <summary>
        /// Function to get the cached list of available reports of the user.
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <returns>DataSet of reports</returns>
        public DataSet GetListOfAvailableReports(int userID)
        {
            string cache = "";
            DataSet ds;
            try
            {
                cache = "Reports" + "-" + userID.ToString();
                ds = (DataSet)HttpRuntime.Cache[cache];
                return ds;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The list of available reports is not cached.
        /// </summary>
        /// <param name="ds">DataSet object</param>
        /// <param name="userID">UserID</param>
        public void AddListOfAvailableReports(DataSet ds, int userID)
        {
        }

        /// <summary>
        /// Function to get the cached report authorities and parameters of the user.
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <param name="reportID">ReportID</param>
        /// <returns>ReportInfo object</returns>
        public ReportInfo GetReportAuthoritiesAndParameters(int userID, int reportID)
        {
            string cache = "";
            ReportInfo reportInfo;
            try
            {
                cache = "ReportParamAndAuthority-" + userID.ToString() + "-" + reportID.ToString();
                reportInfo = (ReportInfo)HttpRuntime.Cache[cache];
                return reportInfo;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The ReportInfo object is not cached.
        /// </summary>
        /// <param name="reportInfo">ReportInfo object</param>
        /// <param name="userID">UserID</param>
        /// <param name="reportID">ReportID</param>
        public void AddReportAuthoritiesAndParameters(ReportInfo reportInfo, int userID, int reportID)
        {
        }
    }
}

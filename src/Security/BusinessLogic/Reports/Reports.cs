/*
 * Business-layer facade for reports. Calls for the report tree, per-user report permissions with
 * parameters, and report data go to one data-layer Reports instance. Location lists come from the
 * Masters business layer instead, through a new instance on each call. Every method returns the
 * lower layer's result as it is and rethrows its exceptions unchanged.
 */
using System;
using System.Data;
using Security.BusinessObjects;
using Database.Common;
namespace Security.BusinessLogic.Reports
{
    public class Reports
    {
        #region Data Access

        Security.DataAccessLayer.Reports.Reports oDLReports = new Security.DataAccessLayer.Reports.Reports();

        #endregion

        #region Constructor

        public Reports()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// In the returned DataSet the first table is named MainReports and carries a ChildReports
        /// relation from ReportID to ParentReportID, so callers can walk sub-reports with
        /// GetChildRows.
        /// </summary>
        public DataSet GetListOfAvailableReports(int userID)
        {
            try
            {
                return oDLReports.GetListOfAvailableReports(userID);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }

        }

        /// <summary>
        /// Returns null when the user has no row for that report. Otherwise it returns the report's
        /// details, its view, print and export rights, and its parameter list.
        /// </summary>
        public ReportInfo GetReportAuthoritiesAndParameters(int userID, int reportID)
        {
            try
            {
                return oDLReports.GetReportAuthoritiesAndParameters(userID,reportID);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Creates a new Masters Locations object on each call rather than keeping one in a field.
        /// </summary>
        public Masters.BusinessObjects.LocationList GetLocationList()
        {
            Masters.BusinessLogic.Locations oBLLocations = new Masters.BusinessLogic.Locations();
            try
            {
                return oBLLocations.GetLocationList();
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Runs the named procedure with the given parameters and returns only the first result
        /// table, or null when no DataSet came back.
        /// </summary>
        public DataTable GetReportData(string prodecureName, ParameterList SQLParam)
        {
            try
            {
                return oDLReports.GetReportData(prodecureName, SQLParam);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Same call as GetReportData, but it keeps every result table, for reports that return
        /// several sets.
        /// </summary>
        public DataSet GetReportDataMIS(string prodecureName, ParameterList SQLParam)
        {
            try
            {
                return oDLReports.GetReportDataMIS(prodecureName, SQLParam);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }
        #endregion
    }
}

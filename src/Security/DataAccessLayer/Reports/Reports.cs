/*
 * Serves report data through stored procedures. GetListOfAvailableReports returns a user's reports
 * as one self-related table. GetReportAuthoritiesAndParameters reads a report's details and rights
 * from one result set and its parameters from the next, maps each parameter ID to a ParameterType,
 * and hands the result to the data-caching Reports. The last two methods run a named procedure and
 * return its first table or its whole DataSet.
 */
using System;
using System.Data;
using Database;
using Database.Common;
using Security.BusinessObjects;
using Security.DataCaching;
namespace Security.DataAccessLayer.Reports
{
    public class Reports
    {
        #region Constructors

        public Reports()
        {
        }

        #endregion

        #region Data Caching

        Security.DataCaching.Reports oDCReports = new Security.DataCaching.Reports();

        #endregion

        #region Methods

        public DataSet GetListOfAvailableReports(int userID)
        {

            DataSet dsAvailableReports = null;
            try
            {
                if (dsAvailableReports == null)
                {
                    // userID is an int, so the EXEC text holds only its digits. The result must
                    // contain at least one table for Tables[0] to work.
                    dsAvailableReports = DatabaseHelper.ExecuteQuery.ExecuteDataSet("EXEC usp_SECURITY_GetReportList " + userID.ToString());
                    if (dsAvailableReports != null)
                    {
                        dsAvailableReports.Tables[0].TableName = "MainReports";
                        // Adds a relation inside one table, from ReportID to ParentReportID, so
                        // GetChildRows on a report row yields its sub-reports. Creating it with
                        // default constraints needs ReportID to be unique.
                        dsAvailableReports.Relations.Add("ChildReports", dsAvailableReports.Tables["MainReports"].Columns["ReportID"], dsAvailableReports.Tables["MainReports"].Columns["ParentReportID"]);
                    }
                }
                return dsAvailableReports;
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }

        public ReportInfo GetReportAuthoritiesAndParameters(int userID, int reportID)
        {
            string SPName = "";
            ParameterList SQLParam = new ParameterList();
            DataTableReader dr;
            ReportInfo oBOReportInfo = null;
            try
            {
              
                if (oBOReportInfo == null)
                {
                    SPName = "usp_SECURITY_GetReportAuthorityAndParameters";

                    SQLParam.Add(new SQLParameter("@UserID", userID));
                    SQLParam.Add(new SQLParameter("@ReportID", reportID));

                    dr = DatabaseHelper.ExecuteQuery.ExecuteReader(SPName, SQLParam);

                    // With no first row the method skips the parameters and returns null.
                    if (dr.Read())
                    {
                        oBOReportInfo = new ReportInfo();
                        // The ID comes from the argument, not from a column. Every flag column
                        // must be non-null for Convert.ToBoolean.
                        oBOReportInfo.ReportID = reportID;
                        oBOReportInfo.ReportName = dr["ReportName"].ToString();
                        oBOReportInfo.ReportLocation = dr["ReportLocation"].ToString();
                        oBOReportInfo.ReportSQL = dr["ReportSQL"].ToString();
                        oBOReportInfo.IsProcedure = Convert.ToBoolean(dr["IsProcedure"]);
                        oBOReportInfo.CanViewReport= Convert.ToBoolean(dr["CanViewReport"]);
                        oBOReportInfo.CanPrintReport = Convert.ToBoolean(dr["CanPrintReport"]);
                        oBOReportInfo.CanExportReport = Convert.ToBoolean(dr["CanExportReport"]);

                        // Moves to the second result set, where each row describes one parameter
                        // of this report.
                        dr.NextResult();
                        if (dr.HasRows)
                        {

                            while (dr.Read())
                            {
                                ReportParameter oBOReportParameter = new ReportParameter();
                                // IDs 1 to 4 map to StartDate, EndDate, AsOnDate and FilterOnText.
                                // Any other ID leaves Parameter at the enum's default value.
                                switch (Convert.ToInt32(dr["ParameterID"]))
                                {
                                    case 1:
                                        oBOReportParameter.Parameter = Daltara.Common.ParameterType.StartDate;
                                        break;
                                    case 2:
                                        oBOReportParameter.Parameter = Daltara.Common.ParameterType.EndDate;
                                        break;
                                    case 3:
                                        oBOReportParameter.Parameter = Daltara.Common.ParameterType.AsOnDate;
                                        break;
                                    case 4:
                                        oBOReportParameter.Parameter = Daltara.Common.ParameterType.FilterOnText;
                                        break; 
                                }
                                // Setting DefaultValue also sets SelectedValue. A null default
                                // leaves both as empty strings.
                                if (dr["DefaultValue"] != DBNull.Value)
                                {
                                    oBOReportParameter.DefaultValue = dr["DefaultValue"].ToString();
                                }
                                // DisplayParameter must be non-null, while the optional text
                                // columns below keep their empty-string defaults on null.
                                oBOReportParameter.DisplayParameter = Convert.ToBoolean(dr["DisplayParameter"]);


                                if (dr["DatabaseMappingField"] != DBNull.Value)
                                {
                                    oBOReportParameter.DatabaseMappingField = dr["DatabaseMappingField"].ToString();
                                }

                                if (dr["DisplayParameterName"] != DBNull.Value)
                                {
                                    oBOReportParameter.DisplayParameterName = dr["DisplayParameterName"].ToString();
                                }

                                oBOReportInfo.ReportParameterList.Add(oBOReportParameter);
                            }
                        }
                    }

                    dr.Close();

                   
                    // Runs on every call, including when no row was found, in which case null is
                    // passed along with the user and report IDs.
                    oDCReports.AddReportAuthoritiesAndParameters(oBOReportInfo, userID, reportID);
                }

                return oBOReportInfo;
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }


        public DataTable GetReportData(string prodecureName, ParameterList SQLParam)
        {

            DataTable dsAvailableReports = null;
            DataSet dsRep = null;

            // The procedure name and parameters come straight from the caller. The first result
            // table is returned, or null when no DataSet came back.
            dsRep = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(prodecureName, SQLParam);
            if (dsRep != null)
            {
                dsAvailableReports = dsRep.Tables[0];
            }
            return dsAvailableReports;
        }
        public DataSet GetReportDataMIS(string prodecureName, ParameterList SQLParam)
        {
            DataSet dsAvailableReports = null;

            // Returns every result table, so callers can read reports with several sets.
            dsAvailableReports = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(prodecureName, SQLParam);
            return dsAvailableReports;
        }
        #endregion

    }
}

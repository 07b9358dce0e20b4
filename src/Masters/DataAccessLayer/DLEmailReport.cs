/*
 * Fetches booking rows for emailing reports. The caller's filter text goes to a stored procedure
 * as its single @whr parameter, and each returned row becomes a BOEmailReport in a list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Database;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;



namespace Masters.DataAccessLayer
{
    public class DLEmailReport
    {

        /// <summary>
        /// Returns one item per row, in reader order, or an empty list when nothing matches. The
        /// reader is closed after the loop, just before the list is returned.
        /// </summary>
        public List<BOEmailReport> GetObjectList(string whr)
        {
            String sqlCommand = "";
            DataTableReader objSqlDataReader;
            List<BOEmailReport> lstEmailReport = new List<BOEmailReport>();
            BOEmailReport objEmailReport = null;
            ParameterList objPara = new ParameterList();
            try
            {
                sqlCommand = "[usp_TRANSACTIONS_GetBookingList_EmailReport]";
                objPara.Add(new SQLParameter("@whr", whr));
                objSqlDataReader = ExecuteQuery.ExecuteReader(sqlCommand, objPara);
                while (objSqlDataReader.Read())
                {
                    objEmailReport = new BOEmailReport();

                    // BookingID, CentreID, CentreNo and RegNo are converted from raw values and
                    // throw InvalidCastException on DBNull. The other columns, BookingDate
                    // included, are kept as strings.
                    objEmailReport.BookingID = Convert.ToInt32(objSqlDataReader["BookingID"]);
                    objEmailReport.CentreID = Convert.ToInt32(objSqlDataReader["CentreID"]);
                    objEmailReport.BookingDate = objSqlDataReader["BookingDate"].ToString();
                    objEmailReport.Code = objSqlDataReader["Code"].ToString();
                    objEmailReport.CentreNo = Convert.ToInt32(objSqlDataReader["CentreNo"]);
                    objEmailReport.RegNo = Convert.ToInt32(objSqlDataReader["RegNo"]);
                    objEmailReport.RecordNo = objSqlDataReader["RecordNo"].ToString();
                    objEmailReport.Patient = objSqlDataReader["Patient"].ToString();
                    objEmailReport.DoctorName = objSqlDataReader["DoctorName"].ToString();
                    objEmailReport.TestList = objSqlDataReader["TestList"].ToString();
                    objEmailReport.PatientEmail = objSqlDataReader["PatientEmail"].ToString();
                    objEmailReport.CentreEmail = objSqlDataReader["CentreEmail"].ToString();

                    
                    lstEmailReport.Add(objEmailReport);
                }
                objSqlDataReader.Close();
                return lstEmailReport;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}

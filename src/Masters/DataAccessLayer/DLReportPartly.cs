/*
 * Reads booking data through two stored procedures. GetObjectList maps each row returned for one
 * date onto a BOReportPartly. GetObject reads a two-table DataSet for one booking: header fields
 * come from the first row of table 0, and each row of table 1 becomes one
 * BOReportPartlyBookingTestList. The class holds no state, and the two methods do not depend on
 * each other.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLReportPartly
    {
        /// <summary>
        /// Date is passed to the procedure as the caller's string, without parsing, so its accepted
        /// format is whatever the procedure accepts. The reader is closed after the last row, and
        /// the list is empty when no bookings match.
        /// </summary>
        public BOReportPartlyList GetObjectList(string Date)
        {
            string ssql = "";
            DataTableReader dr;
            BOReportPartlyList listBODepartment = new BOReportPartlyList();
            BOReportPartly oBODepartment = null;
            try
            {
                ssql = "[usp_TRANSACTIONS_GetBookingList_ReportPartly]";
                ParameterList oParameterList = new ParameterList();
                oParameterList.Add(new SQLParameter("@Date", Date));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);
                while (dr.Read())
                {
                    oBODepartment = new BOReportPartly();
                    oBODepartment.BookingID = Convert.ToInt32(dr["BookingID"]);
                    oBODepartment.Code = dr["Code"].ToString();
                    oBODepartment.CentreNo = Convert.ToInt32(dr["CentreNo"]);
                    // RegNo and CentreNo are converted to integers here, so a NULL or non-numeric
                    // value in either column throws and aborts the list.
                    oBODepartment.RegNo = Convert.ToInt32(dr["RegNo"]);
                    oBODepartment.RecordNo = dr["RecordNo"].ToString();
                    oBODepartment.Patient = dr["Patient"].ToString();
                    oBODepartment.DoctorName = dr["DoctorName"].ToString();
                    oBODepartment.CentreID =  Convert.ToInt32(dr["CentreID"]);
                    listBODepartment.Add(oBODepartment);
                }
                dr.Close();
                return listBODepartment;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// IsProfileBreak is passed straight through to the procedure as an int; this method does
        /// not branch on it. Table 0 must hold at least one row, otherwise Rows[0] throws; any
        /// extra header rows are ignored.
        /// </summary>
        public BOReportPartlyBooking GetObject(int BookingID, int IsProfileBreak)
        {
            string ssql = "";
            System.Data.DataSet dr;
            BOReportPartlyBookingTestList obj = null;
            BOReportPartlyBooking oBODepartment = null;
            try
            {
                ssql = "[usp_TRANSACTIONS_GetReportPartlyDetailsByBID]";
                ParameterList oParameterList = new ParameterList();
                oParameterList.Add(new SQLParameter("@BookingID", BookingID));
                oParameterList.Add(new SQLParameter("@IsProfileBreak", IsProfileBreak));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteDataSet(ssql, oParameterList);
                oBODepartment = new BOReportPartlyBooking();
                oBODepartment.BookingID = Convert.ToInt32(dr.Tables[0].Rows[0]["BookingID"]);
                oBODepartment.BookingDate = dr.Tables[0].Rows[0]["BookingDate"].ToString();
                oBODepartment.CentreNo = Convert.ToInt32(dr.Tables[0].Rows[0]["CentreNo"]);
                oBODepartment.RegNo = Convert.ToInt32(dr.Tables[0].Rows[0]["RegNo"]);
                oBODepartment.RecordNo = dr.Tables[0].Rows[0]["RecordNo"].ToString();
                oBODepartment.Patient = dr.Tables[0].Rows[0]["Patient"].ToString();
                oBODepartment.DoctorName = dr.Tables[0].Rows[0]["DoctorName"].ToString();

                // The test list is always created, so callers get an empty list rather than null
                // when table 1 has no rows.
                oBODepartment.ReportPartlyBookingTestList = new List<BOReportPartlyBookingTestList>();
                if (dr.Tables[1].Rows.Count > 0)
                {
                    for (int i = 0; i < dr.Tables[1].Rows.Count; i++)
                    {
                        obj = new BOReportPartlyBookingTestList();
                        obj.ProfileID = Convert.ToInt32(dr.Tables[1].Rows[i]["ProfileID"]);
                        obj.TestID = Convert.ToInt32(dr.Tables[1].Rows[i]["TestID"]);
                        obj.TestCode = dr.Tables[1].Rows[i]["TestCode"].ToString();
                        obj.NewPage = dr.Tables[1].Rows[i]["NewPage"].ToString();
                        obj.FootNote = dr.Tables[1].Rows[i]["FootNote"].ToString();
                        // The source column is spelled Statuss and must keep matching the
                        // procedure's column name, or the read throws.
                        obj.Status = dr.Tables[1].Rows[i]["Statuss"].ToString();
                        oBODepartment.ReportPartlyBookingTestList.Add(obj);
                    }
                }
                return oBODepartment;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

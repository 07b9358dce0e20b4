/*
 * Fetches one of several report shapes from a single stored procedure, choosing the row type by
 * the BtnType string. GetNavigatorDetails passes the date range, session, doctor list, centre and
 * patient type straight to the procedure. It then maps each row into a BODoctorBilling,
 * BODoctorSummary, BOPatientDetail, BODoctorCollection or BODoctorBalance, depending on BtnType.
 * The result is returned as Object holding a List of the matching type, so the caller must cast it
 * using the same BtnType it passed in. The DrAmtWithoutDis flag is not sent to the database; it
 * only picks which precomputed doctor amount is copied into DrAmt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLNavigator
    {
        /// <summary>
        /// FDate, TDate, DocIds and PType are sent as strings with no parsing or checking here, so
        /// their format must be whatever the procedure expects. The query runs before BtnType is
        /// tested, so an unrecognised BtnType still executes the procedure and then returns null,
        /// while a recognised one with no rows returns an empty list.
        /// </summary>
        public Object GetNavigatorDetails(string BtnType, string FDate, string TDate, int SessionID, string DocIds, int CentreID, string PType, bool DrAmtWithoutDis)
        {
            Object oList = null;
            string spName = "";
            DataTableReader oReader;
            ParameterList spParameterList = new ParameterList();            

            try
            {
                // The square brackets quote the procedure name as a SQL Server identifier and are
                // passed to the helper as part of the name.
                spName = "[usp_TRANSACTIONS_GetNavigatorDetails]";
                spParameterList.Add(new SQLParameter("@BtnType", BtnType));
                spParameterList.Add(new SQLParameter("@FDate", FDate));
                spParameterList.Add(new SQLParameter("@TDate", TDate));
                spParameterList.Add(new SQLParameter("@SessionID", SessionID));
                spParameterList.Add(new SQLParameter("@DocIds", DocIds));
                spParameterList.Add(new SQLParameter("@CentreID", CentreID));
                spParameterList.Add(new SQLParameter("@PType", PType));
                oReader = ExecuteQuery.ExecuteReader(spName, spParameterList);

                if (BtnType == "DoctorBilling")
                {
                    List<BODoctorBilling> oD = new List<BODoctorBilling>();
                    BODoctorBilling oNavigatorDetails = null;
                    while (oReader.Read())
                    {
                        oNavigatorDetails = new BODoctorBilling();
                        oNavigatorDetails.Date = oReader["BookingDate"].ToString();
                        oNavigatorDetails.Doctor = oReader["DoctorName"].ToString();
                        oNavigatorDetails.Patient = oReader["Patient"].ToString();
                        oNavigatorDetails.Tests = oReader["TestList"].ToString();
                        oNavigatorDetails.Amount = Convert.ToDouble(oReader["BookingAmount"]);
                        oNavigatorDetails.Dis = Convert.ToDouble(oReader["DisAmt"]);
                        oNavigatorDetails.Net = Convert.ToDouble(oReader["Net"]);
                        oNavigatorDetails.Paid = Convert.ToDouble(oReader["Paid"]);
                        oNavigatorDetails.Bal = Convert.ToDouble(oReader["Balance"]);
                        oNavigatorDetails.DoctorAmt = Convert.ToDouble(oReader["DrAmt"]);
                        oNavigatorDetails.DoctorDiscount = Convert.ToDouble(oReader["DrDiscount"]);
                        oNavigatorDetails.DoctorAmtWithoutDis = Convert.ToDouble(oReader["DoctorAmtWithoutDis"]);
                        oNavigatorDetails.DoctorAmtWithDis = Convert.ToDouble(oReader["DoctorAmtWithDis"]);
                        // DrAmt takes one of the two precomputed amounts: with DoctorAmtWithoutDis
                        // 500 and DoctorAmtWithDis 450, a true flag gives 500 and false gives 450.
                        // The summary and collection branches repeat the same choice.
                        oNavigatorDetails.DrAmt = DrAmtWithoutDis ? oNavigatorDetails.DoctorAmtWithoutDis : oNavigatorDetails.DoctorAmtWithDis;
                        oD.Add(oNavigatorDetails);
                    }
                    oList = oD;
                }
                else if (BtnType == "DoctorSummary")
                {
                    List<BODoctorSummary> oD = new List<BODoctorSummary>();
                    BODoctorSummary oNavigatorDetails = null;
                    while (oReader.Read())
                    {
                        oNavigatorDetails = new BODoctorSummary();
                        oNavigatorDetails.Date = oReader["BookingDate"].ToString();
                        oNavigatorDetails.Doctor = oReader["DoctorName"].ToString();
                        oNavigatorDetails.PType = oReader["PatientType"].ToString();
                        // CaseCount is converted to an int here, while the DoctorCollection branch
                        // keeps the same column as text.
                        oNavigatorDetails.CaseCount = Convert.ToInt32(oReader["CaseCount"]);                        
                        oNavigatorDetails.Amount = Convert.ToDouble(oReader["BookingAmount"]);
                        oNavigatorDetails.Dis = Convert.ToDouble(oReader["DisAmt"]);
                        oNavigatorDetails.Paid = Convert.ToDouble(oReader["Paid"]);
                        oNavigatorDetails.DoctorAmt = Convert.ToDouble(oReader["DrAmt"]);
                        oNavigatorDetails.DoctorDiscount = Convert.ToDouble(oReader["DrDiscount"]);
                        oNavigatorDetails.DoctorAmtWithoutDis = Convert.ToDouble(oReader["DoctorAmtWithoutDis"]);
                        oNavigatorDetails.DoctorAmtWithDis = Convert.ToDouble(oReader["DoctorAmtWithDis"]);
                        oNavigatorDetails.DrAmt = DrAmtWithoutDis ? oNavigatorDetails.DoctorAmtWithoutDis : oNavigatorDetails.DoctorAmtWithDis;
                        oD.Add(oNavigatorDetails);
                    }
                    oList = oD;
                }
                else if (BtnType == "PatientDetail")
                {
                    // Patient detail rows read only the booking amount and no discount, payment or
                    // doctor-share columns, so this result does not need to contain those columns.
                    List<BOPatientDetail> oD = new List<BOPatientDetail>();
                    BOPatientDetail oNavigatorDetails = null;
                    while (oReader.Read())
                    {
                        oNavigatorDetails = new BOPatientDetail();
                        oNavigatorDetails.Date = oReader["BookingDate"].ToString();
                        oNavigatorDetails.RegNo = oReader["RegNo"].ToString();
                        oNavigatorDetails.Patient = oReader["Patient"].ToString();
                        oNavigatorDetails.Doctor = oReader["DoctorName"].ToString();
                        oNavigatorDetails.PType = oReader["PatientType"].ToString();
                        oNavigatorDetails.Tests = oReader["TestList"].ToString();
                        oNavigatorDetails.Amount = Convert.ToDouble(oReader["BookingAmount"]);
                        oD.Add(oNavigatorDetails);
                    }
                    oList = oD;
                }
                else if (BtnType == "DoctorCollection")
                {
                    List<BODoctorCollection> oD = new List<BODoctorCollection>();
                    BODoctorCollection oNavigatorDetails = null;
                    while (oReader.Read())
                    {
                        oNavigatorDetails = new BODoctorCollection();
                        oNavigatorDetails.Doctor = oReader["DoctorName"].ToString();
                        // PatientCount is filled from CaseCount through ToString, so a DBNull
                        // count becomes an empty string instead of throwing. This branch reads no
                        // date column.
                        oNavigatorDetails.PatientCount = oReader["CaseCount"].ToString();
                        oNavigatorDetails.Amount = Convert.ToDouble(oReader["BookingAmount"]);
                        oNavigatorDetails.Dis = Convert.ToDouble(oReader["DisAmt"]);
                        oNavigatorDetails.Net = Convert.ToDouble(oReader["Net"]);
                        oNavigatorDetails.Paid = Convert.ToDouble(oReader["Paid"]);
                        oNavigatorDetails.Bal = Convert.ToDouble(oReader["Balance"]);
                        oNavigatorDetails.DoctorAmt = Convert.ToDouble(oReader["DrAmt"]);
                        oNavigatorDetails.DoctorDiscount = Convert.ToDouble(oReader["DrDiscount"]);
                        oNavigatorDetails.DoctorAmtWithoutDis = Convert.ToDouble(oReader["DoctorAmtWithoutDis"]);
                        oNavigatorDetails.DoctorAmtWithDis = Convert.ToDouble(oReader["DoctorAmtWithDis"]);
                        oNavigatorDetails.DrAmt = DrAmtWithoutDis ? oNavigatorDetails.DoctorAmtWithoutDis : oNavigatorDetails.DoctorAmtWithDis;
                        oD.Add(oNavigatorDetails);
                    }
                    oList = oD;
                }
                else if (BtnType == "DoctorBalance")
                {
                    // Balance rows take the booking-level amounts, including Net and Balance, but
                    // no doctor-share columns, so DrAmtWithoutDis has no effect for this BtnType.
                    List<BODoctorBalance> oD = new List<BODoctorBalance>();
                    BODoctorBalance oNavigatorDetails = null;
                    while (oReader.Read())
                    {
                        oNavigatorDetails = new BODoctorBalance();
                        oNavigatorDetails.Date = oReader["BookingDate"].ToString();
                        oNavigatorDetails.RegNo = oReader["RegNo"].ToString();
                        oNavigatorDetails.Patient = oReader["Patient"].ToString();
                        oNavigatorDetails.Doctor = oReader["DoctorName"].ToString();
                        oNavigatorDetails.PType = oReader["PatientType"].ToString();
                        oNavigatorDetails.Tests = oReader["TestList"].ToString();
                        oNavigatorDetails.Amount = Convert.ToDouble(oReader["BookingAmount"]);
                        oNavigatorDetails.Dis = Convert.ToDouble(oReader["DisAmt"]);
                        oNavigatorDetails.Net = Convert.ToDouble(oReader["Net"]);
                        oNavigatorDetails.Paid = Convert.ToDouble(oReader["Paid"]);
                        oNavigatorDetails.Bal = Convert.ToDouble(oReader["Balance"]);
                        oD.Add(oNavigatorDetails);
                    }
                    oList = oD;
                }
                // Null for an unrecognised BtnType; otherwise a List of that branch's type,
                // possibly empty.
                return oList;
            }
            catch (Exception)
            {                
                throw;
            }
        }
    }
}

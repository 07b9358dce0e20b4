/*
 * Maps centre records between stored procedures and BOCentre objects, and also fetches active bill
 * types. The list methods read a short set of contact and type columns into each BOCentre; they
 * cover all centres, active centres, and centres with bookings in a date range. GetObject reads
 * every column for one centre, including counters, account settings, limits and flags. Add and
 * Update send the full set of properties plus LoginID as named parameters, and Add takes back the
 * new ID through an input-output @CentreID. Each call builds its own parameter list and rethrows
 * failures unchanged.
 */
using System;
using System.Data;
using Database;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields, so instances are interchangeable and can be created per call.
    /// </summary>
    public class DLCentre
    {
        /// <summary>
        /// Returns an empty list when the procedure yields no rows. Only eleven columns are read
        /// per row. CounterStart, the account and limit settings, BillTypeID, Compliment and IsLock
        /// are not assigned here, so callers that need them must use GetObject.
        /// </summary>
        public Masters.BusinessObjects.BOCentreList GetObjectList()
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCentreList oObjectList = new Masters.BusinessObjects.BOCentreList();
            Masters.BusinessObjects.BOCentre oObject = null;

            try
            {
                qryPro = "usp_MASTERS_GetCentreList";
                dtrObject = ExecuteQuery.ExecuteReader(qryPro);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCentre();

                    oObject.CentreID = Convert.ToInt32(dtrObject["CentreID"]);
                    // Text columns go through ToString, so a database null arrives as an empty
                    // string rather than null. Only CentreID is converted as a number, and it
                    // throws on null.
                    oObject.Code = dtrObject["Code"].ToString();
                    oObject.CentreName = dtrObject["CentreName"].ToString();
                    oObject.Address = dtrObject["Address"].ToString();
                    oObject.Phone1 = dtrObject["Phone1"].ToString();
                    oObject.Phone2 = dtrObject["Phone2"].ToString();
                    oObject.Mobile1 = dtrObject["Mobile1"].ToString();
                    oObject.Mobile2 = dtrObject["Mobile2"].ToString();
                    oObject.Email = dtrObject["Email"].ToString();
                    oObject.CounterType = dtrObject["CounterType"].ToString();
                    oObject.AcType = dtrObject["AcType"].ToString();
                    oObjectList.Add(oObject);
                }
                return oObjectList;
            }
            catch (Exception)
            {
                // A bare throw hands the original exception and stack trace to the caller
                // unchanged.
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Fetches one centre with every column filled. oObject is only created inside the loop, so
        /// the method returns null when no centre matches. When several rows come back, each
        /// overwrites the previous one and the final row wins.
        /// </summary>
        public Masters.BusinessObjects.BOCentre GetObject(Int32 CentreID)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCentre oObject = null;

            ParameterList oParameterList = new ParameterList();

            try
            {
                qryPro = "usp_MASTERS_GetCentreByID";

                oParameterList.Add(new SQLParameter("@CentreID", CentreID));

                dtrObject = ExecuteQuery.ExecuteReader(qryPro, oParameterList);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCentre();
                    oObject.CentreID = Convert.ToInt32(dtrObject["CentreID"]);
                    oObject.Code = dtrObject["Code"].ToString();
                    oObject.CentreName = dtrObject["CentreName"].ToString();
                    oObject.Address = dtrObject["Address"].ToString();
                    oObject.Phone1 = dtrObject["Phone1"].ToString();
                    oObject.Phone2 = dtrObject["Phone2"].ToString();
                    oObject.Mobile1 = dtrObject["Mobile1"].ToString();
                    oObject.Mobile2 = dtrObject["Mobile2"].ToString();
                    oObject.Email = dtrObject["Email"].ToString();
                    oObject.CounterType = dtrObject["CounterType"].ToString();
                    // Integer flags and limits are read as text and then parsed. A null column
                    // becomes an empty string, which makes Convert.ToInt32 throw a
                    // FormatException. Text such as "2.5" also fails, since only whole numbers
                    // parse.
                    oObject.CounterStart = Convert.ToInt32(dtrObject["CounterStart"].ToString());
                    oObject.Customized = dtrObject["Customized"].ToString();
                    oObject.Timings = dtrObject["Timings"].ToString();
                    oObject.IsAcPost = Convert.ToInt32(dtrObject["IsAcPost"].ToString());
                    oObject.AcType = dtrObject["AcType"].ToString();
                    // AcValue is converted from the raw value, whereas Compliment below goes
                    // through its text first. Both yield a double, but a null AcValue raises an
                    // InvalidCastException while a null Compliment raises a FormatException.
                    oObject.AcValue = Convert.ToDouble(dtrObject["AcValue"]);
                    oObject.IsBranch = Convert.ToInt32(dtrObject["IsBranch"].ToString());
                    oObject.IsRateList = Convert.ToInt32(dtrObject["IsRateList"].ToString());
                    oObject.IsSetup = Convert.ToInt32(dtrObject["IsSetup"].ToString());
                    oObject.CrLimit = Convert.ToInt32(dtrObject["CrLimit"].ToString());
                    oObject.BalLimit = Convert.ToInt32(dtrObject["BalLimit"].ToString());
                    oObject.DaysLimit = Convert.ToInt32(dtrObject["DaysLimit"].ToString());
                    oObject.PatientLimit = Convert.ToInt32(dtrObject["PatientLimit"].ToString());
                    oObject.AllowDaysLimit = Convert.ToInt32(dtrObject["AllowDaysLimit"].ToString());
                    oObject.AllowRptLimit = Convert.ToInt32(dtrObject["AllowRptLimit"].ToString());
                    oObject.AllowBalRpt = Convert.ToInt32(dtrObject["AllowBalRpt"].ToString());
                    oObject.BillTypeID = Convert.ToInt32(dtrObject["BillTypeID"].ToString());
                    oObject.Compliment = Convert.ToDouble(dtrObject["Compliment"].ToString());
                    oObject.IsLock = Convert.ToInt32(dtrObject["IsLock"].ToString());
                }
                // Callers must check for null before using the result, since an unknown CentreID
                // gives no exception here.
                return oObject;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends the centre ID and LoginID to the delete procedure and returns nothing, so a
        /// failure reaches the caller only as an exception.
        /// </summary>
        public void Delete(Int32 CentreID, Int32 LoginID)
        {
            string qryPro = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                qryPro = "usp_MASTERS_DeleteCentre";

                oParameterList.Add(new SQLParameter("@CentreID", CentreID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        public Int32 Add(Masters.BusinessObjects.BOCentre oBCentre)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_InsertCentre";

                oParameterList.Add(new SQLParameter("@CentreID", oBCentre.CentreID));
                // This relies on @CentreID being the first parameter added. Putting any other
                // parameter ahead of it would make both this line and the final read refer to the
                // wrong one.
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@Code", oBCentre.Code));
                oParameterList.Add(new SQLParameter("@CentreName", oBCentre.CentreName));
                oParameterList.Add(new SQLParameter("@Address", oBCentre.Address));
                oParameterList.Add(new SQLParameter("@Phone1", oBCentre.Phone1));
                oParameterList.Add(new SQLParameter("@Phone2", oBCentre.Phone2));
                oParameterList.Add(new SQLParameter("@Mobile1", oBCentre.Mobile1));
                oParameterList.Add(new SQLParameter("@Mobile2", oBCentre.Mobile2));
                oParameterList.Add(new SQLParameter("@Email", oBCentre.Email));
                oParameterList.Add(new SQLParameter("@CounterType", oBCentre.CounterType));
                oParameterList.Add(new SQLParameter("@CounterStart", oBCentre.CounterStart));
                oParameterList.Add(new SQLParameter("@Customized", oBCentre.Customized));
                oParameterList.Add(new SQLParameter("@Timings", oBCentre.Timings));
                oParameterList.Add(new SQLParameter("@IsAcPost", oBCentre.IsAcPost));
                oParameterList.Add(new SQLParameter("@AcType", oBCentre.AcType));
                oParameterList.Add(new SQLParameter("@AcValue", oBCentre.AcValue));
                oParameterList.Add(new SQLParameter("@IsBranch", oBCentre.IsBranch));
                oParameterList.Add(new SQLParameter("@IsRateList", oBCentre.IsRateList));
                oParameterList.Add(new SQLParameter("@IsSetup", oBCentre.IsSetup));
                oParameterList.Add(new SQLParameter("@CrLimit", oBCentre.CrLimit));
                oParameterList.Add(new SQLParameter("@BalLimit", oBCentre.BalLimit));
                oParameterList.Add(new SQLParameter("@DaysLimit", oBCentre.DaysLimit));
                oParameterList.Add(new SQLParameter("@PatientLimit", oBCentre.PatientLimit));
                oParameterList.Add(new SQLParameter("@AllowDaysLimit", oBCentre.AllowDaysLimit));
                oParameterList.Add(new SQLParameter("@AllowRptLimit", oBCentre.AllowRptLimit));
                oParameterList.Add(new SQLParameter("@AllowBalRpt", oBCentre.AllowBalRpt));
                oParameterList.Add(new SQLParameter("@BillTypeID", oBCentre.BillTypeID));
                oParameterList.Add(new SQLParameter("@Compliment", oBCentre.Compliment));
                oParameterList.Add(new SQLParameter("@IsLock", oBCentre.IsLock));
                // LoginID is sent with every insert, but GetObject never reads a LoginID column
                // back.
                oParameterList.Add(new SQLParameter("@LoginID", oBCentre.LoginID));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                // For example, adding a centre with CentreID 0 sends 0 in; if the procedure sets
                // @CentreID to 17, this line yields 17.
                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        public Int32 Update(Masters.BusinessObjects.BOCentre oBCentre)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_UpdateCentre";

                oParameterList.Add(new SQLParameter("@CentreID", oBCentre.CentreID));
                oParameterList.Add(new SQLParameter("@Code", oBCentre.Code));
                oParameterList.Add(new SQLParameter("@CentreName", oBCentre.CentreName));
                oParameterList.Add(new SQLParameter("@Address", oBCentre.Address));
                oParameterList.Add(new SQLParameter("@Phone1", oBCentre.Phone1));
                oParameterList.Add(new SQLParameter("@Phone2", oBCentre.Phone2));
                oParameterList.Add(new SQLParameter("@Mobile1", oBCentre.Mobile1));
                oParameterList.Add(new SQLParameter("@Mobile2", oBCentre.Mobile2));
                oParameterList.Add(new SQLParameter("@Email", oBCentre.Email));
                oParameterList.Add(new SQLParameter("@CounterType", oBCentre.CounterType));
                oParameterList.Add(new SQLParameter("@CounterStart", oBCentre.CounterStart));
                oParameterList.Add(new SQLParameter("@Customized", oBCentre.Customized));
                oParameterList.Add(new SQLParameter("@Timings", oBCentre.Timings));
                oParameterList.Add(new SQLParameter("@IsAcPost", oBCentre.IsAcPost));
                oParameterList.Add(new SQLParameter("@AcType", oBCentre.AcType));
                oParameterList.Add(new SQLParameter("@AcValue", oBCentre.AcValue));
                oParameterList.Add(new SQLParameter("@IsBranch", oBCentre.IsBranch));
                oParameterList.Add(new SQLParameter("@IsRateList", oBCentre.IsRateList));
                oParameterList.Add(new SQLParameter("@IsSetup", oBCentre.IsSetup));
                oParameterList.Add(new SQLParameter("@CrLimit", oBCentre.CrLimit));
                oParameterList.Add(new SQLParameter("@BalLimit", oBCentre.BalLimit));
                oParameterList.Add(new SQLParameter("@DaysLimit", oBCentre.DaysLimit));
                oParameterList.Add(new SQLParameter("@PatientLimit", oBCentre.PatientLimit));
                oParameterList.Add(new SQLParameter("@AllowDaysLimit", oBCentre.AllowDaysLimit));
                oParameterList.Add(new SQLParameter("@AllowRptLimit", oBCentre.AllowRptLimit));
                oParameterList.Add(new SQLParameter("@AllowBalRpt", oBCentre.AllowBalRpt));
                oParameterList.Add(new SQLParameter("@BillTypeID", oBCentre.BillTypeID));
                oParameterList.Add(new SQLParameter("@Compliment", oBCentre.Compliment));
                oParameterList.Add(new SQLParameter("@IsLock", oBCentre.IsLock));
                oParameterList.Add(new SQLParameter("@LoginID", oBCentre.LoginID));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                return oBCentre.CentreID;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Only BillTypeId is read from each row; any other BOBillType properties are left
        /// unassigned. An empty result gives an empty list.
        /// </summary>
        public Masters.BusinessObjects.BOBillTypeList GetActiveBillTypeList()
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOBillTypeList oObjectList = new Masters.BusinessObjects.BOBillTypeList();
            Masters.BusinessObjects.BOBillType oObject = null;

            try
            {
                qryPro = "usp_MASTERS_GetActiveBillTypeList";
                dtrObject = ExecuteQuery.ExecuteReader(qryPro);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOBillType();
                    // A null BillTypeId raises an InvalidCastException and aborts the whole list.
                    oObject.BillTypeId = Convert.ToInt32(dtrObject["BillTypeId"]);
                    oObjectList.Add(oObject);
                }
                return oObjectList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Maps rows exactly as GetObjectList does and differs only in the procedure called. The
        /// same eleven columns are filled and the rest are left unassigned.
        /// </summary>
        public Masters.BusinessObjects.BOCentreList GetActiveCentreList()
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCentreList oObjectList = new Masters.BusinessObjects.BOCentreList();
            Masters.BusinessObjects.BOCentre oObject = null;

            try
            {
                qryPro = "usp_MASTERS_GetActiveCentreList";
                dtrObject = ExecuteQuery.ExecuteReader(qryPro);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCentre();

                    oObject.CentreID = Convert.ToInt32(dtrObject["CentreID"]);
                    oObject.Code = dtrObject["Code"].ToString();
                    oObject.CentreName = dtrObject["CentreName"].ToString();
                    oObject.Address = dtrObject["Address"].ToString();
                    oObject.Phone1 = dtrObject["Phone1"].ToString();
                    oObject.Phone2 = dtrObject["Phone2"].ToString();
                    oObject.Mobile1 = dtrObject["Mobile1"].ToString();
                    oObject.Mobile2 = dtrObject["Mobile2"].ToString();
                    oObject.Email = dtrObject["Email"].ToString();
                    oObject.CounterType = dtrObject["CounterType"].ToString();
                    oObject.AcType = dtrObject["AcType"].ToString();
                    oObjectList.Add(oObject);
                }
                return oObjectList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// FDate and TDate are passed as strings, so their format must be one the procedure can
        /// interpret; nothing here parses or checks them. SessionID is passed as given.
        /// </summary>
        public Masters.BusinessObjects.BOCentreList GetBookingwiseCentreList(string FDate, string TDate, int SessionID)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCentreList oObjectList = new Masters.BusinessObjects.BOCentreList();
            Masters.BusinessObjects.BOCentre oObject = null;

            try
            {
                // Here the parameter list is built inside the try block, but it is still created
                // fresh for every call.
                ParameterList oParameterList = new ParameterList();
                oParameterList.Add(new SQLParameter("@FDate", FDate));
                oParameterList.Add(new SQLParameter("@TDate", TDate));
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));

                qryPro = "usp_MASTERS_GetBookingwiseCentreList";
                dtrObject = ExecuteQuery.ExecuteReader(qryPro, oParameterList);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCentre();

                    // Uses the same column mapping as GetObjectList, so a centre with bookings in
                    // the range comes back with only its contact and type fields set.
                    oObject.CentreID = Convert.ToInt32(dtrObject["CentreID"]);
                    oObject.Code = dtrObject["Code"].ToString();
                    oObject.CentreName = dtrObject["CentreName"].ToString();
                    oObject.Address = dtrObject["Address"].ToString();
                    oObject.Phone1 = dtrObject["Phone1"].ToString();
                    oObject.Phone2 = dtrObject["Phone2"].ToString();
                    oObject.Mobile1 = dtrObject["Mobile1"].ToString();
                    oObject.Mobile2 = dtrObject["Mobile2"].ToString();
                    oObject.Email = dtrObject["Email"].ToString();
                    oObject.CounterType = dtrObject["CounterType"].ToString();
                    oObject.AcType = dtrObject["AcType"].ToString();
                    oObjectList.Add(oObject);
                }
                return oObjectList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }
    }
}

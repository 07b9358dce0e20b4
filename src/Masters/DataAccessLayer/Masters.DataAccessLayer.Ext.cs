/*
 * Maps doctor master records and each doctor's compliment category rows between business objects
 * and stored procedures, using ParameterList, SQLParameter and the static ExecuteQuery helper.
 * DLDoctor turns one BODoctor into a full parameter set for insert and update, reads one record or
 * a short listing back into BODoctor and BODoctorList, and deletes by doctor id together with the
 * acting login id. DLDoctorCategory replaces a doctor's category rows by queuing a delete followed
 * by one insert per item as a batch of TransactionQuery entries. It also reads those rows back,
 * either by type or by doctor and compliment id. The catch blocks only rethrow, so callers see the
 * original exception unchanged.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields; each method builds its own parameter list, so nothing carries over between
    /// calls and one instance can be reused.
    /// </summary>
    public class DLDoctor
    {
        public DLDoctor() { }

        #region Insert
        public int Add(BODoctor oBDoctor)
        {
            ParameterList lstParameter = new ParameterList();
            string sProcName = "";
            try
            {
                sProcName = "usp_MASTERS_InsertDoctor";

                lstParameter.Add(new SQLParameter("@ID", oBDoctor.ID));
                // Index 0 is @ID only because it is added first. Moving any Add call above it
                // would make this line, and the read at the end of the method, point at another
                // parameter.
                lstParameter[0].ParameterDirection = ParameterDirection.InputOutput;

                lstParameter.Add(new SQLParameter("@DoctorCode", oBDoctor.DoctorCode));
                lstParameter.Add(new SQLParameter("@DoctorInitial", oBDoctor.DoctorInitial));
                lstParameter.Add(new SQLParameter("@DoctorName", oBDoctor.DoctorName));
                lstParameter.Add(new SQLParameter("@PrintName", oBDoctor.PrintName));
                lstParameter.Add(new SQLParameter("@IsPrintName", oBDoctor.IsPrintName));
                lstParameter.Add(new SQLParameter("@Degree", oBDoctor.Degree));
                lstParameter.Add(new SQLParameter("@DesignationId", oBDoctor.DesignationId));
                lstParameter.Add(new SQLParameter("@SpecialityId", oBDoctor.SpecialityId));
                lstParameter.Add(new SQLParameter("@ReligionId", oBDoctor.ReligionId));
                lstParameter.Add(new SQLParameter("@Compliment", oBDoctor.Compliment));
                lstParameter.Add(new SQLParameter("@DoctorTypeId", oBDoctor.DoctorTypeId));
                lstParameter.Add(new SQLParameter("@AreaId", oBDoctor.AreaId));
                lstParameter.Add(new SQLParameter("@Address", oBDoctor.Address));
                lstParameter.Add(new SQLParameter("@Address1", oBDoctor.Address1));
                lstParameter.Add(new SQLParameter("@Email", oBDoctor.Email));
                lstParameter.Add(new SQLParameter("@Mobile1", oBDoctor.Mobile1));
                lstParameter.Add(new SQLParameter("@Mobile2", oBDoctor.Mobile2));
                lstParameter.Add(new SQLParameter("@Phone1", oBDoctor.Phone1));
                lstParameter.Add(new SQLParameter("@Phone2", oBDoctor.Phone2));
                lstParameter.Add(new SQLParameter("@BookingSMS", oBDoctor.BookingSMS));
                lstParameter.Add(new SQLParameter("@ResultSMS", oBDoctor.ResultSMS));
                lstParameter.Add(new SQLParameter("@DayReminder", oBDoctor.DayReminder));
                lstParameter.Add(new SQLParameter("@Birthday", oBDoctor.Birthday));
                lstParameter.Add(new SQLParameter("@Anniversary", oBDoctor.Anniversary));
                lstParameter.Add(new SQLParameter("@IsBookingSMS", oBDoctor.IsBookingSMS));
                lstParameter.Add(new SQLParameter("@IsResultSMS", oBDoctor.IsResultSMS));
                lstParameter.Add(new SQLParameter("@IsDayReminder", oBDoctor.IsDayReminder));
                lstParameter.Add(new SQLParameter("@IsBirthday", oBDoctor.IsBirthday));
                lstParameter.Add(new SQLParameter("@IsAnniversary", oBDoctor.IsAnniversary));
                lstParameter.Add(new SQLParameter("@UserId", oBDoctor.UserId));
                lstParameter.Add(new SQLParameter("@Password", oBDoctor.Password));
                lstParameter.Add(new SQLParameter("@IsRateList", oBDoctor.IsRateList));
                lstParameter.Add(new SQLParameter("@IsHOD", oBDoctor.IsHOD));
                lstParameter.Add(new SQLParameter("@IsLock", oBDoctor.IsLock));
                lstParameter.Add(new SQLParameter("@LoginID", oBDoctor.LoginID));

                ExecuteQuery.ExecuteNonQuery(sProcName, lstParameter,0);
                // Reads the InputOutput @ID after execution. If another parameter were at index 0,
                // this would return that value or fail the integer conversion.
                return Convert.ToInt32(lstParameter[0].ParameterValue);
            }
            catch (Exception) { throw; }
        }
        #endregion


        #region Update
        public int Update(BODoctor oBDoctor)
        {
            ParameterList lstParameter = new ParameterList();
            string sProcName = "";
            try
            {
                sProcName = "usp_MASTERS_UpdateDoctor";

                lstParameter.Add(new SQLParameter("@ID", oBDoctor.ID));

                lstParameter.Add(new SQLParameter("@DoctorCode", oBDoctor.DoctorCode));
                lstParameter.Add(new SQLParameter("@DoctorInitial", oBDoctor.DoctorInitial));
                lstParameter.Add(new SQLParameter("@DoctorName", oBDoctor.DoctorName));
                lstParameter.Add(new SQLParameter("@PrintName", oBDoctor.PrintName));
                lstParameter.Add(new SQLParameter("@IsPrintName", oBDoctor.IsPrintName));
                lstParameter.Add(new SQLParameter("@Degree", oBDoctor.Degree));
                lstParameter.Add(new SQLParameter("@DesignationId", oBDoctor.DesignationId));
                lstParameter.Add(new SQLParameter("@SpecialityId", oBDoctor.SpecialityId));
                lstParameter.Add(new SQLParameter("@ReligionId", oBDoctor.ReligionId));
                lstParameter.Add(new SQLParameter("@Compliment", oBDoctor.Compliment));
                lstParameter.Add(new SQLParameter("@DoctorTypeId", oBDoctor.DoctorTypeId));
                lstParameter.Add(new SQLParameter("@AreaId", oBDoctor.AreaId));
                lstParameter.Add(new SQLParameter("@Address", oBDoctor.Address));
                lstParameter.Add(new SQLParameter("@Address1", oBDoctor.Address1));
                lstParameter.Add(new SQLParameter("@Email", oBDoctor.Email));
                lstParameter.Add(new SQLParameter("@Mobile1", oBDoctor.Mobile1));
                lstParameter.Add(new SQLParameter("@Mobile2", oBDoctor.Mobile2));
                lstParameter.Add(new SQLParameter("@Phone1", oBDoctor.Phone1));
                lstParameter.Add(new SQLParameter("@Phone2", oBDoctor.Phone2));
                lstParameter.Add(new SQLParameter("@BookingSMS", oBDoctor.BookingSMS));
                lstParameter.Add(new SQLParameter("@ResultSMS", oBDoctor.ResultSMS));
                lstParameter.Add(new SQLParameter("@DayReminder", oBDoctor.DayReminder));
                lstParameter.Add(new SQLParameter("@Birthday", oBDoctor.Birthday));
                lstParameter.Add(new SQLParameter("@Anniversary", oBDoctor.Anniversary));
                lstParameter.Add(new SQLParameter("@IsBookingSMS", oBDoctor.IsBookingSMS));
                lstParameter.Add(new SQLParameter("@IsResultSMS", oBDoctor.IsResultSMS));
                lstParameter.Add(new SQLParameter("@IsDayReminder", oBDoctor.IsDayReminder));
                lstParameter.Add(new SQLParameter("@IsBirthday", oBDoctor.IsBirthday));
                lstParameter.Add(new SQLParameter("@IsAnniversary", oBDoctor.IsAnniversary));
                lstParameter.Add(new SQLParameter("@UserId", oBDoctor.UserId));
                lstParameter.Add(new SQLParameter("@Password", oBDoctor.Password));
                lstParameter.Add(new SQLParameter("@IsRateList", oBDoctor.IsRateList));
                lstParameter.Add(new SQLParameter("@IsHOD", oBDoctor.IsHOD));
                lstParameter.Add(new SQLParameter("@IsLock", oBDoctor.IsLock));
                lstParameter.Add(new SQLParameter("@LoginID", oBDoctor.LoginID));

                ExecuteQuery.ExecuteNonQuery(sProcName, lstParameter,0);
                return oBDoctor.ID;
            }
            catch (Exception) { throw; }
        }
        #endregion

        #region Select
        /// <summary>
        /// Returns null when the procedure yields no row. If it yields several, each pass builds a
        /// new object, so the last row wins. ToString turns a DBNull text column into an empty
        /// string. Convert.ToInt32, ToBoolean and ToDateTime throw InvalidCastException on DBNull,
        /// so those columns must never be null. LoginID is not filled from the row.
        /// </summary>
        public BODoctor GetObject(int DoctorID)
        {
            string sProcName = "";
            DataTableReader drddata;
            BODoctor oBDoctor = null;
            ParameterList lstParameter = new ParameterList();
            try
            {
                sProcName = "usp_MASTERS_GetDoctorByID";

                lstParameter.Add(new SQLParameter("@ID", DoctorID));

                // ExecuteReader hands back a DataTableReader, which reads rows from an in-memory
                // DataTable.
                drddata = ExecuteQuery.ExecuteReader(sProcName, lstParameter);
                while (drddata.Read())
                {
                    oBDoctor = new BODoctor();
                    oBDoctor.ID = Convert.ToInt32(drddata["ID"]);
                    oBDoctor.DoctorCode = drddata["DoctorCode"].ToString();
                    oBDoctor.DoctorInitial = drddata["DoctorInitial"].ToString();
                    oBDoctor.DoctorName = drddata["DoctorName"].ToString();
                    oBDoctor.PrintName = drddata["PrintName"].ToString();
                    oBDoctor.IsPrintName = Convert.ToBoolean(drddata["IsPrintName"]);
                    oBDoctor.Degree = drddata["Degree"].ToString();
                    oBDoctor.DesignationId = Convert.ToInt32(drddata["DesignationId"]);
                    oBDoctor.SpecialityId = Convert.ToInt32(drddata["SpecialityId"]);
                    oBDoctor.ReligionId = Convert.ToInt32(drddata["ReligionId"]);
                    oBDoctor.Compliment = drddata["Compliment"].ToString();
                    oBDoctor.DoctorTypeId = Convert.ToInt32(drddata["DoctorTypeId"]);
                    oBDoctor.AreaId = Convert.ToInt32(drddata["AreaId"]);
                    oBDoctor.Address = drddata["Address"].ToString();
                    oBDoctor.Address1 = drddata["Address1"].ToString();
                    oBDoctor.Email = drddata["Email"].ToString();
                    oBDoctor.Mobile1 = drddata["Mobile1"].ToString();
                    oBDoctor.Mobile2 = drddata["Mobile2"].ToString();
                    oBDoctor.Phone1 = drddata["Phone1"].ToString();
                    oBDoctor.Phone2 = drddata["Phone2"].ToString();
                    oBDoctor.BookingSMS = drddata["BookingSMS"].ToString();
                    oBDoctor.IsBookingSMS = Convert.ToBoolean(drddata["IsBookingSMS"]);
                    oBDoctor.ResultSMS = drddata["ResultSMS"].ToString();
                    oBDoctor.IsResultSMS = Convert.ToBoolean(drddata["IsResultSMS"]);
                    oBDoctor.DayReminder = drddata["DayReminder"].ToString();
                    oBDoctor.IsDayReminder = Convert.ToBoolean(drddata["IsDayReminder"]);
                    // Formats the date as dd-MM-yyyy and treats 01-01-1900 as "no date". For
                    // example, a stored 1900-01-01 gives "" and 1985-03-14 gives "14-03-1985". A
                    // null column throws instead of giving "".
                    oBDoctor.Birthday = Convert.ToDateTime(drddata["Birthday"]).ToString("dd-MM-yyyy") == "01-01-1900" ? "" : Convert.ToDateTime(drddata["Birthday"]).ToString("dd-MM-yyyy");
                    oBDoctor.IsBirthday = Convert.ToBoolean(drddata["IsBirthday"]);
                    // Same rule as Birthday: 01-01-1900 becomes an empty string, and any other
                    // date becomes its dd-MM-yyyy text.
                    oBDoctor.Anniversary = Convert.ToDateTime(drddata["Anniversary"]).ToString("dd-MM-yyyy") == "01-01-1900" ? "" : Convert.ToDateTime(drddata["Anniversary"]).ToString("dd-MM-yyyy");
                    oBDoctor.IsAnniversary = Convert.ToBoolean(drddata["IsAnniversary"]);
                    oBDoctor.UserId = drddata["UserId"].ToString();
                    oBDoctor.Password = drddata["Password"].ToString();
                    oBDoctor.IsRateList = Convert.ToBoolean(drddata["IsRateList"]);
                    oBDoctor.IsHOD = Convert.ToBoolean(drddata["IsHOD"]);
                    oBDoctor.IsLock = Convert.ToBoolean(drddata["IsLock"]);
                }
                return oBDoctor;
            }
            catch (Exception)
            { throw; }
        }
		#endregion

        #region Delete
        public void Delete(int DoctorID, int LoginID)
        {
            string sProcName = "";
            ParameterList lstParameter = new ParameterList();
            try
            {
                sProcName = "usp_MASTERS_DeleteDoctor";
                lstParameter.Add(new SQLParameter("@DoctorID", DoctorID));
                lstParameter.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sProcName, lstParameter, 0);
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region List
        public BODoctorList GetObjectList(int All = 0)
        {
            string sProcName = "";
            ParameterList lstParameter = new ParameterList();
            DataTableReader drddata;
            BODoctorList oBODoctorList = new BODoctorList();
            BODoctor oBDoctor = null;
            try
            {
                sProcName = "usp_MASTERS_GetDoctorList";
                lstParameter.Add(new SQLParameter("@ALL", All));

                drddata = ExecuteQuery.ExecuteReader(sProcName, lstParameter);
                while (drddata.Read())
                {
                    oBDoctor = new BODoctor();
                    oBDoctor.ID = Convert.ToInt32(drddata["ID"]);
                    oBDoctor.DoctorCode = drddata["DoctorCode"].ToString();
                    oBDoctor.DoctorName = drddata["DoctorName"].ToString();
                    oBDoctor.PrintName = drddata["PrintName"].ToString();
                    oBDoctor.Mobile1 = drddata["Mobile1"].ToString();
                    oBDoctor.Mobile2 = drddata["Mobile2"].ToString();
                    oBDoctor.Phone1 = drddata["Phone1"].ToString();
                    oBDoctor.Phone2 = drddata["Phone2"].ToString();
                    // Builds a display label from code and name with " | " between them. For
                    // example, code D01 and name X give "D01 | X".
                    oBDoctor.DoctorDetail = drddata["DoctorCode"].ToString() + " | " + drddata["DoctorName"].ToString();
                    // Converts through the column's text. A bit value becomes "True" or "False"
                    // and parses, but a DBNull becomes "" and Convert.ToBoolean("") throws
                    // FormatException.
                    oBDoctor.IPDShowOnBill = Convert.ToBoolean(drddata["IPDShowOnBill"].ToString());
                    oBODoctorList.Add(oBDoctor);
                }
                return oBODoctorList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Stateless like DLDoctor. Add replaces a doctor's whole set of category rows, while the other
    /// methods read or delete them.
    /// </summary>
    public class DLDoctorCategory
    {
        /// <summary>
        /// Queues one delete of all the doctor's category rows, then one insert per list item, and
        /// sends the batch in a single ExecuteNonQuery call. The delete must be queued first, or it
        /// would remove the rows just inserted. For a null or empty list nothing is queued, so
        /// existing rows stay and the batch call still runs with no entries. Use Delete to clear a
        /// doctor's rows. Returns DoctorID unchanged.
        /// </summary>
        public int Add(List<BODoctorCategory> oBOList, int DoctorID, int LoginID)
        {
            TransactionQueryList queries = new TransactionQueryList();
            try
            {
                if (oBOList != null && oBOList.Count > 0)
                {
                    TransactionQuery oQuery = new TransactionQuery();
                    
                    oQuery.ProcedureName = "usp_TRANSACTIONS_DeleteDoctorCategory";
                    oQuery.SQLParameters.Add(new SQLParameter("@DoctorID", DoctorID));
                    queries.Add(oQuery);
                    for (int oRowNum = 0; oRowNum < oBOList.Count; oRowNum++)
                    {
                        // A fresh TransactionQuery for each row is needed because the previous one
                        // is already in the batch. Reusing it would add this row's parameters to
                        // that earlier entry.
                        oQuery = new TransactionQuery();

                        oQuery.ProcedureName = "usp_TRANSACTIONS_InsertDoctorCategory";
                        oQuery.SQLParameters.Add(new SQLParameter("@DoctorID", DoctorID));
                        // ComplimentID, CompValue and CompType come from each item. DoctorID and
                        // LoginID come from the method arguments, so every row is written for the
                        // same doctor and login.
                        oQuery.SQLParameters.Add(new SQLParameter("@ComplimentID", oBOList[oRowNum].ComplimentID));
                        oQuery.SQLParameters.Add(new SQLParameter("@CompValue", oBOList[oRowNum].CompValue));
                        oQuery.SQLParameters.Add(new SQLParameter("@CompType", oBOList[oRowNum].CompType));
                        oQuery.SQLParameters.Add(new SQLParameter("@LoginID", LoginID));

                        queries.Add(oQuery);
                    }
                }

                // Runs even when no queries were added, that is, for a null or empty list.
                ExecuteQuery.ExecuteNonQuery(queries);

                // DoctorID is returned as passed in; nothing is read back from the batch.
                return DoctorID;
            }
            catch (Exception)
            { throw; }
        }

        public List<BODoctorCategory> GetComplimentList(string Type, int DoctorID)
        {
            string sProcName = "";
            DataTableReader drddata;
            List<BODoctorCategory> oBOList = new List<BODoctorCategory>();
            BODoctorCategory oBO = null;
            try
            {
                // The square brackets are SQL Server identifier delimiters around the procedure
                // name.
                sProcName = "[usp_TRANSACTIONS_GetDoctorCategoryList]";
                ParameterList lstParameter = new ParameterList();
                lstParameter.Add(new SQLParameter("@Type", Type));
                lstParameter.Add(new SQLParameter("@DoctorID", DoctorID));

                drddata = ExecuteQuery.ExecuteReader(sProcName, lstParameter);
                while (drddata.Read())
                {
                    oBO = new BODoctorCategory();
                    oBO.ComplimentID = Convert.ToInt32(drddata["ComplimentID"]);
                    oBO.DoctorID = DoctorID;
                    oBO.CompCategory = drddata["CompCategory"].ToString();
                    oBO.CompValue = Convert.ToDouble(drddata["CompValue"]);
                    oBO.CompType = drddata["CompType"].ToString();
                    oBO.IsSelect = Convert.ToBoolean(drddata["IsSelect"]);
                    oBOList.Add(oBO);
                }
                return oBOList;
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Runs the same delete procedure that Add queues first in its batch, but on its own,
        /// outside any batch.
        /// </summary>
        public void Delete(int DoctorID)
        {
            string sProcName = "";
            ParameterList lstParameter = new ParameterList();
            try
            {
                sProcName = "usp_TRANSACTIONS_DeleteDoctorCategory";
                lstParameter.Add(new SQLParameter("@DoctorID", DoctorID));
                ExecuteQuery.ExecuteNonQuery(sProcName, lstParameter, 0);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Unlike DLDoctor.GetObject, this never returns null. With no matching row, the
        /// default-constructed BODoctorCategory is returned. With several rows, the last one read
        /// wins. CompCategory and IsSelect are not set here.
        /// </summary>
        public BODoctorCategory GetObject(int DoctorID,int ComplimentID)
        {
            string sProcName = "";
            DataTableReader drddata;
            BODoctorCategory oBO = new BODoctorCategory();
            ParameterList lstParameter = new ParameterList();
            try
            {
                sProcName = "usp_TRANSACTIONS_GetDoctorCategoryByID";

                lstParameter.Add(new SQLParameter("@DoctorID", DoctorID));
                lstParameter.Add(new SQLParameter("@ComplimentID", ComplimentID));

                drddata = ExecuteQuery.ExecuteReader(sProcName, lstParameter);
                while (drddata.Read())
                {
                    oBO = new BODoctorCategory();
                    oBO.DoctorCategoryID = Convert.ToInt32(drddata["DoctorCategoryID"]);
                    oBO.DoctorID = Convert.ToInt32(drddata["DoctorID"]);
                    oBO.ComplimentID = Convert.ToInt32(drddata["ComplimentID"]);
                    oBO.CompValue = Convert.ToDouble(drddata["CompValue"]);
                    oBO.CompType = drddata["CompType"].ToString();
                }
                drddata.Close();
                return oBO;
            }
            catch (Exception)
            { throw; }
        }
    }
}

/*
 * Manages reporting doctor records through stored procedures: two list readers, a single-record
 * reader, insert, update and delete. Each call builds its own ParameterList and maps
 * DataTableReader rows onto BOReportingDoctor objects, with nothing shared between calls. The
 * signature image travels as a byte array in an Image-typed parameter. Add learns the new ID from
 * an input-output parameter, while Update returns the ID the caller supplied.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
  public  class DLReportingDoctor
    {

        #region Method

        /// <summary>
        /// Returns only the ID and name of each row. It calls the same procedure as GetObjectList
        /// but ignores the other columns, so a NULL Sign cannot break this list.
        /// </summary>
        public BOReportingDoctorList GetActiveObjectList()
        {
            string ssql = "";
            DataTableReader dr;
            BOReportingDoctorList listBODepartment = new BOReportingDoctorList();
            BOReportingDoctor oBODepartment = null;
            try
            {
                ssql = "usp_TRANSACTIONS_GetReportingDoctorList";
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql);
                while (dr.Read())
                {
                    oBODepartment = new BOReportingDoctor();
                    oBODepartment.ReportingDoctorID = Convert.ToInt32(dr["ReportingDoctorID"]);
                    oBODepartment.ReportingName = dr["ReportingName"].ToString();
                    listBODepartment.Add(oBODepartment);
                }
                return listBODepartment;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps every column, including the signature bytes and the IsDefault, IsLock and IsDeleted
        /// flags. The (byte[]) cast throws InvalidCastException when a Sign value is NULL, so one
        /// such row aborts the whole list.
        /// </summary>
        public BOReportingDoctorList GetObjectList()
        {
            string ssql = "";
           DataTableReader dr;
            BOReportingDoctorList listBODepartment = new BOReportingDoctorList();
            BOReportingDoctor oBODepartment=null;
            try
            {
                ssql = "[usp_TRANSACTIONS_GetReportingDoctorList]";
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql);
                while (dr.Read())
                {
                    oBODepartment = new BOReportingDoctor();
                    oBODepartment.ReportingDoctorID = Convert.ToInt32(dr["ReportingDoctorID"]);
                    oBODepartment.ReportingName = dr["ReportingName"].ToString();
                    oBODepartment.Designation = dr["Designation"].ToString();
                    oBODepartment.Degree = dr["Degree"].ToString();
                    oBODepartment.Sign = (byte[])dr["Sign"];
                    oBODepartment.IsDefault = Convert.ToInt16(dr["IsDefault"]);
                    oBODepartment.IsLock = Convert.ToInt16(dr["IsLock"]);
                    oBODepartment.IsDeleted = Convert.ToInt16(dr["IsDeleted"]);
                    listBODepartment.Add(oBODepartment);
                }
                return listBODepartment;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes by ID with no return value; what happens to the row is decided in the procedure.
        /// </summary>
        public void Delete(int ReportingDoctorID)
        {
            string ssql = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                ssql = "[usp_TRANSACTIONS_DeleteReportingDoctorByID]";
                oParameterList.Add(new SQLParameter("@ReportingDoctorID", ReportingDoctorID));

                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(ssql, oParameterList, 0);

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Inserts a doctor and returns the ID that the procedure writes back into the first
        /// parameter.
        /// </summary>
        public int Add(BOReportingDoctor oBj)
        {
            ParameterList oParameterList = new ParameterList();
            string ssql = "";
            try
            {
                ssql = "[usp_TRANSACTIONS_InsertReportingDoctor]";

                oParameterList.Add(new SQLParameter("@ReportingDoctorID", oBj.ReportingDoctorID));
                // The ID parameter must stay at index 0 and be InputOutput, because the new ID is
                // read back from oParameterList[0] after the call. Adding another parameter ahead
                // of it would return that parameter's value instead.
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@ReportingName", oBj.ReportingName));
                oParameterList.Add(new SQLParameter("@Designation", oBj.Designation));
                oParameterList.Add(new SQLParameter("@Degree", oBj.Degree));
                SQLParameter sqlp=new SQLParameter("@Sign", System.Data.SqlDbType.Image);
                if (oBj.Sign == null)
                {
                    // A null Sign is sent as a zero-length array, so the Image parameter always
                    // carries a byte array rather than null.
                    sqlp.ParameterValue = new byte[0];
                }
                else
                {
                    sqlp.ParameterValue = oBj.Sign;
                }
                oParameterList.Add(sqlp);
                oParameterList.Add(new SQLParameter("@IsDefault", oBj.IsDefault));
                oParameterList.Add(new SQLParameter("@IsLock", oBj.IsLock));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(ssql, oParameterList, 0);

                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates a doctor and returns ReportingDoctorID from the object passed in, not a value
        /// read from the database. The signature is sent the same way as in Add, with a null Sign
        /// becoming an empty array.
        /// </summary>
        public int Update(BOReportingDoctor oBj)
        {
            ParameterList oParameterList = new ParameterList();
            string ssql = "";
            try
            {
                ssql = "[usp_TRANSACTIONS_UpdateReportingDoctor]";
                oParameterList.Add(new SQLParameter("@ReportingDoctorID", oBj.ReportingDoctorID));
                oParameterList.Add(new SQLParameter("@ReportingName", oBj.ReportingName));
                oParameterList.Add(new SQLParameter("@Designation", oBj.Designation));
                oParameterList.Add(new SQLParameter("@Degree", oBj.Degree));
                SQLParameter sqlp = new SQLParameter("@Sign", System.Data.SqlDbType.Image);
                if (oBj.Sign == null)
                {
                    sqlp.ParameterValue = new byte[0];
                }
                else
                {
                    sqlp.ParameterValue = oBj.Sign;
                }
                oParameterList.Add(sqlp);
                oParameterList.Add(new SQLParameter("@IsDefault", oBj.IsDefault));
                oParameterList.Add(new SQLParameter("@IsLock", oBj.IsLock));
                // UpdateSignFile is sent only on update, alongside the signature bytes; its effect
                // is decided in the procedure.
                oParameterList.Add(new SQLParameter("@UpdateSignFile", oBj.UpdateSignFile));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(ssql, oParameterList, 0);

                return Convert.ToInt32(oBj.ReportingDoctorID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches; if several rows match, the last one wins. IsDeleted is
        /// not read here, unlike in GetObjectList.
        /// </summary>
        public BOReportingDoctor GetObject(int ReportingDoctorID)
        {
            string ssql = "";
            DataTableReader dr;
            BOReportingDoctor oBODepartment = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                ssql = "usp_MASTERS_GetReportingDoctorByID";
                oParameterList.Add(new SQLParameter("@ReportingDoctorID", ReportingDoctorID));
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(ssql, oParameterList);
                while (dr.Read())
                {
                    oBODepartment = new BOReportingDoctor();
                    oBODepartment.ReportingDoctorID = Convert.ToInt32(dr["ReportingDoctorID"]);
                    oBODepartment.ReportingName = dr["ReportingName"].ToString();
                    oBODepartment.Designation = dr["Designation"].ToString();
                    oBODepartment.Degree = dr["Degree"].ToString();
                    // As in GetObjectList, a NULL Sign makes this cast throw InvalidCastException.
                    oBODepartment.Sign = (byte[])dr["Sign"];
                    oBODepartment.IsDefault = Convert.ToInt16(dr["IsDefault"]);
                    oBODepartment.IsLock = Convert.ToInt16(dr["IsLock"]);
                }
                return oBODepartment;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion Method
    }
}

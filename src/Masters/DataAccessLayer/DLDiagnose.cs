/*
 * Diagnose master data access. Two readers map diagnose rows into BODiagnose objects, and Add,
 * Update and Delete send them back through stored procedures via DatabaseHelper.ExecuteQuery. The
 * list reader leaves IsLock at its default, so only GetObject gives a record with every field
 * Update sends. Add reads a value back through an input-output @DiagnoseId, while Update returns
 * the caller's id. Exceptions are rethrown as they are.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Database.Common;
using Masters.BusinessObjects;
using Database;

namespace Masters.DataAccessLayer
{
    public class DLDiagnose
    {
        /// <summary>
        /// To get list of Diagnose
        /// </summary>
        public BODiagnoseList GetObjectList()
        {
            string query = "";
            DataTableReader dtr;
            BODiagnoseList oList = new BODiagnoseList();
            BODiagnose oBobj = null;
            try
            {
                query = "usp_MASTERS_GetDiagnoseList";
                // Database.DatabaseHelper is written out in full here, but it is the same type the
                // other methods reach through the using Database directive.
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(query);
                while (dtr.Read())
                {

                    // Reads five columns per row. IsLock is not read in the list, so a listed item
                    // sent to Update would carry the default IsLock.
                    oBobj = new BODiagnose();
                    oBobj.DiagnoseId = Convert.ToInt32(dtr["DiagnoseId"]);
                    oBobj.DiagnoseCode = dtr["DiagnoseCode"].ToString();
                    oBobj.DiagnoseName = dtr["DiagnoseName"].ToString();
                    oBobj.GroupName = dtr["GroupName"].ToString();
                    oBobj.Detail = dtr["Detail"].ToString();
                    oList.Add(oBobj);
                }
                dtr.Close();
                return oList;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, and nothing is logged or wrapped
                // here.
                throw;
            }
        }

        /// <summary>
        /// To get Diagnose By ID
        /// </summary>
        public BODiagnose GetObject(int DiagnoseId)
        {
            string query = "";
            DataTableReader dtr;
            BODiagnose oBobj = null;
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_MASTERS_GetDiagnoseByID";
                oParameters.Add(new SQLParameter("@DiagnoseId", DiagnoseId));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                // A missing row leaves oBobj null, which is what the method returns. Several rows
                // leave the last one.
                while (dtr.Read())
                {
                    oBobj = new BODiagnose();
                    oBobj.DiagnoseId = Convert.ToInt32(dtr["DiagnoseId"]);
                    oBobj.DiagnoseCode = dtr["DiagnoseCode"].ToString();
                    oBobj.DiagnoseName = dtr["DiagnoseName"].ToString();
                    oBobj.GroupName = dtr["GroupName"].ToString();
                    oBobj.Detail = dtr["Detail"].ToString();
                    // IsLock is parsed from the column's text into an int. A DBNull value gives
                    // empty text, and Convert.ToInt32 then throws FormatException.
                    oBobj.IsLock = Convert.ToInt32(dtr["IsLock"].ToString());
                }
                dtr.Close();
                return oBobj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Delete Diagnose by ID
        /// </summary>
        public void Delete(int DiagnoseId, int LoginID)
        {
            string query = "";
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_MASTERS_DeleteDiagnose";
                oParameters.Add(new SQLParameter("@DiagnoseId", DiagnoseId));
                oParameters.Add(new SQLParameter("@LoginID", LoginID));
                // Nothing is returned, so callers cannot tell from here whether
                // usp_MASTERS_DeleteDiagnose removed a row.
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Save Diagnose
        /// </summary>
        public int Add(BODiagnose oBDiagnose)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_MASTERS_InsertDiagnose";
                oParameters.Add(new SQLParameter("@DiagnoseId", oBDiagnose.DiagnoseId));
                // Set right after the first Add, while @DiagnoseId is still at index 0. The same
                // index is read back once the procedure has run.
                oParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameters.Add(new SQLParameter("@DiagnoseCode", oBDiagnose.DiagnoseCode));
                oParameters.Add(new SQLParameter("@DiagnoseName", oBDiagnose.DiagnoseName));
                oParameters.Add(new SQLParameter("@GroupName", oBDiagnose.GroupName));
                oParameters.Add(new SQLParameter("@Detail", oBDiagnose.Detail));
                oParameters.Add(new SQLParameter("@IsLock", oBDiagnose.IsLock));
                oParameters.Add(new SQLParameter("@LoginID", oBDiagnose.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                // Returns the value the procedure left in the input-output @DiagnoseId, converted
                // to int.
                return Convert.ToInt32(oParameters[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// To Update Diagnose
        /// </summary>
        public int Update(BODiagnose oBDiagnose)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_MASTERS_UpdateDiagnose";
                oParameters.Add(new SQLParameter("@DiagnoseId", oBDiagnose.DiagnoseId));
                oParameters.Add(new SQLParameter("@DiagnoseCode", oBDiagnose.DiagnoseCode));
                oParameters.Add(new SQLParameter("@DiagnoseName", oBDiagnose.DiagnoseName));
                oParameters.Add(new SQLParameter("@GroupName", oBDiagnose.GroupName));
                oParameters.Add(new SQLParameter("@Detail", oBDiagnose.Detail));
                oParameters.Add(new SQLParameter("@IsLock", oBDiagnose.IsLock));
                oParameters.Add(new SQLParameter("@LoginID", oBDiagnose.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                // Returns the id passed in, unchanged by the call and not read from the database.
                return oBDiagnose.DiagnoseId;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

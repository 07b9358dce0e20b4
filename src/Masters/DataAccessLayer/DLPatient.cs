/*
 * Reads and writes patient registration rows through stored procedures, turning each result row
 * into a BOPatient and each BOPatient back into a ParameterList. Every method builds its
 * parameters, hands a procedure name to ExecuteQuery, and then either maps reader columns onto
 * properties or reads back an output parameter. Dates cross the boundary as dd/MM/yyyy strings.
 * Add and Update parse them with the invariant culture, and GetObject formats them the same way,
 * so an object fetched by PID can be sent to Update without reformatting. No method keeps anything
 * between calls, and every exception is rethrown to the caller.
 */
using System;
using System.Data;
using Database;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    #region Patient
    /// <summary>
    /// Holds no fields, so every method depends only on its arguments and what the database
    /// returns.
    /// </summary>
    public class DLPatient
    {
        #region GetObjectList
        /// <summary>
        /// Returns the patients for a date range and session, one BOPatient per row in the order
        /// the procedure yields them. No rows gives an empty list rather than null. Both date
        /// strings must match dd/MM/yyyy exactly, or ParseExact throws FormatException before the
        /// database is called.
        /// </summary>
        public BOPatientList GetObjectList(String FDate, String TDate,int SessionID)
        {
            String Query = "";
            DataTableReader objReader;
            BOPatientList oBList = new BOPatientList();
            BOPatient oBObj = null;

            try
            {
                Query = "usp_TRANSACTIONS_GetPatientList";
                ParameterList oSqlParameters = new ParameterList();
                // The invariant culture fixes day-first parsing, so the result does not depend on
                // the server's regional settings.
                oSqlParameters.Add(new SQLParameter("@FDate", DateTime.ParseExact(FDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oSqlParameters.Add(new SQLParameter("@TDate", DateTime.ParseExact(TDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oSqlParameters.Add(new SQLParameter("@SessionID", SessionID));
                // The result is a DataTableReader over a filled DataTable, so the loop below reads
                // rows from memory.
                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                // A new BOPatient is created for each row, so list entries never share an
                // instance.
                while (objReader.Read())
                {
                    oBObj = new BOPatient();
                    oBObj.PID = Convert.ToInt32(objReader["PID"]);
                    // Dated and DOB are copied as the reader's raw text and are not reformatted as
                    // GetObject does. Their shape therefore depends on the column type and the
                    // current culture, and may not be the dd/MM/yyyy that Add and Update parse.
                    oBObj.Dated = objReader["Dated"].ToString();
                    oBObj.PRN = objReader["PRN"].ToString();
                    oBObj.PInitial = objReader["PInitial"].ToString();
                    oBObj.PatientName = objReader["PatientName"].ToString();
                    oBObj.Sex = objReader["Sex"].ToString();
                    oBObj.RegType = objReader["RegType"].ToString();
                    oBObj.AgeY = objReader["AgeY"].ToString();
                    oBObj.AgeM = objReader["AgeM"].ToString();
                    oBObj.AgeD = objReader["AgeD"].ToString();
                    oBObj.DOB = objReader["DOB"].ToString();
                    oBObj.Mobile1 = objReader["Mobile1"].ToString();
                    oBObj.Mobile2 = objReader["Mobile2"].ToString();
                    oBObj.Address = objReader["Address"].ToString();
                    // Going through ToString turns a DBNull column into an empty string, which
                    // Convert.ToInt32 rejects with FormatException, and that ends the whole list
                    // call.
                    oBObj.StateID = Convert.ToInt32(objReader["StateID"].ToString());
                    oBObj.CityID = Convert.ToInt32(objReader["CityID"].ToString());
                    oBObj.AreaID = objReader["AreaID"].ToString();
                    oBObj.EmailID = objReader["EmailID"].ToString();
                    oBObj.PanelID = objReader["PanelID"].ToString();
                    oBObj.FileNo = objReader["FileNo"].ToString();
                    oBObj.G1Initial = objReader["G1Initial"].ToString();
                    oBObj.G1Name = objReader["G1Name"].ToString();
                    oBObj.G2Initial = objReader["G2Initial"].ToString();
                    oBObj.G2Name = objReader["G2Name"].ToString();
                    // A DBNull flag makes Convert.ToBoolean throw InvalidCastException.
                    oBObj.IsLock = Convert.ToBoolean(objReader["IsLock"]);
                    oBObj.IsDeleted = Convert.ToBoolean(objReader["IsDeleted"]);
                    oBList.Add(oBObj);
                }

                return oBList;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the real failure point.
                throw;
            }
        }

        /// <summary>
        /// Uses the same row mapping as the date-range overload but sends no parameters, so it
        /// returns every row the procedure selects. Neither list overload sets RTime, Occupation or
        /// ReligionId.
        /// </summary>
        public BOPatientList GetObjectList()
        {
            String Query = "";
            DataTableReader objReader;
            BOPatientList oBList = new BOPatientList();
            BOPatient oBObj = null;

            try
            {
                Query = "usp_TRANSACTIONS_GetAllPatientList";
                ParameterList oSqlParameters = new ParameterList();
                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                while (objReader.Read())
                {
                    oBObj = new BOPatient();
                    oBObj.PID = Convert.ToInt32(objReader["PID"]);
                    oBObj.Dated = objReader["Dated"].ToString();
                    oBObj.PRN = objReader["PRN"].ToString();
                    oBObj.PInitial = objReader["PInitial"].ToString();
                    oBObj.PatientName = objReader["PatientName"].ToString();
                    oBObj.Sex = objReader["Sex"].ToString();
                    oBObj.RegType = objReader["RegType"].ToString();
                    oBObj.AgeY = objReader["AgeY"].ToString();
                    oBObj.AgeM = objReader["AgeM"].ToString();
                    oBObj.AgeD = objReader["AgeD"].ToString();
                    oBObj.DOB = objReader["DOB"].ToString();
                    oBObj.Mobile1 = objReader["Mobile1"].ToString();
                    oBObj.Mobile2 = objReader["Mobile2"].ToString();
                    oBObj.Address = objReader["Address"].ToString();
                    oBObj.StateID = Convert.ToInt32(objReader["StateID"].ToString());
                    oBObj.CityID = Convert.ToInt32(objReader["CityID"].ToString());
                    oBObj.AreaID = objReader["AreaID"].ToString();
                    oBObj.EmailID = objReader["EmailID"].ToString();
                    oBObj.PanelID = objReader["PanelID"].ToString();
                    oBObj.FileNo = objReader["FileNo"].ToString();
                    oBObj.G1Initial = objReader["G1Initial"].ToString();
                    oBObj.G1Name = objReader["G1Name"].ToString();
                    oBObj.G2Initial = objReader["G2Initial"].ToString();
                    oBObj.G2Name = objReader["G2Name"].ToString();
                    oBObj.IsLock = Convert.ToBoolean(objReader["IsLock"]);
                    oBObj.IsDeleted = Convert.ToBoolean(objReader["IsDeleted"]);
                    oBList.Add(oBObj);
                }

                return oBList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region GetObject
        /// <summary>
        /// Loads one patient by PID and returns null when the procedure yields no row, so callers
        /// must check the result before using it. If several rows come back, each one overwrites
        /// the previous and the last row wins.
        /// </summary>
        public BOPatient GetObject(int PID)
        {
            String Query = "";
            DataTableReader objReader;
            BOPatient oBObj = null;
            ParameterList oSqlParameters = new ParameterList();
            try
            {

                Query = "usp_TRANSACTIONS_GetPatientByID";
                oSqlParameters.Add(new SQLParameter("@PID", PID));

                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                while (objReader.Read())
                {
                    oBObj = new BOPatient();
                    oBObj.PID = Convert.ToInt32(objReader["PID"]);
                    // Dated and DOB are formatted as dd/MM/yyyy with the invariant culture, the
                    // exact shape Add and Update parse back. Convert.ToDateTime throws
                    // InvalidCastException if either column is DBNull.
                    oBObj.Dated = Convert.ToDateTime(objReader["Dated"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    // No culture is passed here, so the colon in HH:mm becomes the current
                    // culture's time separator. HH is the 24-hour clock, so five past two in the
                    // afternoon becomes 14:05. Add sends RTime back as this string.
                    oBObj.RTime = Convert.ToDateTime(objReader["RTime"]).ToString("HH:mm");
                    oBObj.PRN = objReader["PRN"].ToString();
                    oBObj.PInitial = objReader["PInitial"].ToString();
                    oBObj.PatientName = objReader["PatientName"].ToString();
                    oBObj.Sex = objReader["Sex"].ToString();
                    oBObj.RegType = objReader["RegType"].ToString();
                    oBObj.AgeY = objReader["AgeY"].ToString();
                    oBObj.AgeM = objReader["AgeM"].ToString();
                    oBObj.AgeD = objReader["AgeD"].ToString();
                    oBObj.DOB = Convert.ToDateTime(objReader["DOB"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    oBObj.Mobile1 = objReader["Mobile1"].ToString();
                    oBObj.Mobile2 = objReader["Mobile2"].ToString();
                    oBObj.Address = objReader["Address"].ToString();
                    oBObj.StateID = Convert.ToInt32(objReader["StateID"].ToString());
                    oBObj.CityID = Convert.ToInt32(objReader["CityID"].ToString());
                    oBObj.AreaID = objReader["AreaID"].ToString();
                    oBObj.EmailID = objReader["EmailID"].ToString();
                    oBObj.PanelID = objReader["PanelID"].ToString();
                    oBObj.FileNo = objReader["FileNo"].ToString();
                    oBObj.G1Initial = objReader["G1Initial"].ToString();
                    oBObj.G1Name = objReader["G1Name"].ToString();
                    oBObj.G2Initial = objReader["G2Initial"].ToString();
                    oBObj.G2Name = objReader["G2Name"].ToString();
                    // Occupation and ReligionId are read only here, not in the list overloads. Add
                    // and Update both send them back.
                    oBObj.Occupation = objReader["Occupation"].ToString();
                    oBObj.ReligionId = objReader["ReligionId"].ToString();
                    oBObj.IsLock = Convert.ToBoolean(objReader["IsLock"]);
                    oBObj.IsDeleted = Convert.ToBoolean(objReader["IsDeleted"]);
                }

                return oBObj;
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        #endregion

        #region Delete
        /// <summary>
        /// Sends the PID and the acting login to the delete procedure and returns nothing. Whatever
        /// happens to the row, or for an unknown PID, is decided inside the procedure.
        /// </summary>
        public void Delete(int PID, int LoginID)
        {
            String Query = "";
            ParameterList oSqlParameters = new ParameterList();
            try
            {
                Query = "[usp_TRANSACTIONS_DeletePatient]";
                oSqlParameters.Add(new SQLParameter("@PID", PID));
                oSqlParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Add
        /// <summary>
        /// Inserts a patient and returns the PID that the procedure writes back. The incoming
        /// oBObj.PID goes in as the input half of an InputOutput parameter. Dated and DOB must be
        /// dd/MM/yyyy, or ParseExact throws before anything is sent.
        /// </summary>
        public int Add(BOPatient oBObj)
        {
            ParameterList oSqlParameters = new ParameterList();
            String Query = "";
            try
            {
                Query = "usp_TRANSACTIONS_InsertPatient";
                oSqlParameters.Add(new SQLParameter("@PId", oBObj.PID));
                // The direction is set by index, so @PId must stay the first parameter added.
                // Adding another parameter ahead of it would make the wrong one InputOutput and
                // change the value read back on return.
                oSqlParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSqlParameters.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                // RTime goes to the procedure as the caller's text, unlike Dated and DOB, which
                // are parsed to DateTime here.
                oSqlParameters.Add(new SQLParameter("@RTime", oBObj.RTime));
                oSqlParameters.Add(new SQLParameter("@PRN", oBObj.PRN));
                oSqlParameters.Add(new SQLParameter("@PInitial", oBObj.PInitial));
                oSqlParameters.Add(new SQLParameter("@PatientName", oBObj.PatientName));
                oSqlParameters.Add(new SQLParameter("@Sex", oBObj.Sex));
                oSqlParameters.Add(new SQLParameter("@RegType", oBObj.RegType));
                oSqlParameters.Add(new SQLParameter("@AgeY", oBObj.AgeY));
                oSqlParameters.Add(new SQLParameter("@AgeM", oBObj.AgeM));
                oSqlParameters.Add(new SQLParameter("@AgeD", oBObj.AgeD));
                oSqlParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oSqlParameters.Add(new SQLParameter("@Mobile1", oBObj.Mobile1));
                oSqlParameters.Add(new SQLParameter("@Mobile2", oBObj.Mobile2));
                oSqlParameters.Add(new SQLParameter("@Address", oBObj.Address));
                oSqlParameters.Add(new SQLParameter("@StateID", oBObj.StateID));
                oSqlParameters.Add(new SQLParameter("@CityID", oBObj.CityID));
                oSqlParameters.Add(new SQLParameter("@AreaID", oBObj.AreaID));
                oSqlParameters.Add(new SQLParameter("@EmailID", oBObj.EmailID));
                oSqlParameters.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                oSqlParameters.Add(new SQLParameter("@FileNo", oBObj.FileNo));
                oSqlParameters.Add(new SQLParameter("@G1Initial", oBObj.G1Initial));
                oSqlParameters.Add(new SQLParameter("@G1Name", oBObj.G1Name));
                oSqlParameters.Add(new SQLParameter("@G2Initial", oBObj.G2Initial));
                oSqlParameters.Add(new SQLParameter("@G2Name", oBObj.G2Name));
                oSqlParameters.Add(new SQLParameter("@Occupation", oBObj.Occupation));
                oSqlParameters.Add(new SQLParameter("@ReligionId", oBObj.ReligionId));
                oSqlParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                // SessionID is sent only on insert, because Update has no session parameter.
                oSqlParameters.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                oSqlParameters.Add(new SQLParameter("@IsLock", oBObj.IsLock));

                // The call must finish before index 0 is read, since only then does that parameter
                // carry the procedure's output.
                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters, 0);

                // Reads the same index-0 parameter set up above and converts its returned value
                // into the new PID.
                return Convert.ToInt32(oSqlParameters[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a patient by PID and returns the caller's own oBObj.PID, not the value the
        /// InputOutput parameter carries back. Dated, RTime, PRN and SessionID are not sent, so
        /// this method cannot change them. DOB must still be dd/MM/yyyy.
        /// </summary>
        public int Update(BOPatient oBObj)
        {
            ParameterList oSqlParameters = new ParameterList();
            String Query = "";
            try
            {
                Query = "usp_TRANSACTIONS_UpdatePatient";
                oSqlParameters.Add(new SQLParameter("@PID", oBObj.PID));
                // The same index rule as in Add applies: @PID must stay first for this direction
                // to land on it.
                oSqlParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSqlParameters.Add(new SQLParameter("@PInitial", oBObj.PInitial));
                oSqlParameters.Add(new SQLParameter("@PatientName", oBObj.PatientName));
                oSqlParameters.Add(new SQLParameter("@Sex", oBObj.Sex));
                oSqlParameters.Add(new SQLParameter("@RegType", oBObj.RegType));
                oSqlParameters.Add(new SQLParameter("@AgeY", oBObj.AgeY));
                oSqlParameters.Add(new SQLParameter("@AgeM", oBObj.AgeM));
                oSqlParameters.Add(new SQLParameter("@AgeD", oBObj.AgeD));
                oSqlParameters.Add(new SQLParameter("@DOB", DateTime.ParseExact(oBObj.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                oSqlParameters.Add(new SQLParameter("@Mobile1", oBObj.Mobile1));
                oSqlParameters.Add(new SQLParameter("@Mobile2", oBObj.Mobile2));
                oSqlParameters.Add(new SQLParameter("@Address", oBObj.Address));
                oSqlParameters.Add(new SQLParameter("@StateID", oBObj.StateID));
                oSqlParameters.Add(new SQLParameter("@CityID", oBObj.CityID));
                oSqlParameters.Add(new SQLParameter("@AreaID", oBObj.AreaID));
                oSqlParameters.Add(new SQLParameter("@EmailID", oBObj.EmailID));
                oSqlParameters.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                oSqlParameters.Add(new SQLParameter("@FileNo", oBObj.FileNo));
                oSqlParameters.Add(new SQLParameter("@G1Initial", oBObj.G1Initial));
                oSqlParameters.Add(new SQLParameter("@G1Name", oBObj.G1Name));
                oSqlParameters.Add(new SQLParameter("@G2Initial", oBObj.G2Initial));
                oSqlParameters.Add(new SQLParameter("@G2Name", oBObj.G2Name));
                oSqlParameters.Add(new SQLParameter("@Occupation", oBObj.Occupation));
                oSqlParameters.Add(new SQLParameter("@ReligionId", oBObj.ReligionId));
                oSqlParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oSqlParameters.Add(new SQLParameter("@IsLock", oBObj.IsLock));

                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters, 0);

                return oBObj.PID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

    }
    #endregion Patient
}

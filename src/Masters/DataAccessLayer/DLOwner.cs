/*
 * Reads and updates the owner and firm profile through stored procedures, and runs the
 * Security_MakeNewFY procedure on request. Each method builds its own parameters and calls
 * ExecuteQuery directly, so no state is kept between calls. Exceptions are rethrown unchanged, so
 * database failures reach the caller.
 */
using System;
using Database.Common;
using Database.DatabaseHelper;
using System.Data.SqlClient;
using System.Data;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLOwner
    {

        /// <summary>
        /// Reads every row from usp_MASTERS_GetOwner, building a new BOOwner per row, so the last
        /// row wins; returns null when no rows come back.
        /// </summary>
        public BOOwner GetObject()
        {
            string procedureName = "";
            DataTableReader oDataReader;
            new ParameterList();
            BOOwner oBObj = null;
            try
            {
                procedureName = "usp_MASTERS_GetOwner";
                oDataReader = ExecuteQuery.ExecuteReader(procedureName);
                while (oDataReader.Read())
                {
                    oBObj = new BOOwner();
                    oBObj.ID = Convert.ToInt32(oDataReader["ID"]);
                    oBObj.CRNID = oDataReader["CRNID"].ToString();
                    oBObj.FirmCode = oDataReader["FirmCode"].ToString();
                    oBObj.FirmName = oDataReader["FirmName"].ToString();
                    oBObj.OwnerName = oDataReader["OwnerName"].ToString();
                    oBObj.Designation = oDataReader["Designation"].ToString();
                    oBObj.Phone1 = oDataReader["Phone1"].ToString();
                    oBObj.Phone2 = oDataReader["Phone2"].ToString();
                    oBObj.Mobile1 = oDataReader["Mobile1"].ToString();
                    oBObj.Mobile2 = oDataReader["Mobile2"].ToString();
                    oBObj.Fax1 = oDataReader["Fax1"].ToString();
                    oBObj.Fax2 = oDataReader["Fax2"].ToString();
                    oBObj.Address = oDataReader["Address"].ToString();
                    // State and City are read as numeric IDs; a DBNull in either column makes
                    // Convert.ToInt32 throw InvalidCastException.
                    oBObj.State = Convert.ToInt32(oDataReader["State"]);
                    oBObj.City = Convert.ToInt32(oDataReader["City"]);
                    oBObj.EmailId = oDataReader["EmailId"].ToString();
                    oBObj.Website = oDataReader["Website"].ToString();
                    oBObj.TagLine = oDataReader["TagLine"].ToString();
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Sends every profile field plus LoginID to usp_MASTERS_UpdateOwner and returns the ID
        /// that was passed in, not a value read back from the database.
        /// </summary>
        public int Update(BOOwner oBOwner)
        {
            ParameterList oParamList = new ParameterList();
            string procedureName = "";
            try
            {
                procedureName = "usp_MASTERS_UpdateOwner";
                oParamList.Add(new SQLParameter("@ID", oBOwner.ID));
                oParamList.Add(new SQLParameter("@CRNID", oBOwner.CRNID));
                oParamList.Add(new SQLParameter("@FirmCode", oBOwner.FirmCode));
                oParamList.Add(new SQLParameter("@FirmName", oBOwner.FirmName));
                oParamList.Add(new SQLParameter("@OwnerName", oBOwner.OwnerName));
                oParamList.Add(new SQLParameter("@Designation", oBOwner.Designation));
                oParamList.Add(new SQLParameter("Phone1", oBOwner.Phone1));
                oParamList.Add(new SQLParameter("Phone2", oBOwner.Phone2));
                oParamList.Add(new SQLParameter("Mobile1", oBOwner.Mobile1));
                oParamList.Add(new SQLParameter("Mobile2", oBOwner.Mobile2));
                oParamList.Add(new SQLParameter("Fax1", oBOwner.Fax1));
                oParamList.Add(new SQLParameter("Fax2", oBOwner.Fax2));
                oParamList.Add(new SQLParameter("@Address", oBOwner.Address));
                oParamList.Add(new SQLParameter("@State", oBOwner.State));
                oParamList.Add(new SQLParameter("@City", oBOwner.City));
                oParamList.Add(new SQLParameter("EmailId", oBOwner.EmailId));
                oParamList.Add(new SQLParameter("Website", oBOwner.Website));
                oParamList.Add(new SQLParameter("TagLine", oBOwner.TagLine));
                oParamList.Add(new SQLParameter("@LoginID", oBOwner.LoginID));
                ExecuteQuery.ExecuteNonQuery(procedureName, oParamList, 0);
                return oBOwner.ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs Security_MakeNewFY with an empty parameter list and returns an empty string on
        /// success; a failure surfaces only as the rethrown exception, never as text in the result.
        /// </summary>
        public string MakeNewFY()
        {
            ParameterList oParamList = new ParameterList();
            string procedureName = "";
            try
            {
                procedureName = "Security_MakeNewFY";
                ExecuteQuery.ExecuteNonQuery(procedureName, oParamList, 0);
                return "";
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

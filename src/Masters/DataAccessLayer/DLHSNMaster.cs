/*
 * Moves HSN records between BOHSNMaster objects and stored procedures through ParameterList,
 * SQLParameter and ExecuteQuery. Add returns the ID read back from an InputOutput @HSNID, while
 * Update echoes the caller's HSNID. GetObject returns the last matching row or null, Delete sends
 * the ID with a login ID, and GetObjectList returns a list that may be empty. Each call builds its
 * own parameter list, keeps no state and rethrows exceptions unchanged.
 */
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
using System;
using System.Data;

namespace Masters.DataAccessLayer
{
    public class DLHSNMaster
    {
        public DLHSNMaster()
        {
        }
        public int Add(BOHSNMaster oBHSN)
        {
            ParameterList objParameterList = new ParameterList();
            string sSQL = "";
            try
            {
                sSQL = "usp_MASTERS_InsertHSNMaster";

                // @HSNID stays at index 0 because the direction change and the returned value both
                // find it by that position.
                objParameterList.Add(new SQLParameter("@HSNID", oBHSN.HSNID));
                objParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                objParameterList.Add(new SQLParameter("@HSN", oBHSN.HSN));
                objParameterList.Add(new SQLParameter("@SName", oBHSN.SName));
                objParameterList.Add(new SQLParameter("@SGST", oBHSN.SGST));
                objParameterList.Add(new SQLParameter("@CGST", oBHSN.CGST));
                objParameterList.Add(new SQLParameter("@IGST", oBHSN.IGST));
                objParameterList.Add(new SQLParameter("@HSNType", oBHSN.HSNType));
                objParameterList.Add(new SQLParameter("@IsLock", oBHSN.IsLock));
                // Add sends CreatedBy as @LoginId, while Update sends ModifiedBy under the same
                // parameter name.
                objParameterList.Add(new SQLParameter("@LoginId", oBHSN.CreatedBy));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);
                // The result is the value left in @HSNID after the call, converted with
                // Convert.ToInt32.
                return Convert.ToInt32(objParameterList[0].ParameterValue);

            }
            catch (Exception e) { throw; }
        }
        public int Update(BOHSNMaster oBHSN)
        {
            ParameterList objParameterList = new ParameterList();
            string sSQL = "";
            try
            {
                sSQL = "usp_MASTERS_UpdateHSNMaster";
                objParameterList.Add(new SQLParameter("@HSNID", oBHSN.HSNID));
                objParameterList.Add(new SQLParameter("@HSN", oBHSN.HSN));
                objParameterList.Add(new SQLParameter("@SName", oBHSN.SName));
                objParameterList.Add(new SQLParameter("@SGST", oBHSN.SGST));
                objParameterList.Add(new SQLParameter("@CGST", oBHSN.CGST));
                objParameterList.Add(new SQLParameter("@IGST", oBHSN.IGST));
                objParameterList.Add(new SQLParameter("@HSNType", oBHSN.HSNType));
                objParameterList.Add(new SQLParameter("@IsLock", oBHSN.IsLock));
                objParameterList.Add(new SQLParameter("@LoginId", oBHSN.ModifiedBy));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);
                // Returns the HSNID passed in; for example, updating HSN 12 returns 12 whatever
                // the procedure did.
                return oBHSN.HSNID;

            }
            catch (Exception e) { throw; }
        }
        public BOHSNMaster GetObject(int HSNID)
        {
            string sSQL = "";
            DataTableReader objReader;
            BOHSNMaster oBHSN = null;

            ParameterList objParameterList = new ParameterList();
            try
            {
                sSQL = "usp_MASTERS_GetHSNByID";
                objParameterList.Add(new SQLParameter("@HSNID", HSNID));
                objReader = ExecuteQuery.ExecuteReader(sSQL, objParameterList);
                // Each row overwrites oBHSN, so the last row wins, and with no rows the method
                // returns null.
                while (objReader.Read())
                {
                    oBHSN = new BOHSNMaster();
                    oBHSN.HSNID = Convert.ToInt32(objReader["HSNID"]);
                    oBHSN.HSN = objReader["HSN"].ToString();
                    oBHSN.SName = objReader["SName"].ToString();
                    // The tax fields go through ToString and then Convert.ToDecimal, both using
                    // the current culture, so a decimal value round-trips, for example 18.00
                    // becomes "18.00" and then 18.00. A DBNull becomes an empty string and throws
                    // FormatException.
                    oBHSN.SGST = Convert.ToDecimal(objReader["SGST"].ToString());
                    oBHSN.CGST = Convert.ToDecimal(objReader["CGST"].ToString());
                    oBHSN.IGST = Convert.ToDecimal(objReader["IGST"].ToString());
                    oBHSN.HSNType = objReader["HSNType"].ToString();
                    // A DBNull IsLock becomes an empty string, which Convert.ToInt16 rejects with
                    // FormatException.
                    oBHSN.IsLock = Convert.ToInt16(objReader["IsLock"].ToString());
                }

                return oBHSN;
            }
            catch (Exception e) { throw; }
        }

        /// <summary>
        /// Removes the HSN record with this ID and passes LoginID with it; nothing comes back to
        /// show whether a row existed.
        /// </summary>
        public void Delete(int HSNID, int LoginID)
        {
            string sSQL = "";
            ParameterList objParameterList = new ParameterList();
            try
            {
                sSQL = "usp_MASTERS_DeleteHSNMaster";
                objParameterList.Add(new SQLParameter("@HSNID", HSNID));
                objParameterList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQL, objParameterList, 0);

            }
            catch (Exception e) { throw; }
        }
        public BOHSNMasterList GetObjectList(int All = 0)
        {
            string sSQL = "";

            ParameterList objParameterList = new ParameterList();
            DataTableReader objReader;
            //Class Variable Decleration
            BOHSNMasterList oBHSNMasterList = new BOHSNMasterList();
            BOHSNMaster oBHSN = null;
            try
            {
                sSQL = "usp_MASTERS_GetHSNList";
                objParameterList.Add(new SQLParameter("@ALL", All));
                objReader = ExecuteQuery.ExecuteReader(sSQL, objParameterList);
                while (objReader.Read())
                {
                    // Each row gets its own object, mapped exactly as in GetObject, so a column
                    // change must be made in both.
                    oBHSN = new BOHSNMaster();
                    oBHSN.HSNID = Convert.ToInt32(objReader["HSNID"]);
                    oBHSN.HSN = objReader["HSN"].ToString();
                    oBHSN.SName = objReader["SName"].ToString();
                    oBHSN.SGST = Convert.ToDecimal(objReader["SGST"].ToString());
                    oBHSN.CGST = Convert.ToDecimal(objReader["CGST"].ToString());
                    oBHSN.IGST = Convert.ToDecimal(objReader["IGST"].ToString());
                    oBHSN.HSNType = objReader["HSNType"].ToString();
                    oBHSN.IsLock = Convert.ToInt16(objReader["IsLock"].ToString());
                    oBHSNMasterList.Add(oBHSN);
                }
                // An empty result gives an empty list, never null.
                return oBHSNMasterList;
            }
            catch (Exception e) { throw; }
        }

    }
}

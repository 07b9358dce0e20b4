/*
 * Maps vendor rows from stored procedures into BOVendor objects, and sends vendor fields to stored
 * procedures to insert, update and delete vendors. Reads call ExecuteReader and convert each
 * column by name. Writes build a ParameterList in a fixed order and call ExecuteNonQuery. Add gets
 * the new vendor ID back through its first parameter, which is set to InputOutput, while Update
 * returns the ID it was given. Each call builds its own parameter list, so calls share no state,
 * and any exception goes back to the caller through a bare rethrow.
 */
using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLVendor
    {
        public BOVendorList GetObjectList(int All = 0)
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            DataTableReader TheResult;
            BOVendorList TheList = new BOVendorList();
            BOVendor TheBOVendor = null;
            try
            {
                StoreProcedure = "usp_MASTERS_GetVendorList";
                TheParameterList.Add(new SQLParameter("@ALL", All));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                while (TheResult.Read())
                {
                    TheBOVendor = new BOVendor();
                    // VendorID is converted straight from the column object, so a DBNull here
                    // throws InvalidCastException. Most other numeric columns first go through
                    // ToString, which turns DBNull into an empty string that Convert.ToInt32
                    // rejects with FormatException. Either way, one bad row fails the whole call
                    // and no partial list is returned.
                    TheBOVendor.VendorID = Convert.ToInt32(TheResult["VendorID"]);
                    TheBOVendor.VendorCode = TheResult["VendorCode"].ToString();
                    TheBOVendor.VendorName = TheResult["VendorName"].ToString();
                    TheBOVendor.GroupID = Convert.ToInt32(TheResult["GroupID"].ToString());
                    TheBOVendor.NatureID = Convert.ToInt32(TheResult["NatureID"].ToString());
                    TheBOVendor.Address = TheResult["Address"].ToString();
                    TheBOVendor.Pin = TheResult["Pin"].ToString();
                    TheBOVendor.StateID = Convert.ToInt32(TheResult["StateID"].ToString());
                    TheBOVendor.CityID = Convert.ToInt32(TheResult["CityID"].ToString());
                    TheBOVendor.Mobile = TheResult["Mobile"].ToString();
                    TheBOVendor.Mobile2 = TheResult["Mobile2"].ToString();
                    TheBOVendor.Email = TheResult["Email"].ToString();
                    TheBOVendor.GSTIN = TheResult["GSTIN"].ToString();
                    TheBOVendor.PANNo = TheResult["PANNo"].ToString();
                    TheBOVendor.DLNo = TheResult["DLNo"].ToString();
                    // CrLimit and Opening are parsed as Int32 from their text form, so a stored
                    // value such as "1500.50" throws FormatException instead of being rounded to
                    // 1500 or 1501.
                    TheBOVendor.CrLimit = Convert.ToInt32(TheResult["CrLimit"].ToString());
                    TheBOVendor.Opening = Convert.ToInt32(TheResult["Opening"].ToString());
                    // GetObjectList never sets Category.
                    TheBOVendor.Discount = Convert.ToDecimal(TheResult["Discount"].ToString());
                    TheBOVendor.Type = TheResult["Type"].ToString();
                    TheBOVendor.PayMode = TheResult["PayMode"].ToString();
                    // IsLock is parsed from text into Int16, so the text must be a whole number in
                    // the range -32768 to 32767; "1" gives 1.
                    TheBOVendor.IsLock = Convert.ToInt16(TheResult["IsLock"].ToString());
                    TheList.Add(TheBOVendor);
                }
                return TheList;
            }
            catch (Exception exp)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the data-helper failure unchanged.
                throw;
            }
        }

        /// <summary>
        /// Reads one vendor by ID and, unlike GetObjectList, also fills Category. The result is
        /// null when the procedure returns no row.
        /// </summary>
        public BOVendor GetObject(int VendorID)
        {
            string StoreProcedure = "";
            DataTableReader TheResult;
            BOVendor TheBOVendor = null;
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "usp_MASTERS_GetVendorByID";
                TheParameterList.Add(new SQLParameter("@VendorID", VendorID));
                TheResult = ExecuteQuery.ExecuteReader(StoreProcedure, TheParameterList);
                // Each row replaces TheBOVendor, so if several rows come back only the last one is
                // returned; with no rows the null it started with is returned.
                while (TheResult.Read())
                {
                    TheBOVendor = new BOVendor();
                    TheBOVendor.VendorID = Convert.ToInt32(TheResult["VendorID"]);
                    TheBOVendor.Category = TheResult["Category"].ToString();
                    TheBOVendor.VendorCode = TheResult["VendorCode"].ToString();
                    TheBOVendor.VendorName = TheResult["VendorName"].ToString();
                    TheBOVendor.GroupID = Convert.ToInt32(TheResult["GroupID"].ToString());
                    TheBOVendor.NatureID = Convert.ToInt32(TheResult["NatureID"].ToString());
                    TheBOVendor.Address = TheResult["Address"].ToString();
                    TheBOVendor.Pin = TheResult["Pin"].ToString();
                    TheBOVendor.StateID = Convert.ToInt32(TheResult["StateID"].ToString());
                    TheBOVendor.CityID = Convert.ToInt32(TheResult["CityID"].ToString());
                    TheBOVendor.Mobile = TheResult["Mobile"].ToString();
                    TheBOVendor.Mobile2 = TheResult["Mobile2"].ToString();
                    TheBOVendor.Email = TheResult["Email"].ToString();
                    TheBOVendor.GSTIN = TheResult["GSTIN"].ToString();
                    TheBOVendor.PANNo = TheResult["PANNo"].ToString();
                    TheBOVendor.DLNo = TheResult["DLNo"].ToString();
                    TheBOVendor.CrLimit = Convert.ToInt32(TheResult["CrLimit"].ToString());
                    TheBOVendor.Opening = Convert.ToInt32(TheResult["Opening"].ToString());
                    TheBOVendor.Discount = Convert.ToDecimal(TheResult["Discount"].ToString());
                    TheBOVendor.Type = TheResult["Type"].ToString();
                    TheBOVendor.PayMode = TheResult["PayMode"].ToString();
                    TheBOVendor.IsLock = Convert.ToInt16(TheResult["IsLock"].ToString());
                }
                return TheBOVendor;
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        public int Add(BOVendor oBVendor)
        {
            ParameterList TheParameterList = new ParameterList();
            string StoreProcedure = "";
            try
            {
                StoreProcedure = "usp_MASTERS_InsertVendor";
                TheParameterList.Add(new SQLParameter("@VendorID", oBVendor.VendorID));
                // The return statement reads ParameterList index 0 as the new ID, so @VendorID
                // must stay the first parameter added and must keep this InputOutput direction.
                TheParameterList[0].ParameterDirection = System.Data.ParameterDirection.InputOutput;
                TheParameterList.Add(new SQLParameter("@Category", oBVendor.Category));
                TheParameterList.Add(new SQLParameter("@VendorCode", oBVendor.VendorCode));
                TheParameterList.Add(new SQLParameter("@VendorName", oBVendor.VendorName));
                TheParameterList.Add(new SQLParameter("@GroupID", oBVendor.GroupID));
                TheParameterList.Add(new SQLParameter("@NatureID", oBVendor.NatureID));
                TheParameterList.Add(new SQLParameter("@Address", oBVendor.Address));
                TheParameterList.Add(new SQLParameter("@Pin", oBVendor.Pin));
                TheParameterList.Add(new SQLParameter("@StateID", oBVendor.StateID));
                TheParameterList.Add(new SQLParameter("@CityID", oBVendor.CityID));
                TheParameterList.Add(new SQLParameter("@Mobile", oBVendor.Mobile));
                TheParameterList.Add(new SQLParameter("@Mobile2", oBVendor.Mobile2));
                TheParameterList.Add(new SQLParameter("@Email", oBVendor.Email));
                TheParameterList.Add(new SQLParameter("@GSTIN", oBVendor.GSTIN));
                TheParameterList.Add(new SQLParameter("@PANNo", oBVendor.PANNo));
                TheParameterList.Add(new SQLParameter("@DLNo", oBVendor.DLNo));
                TheParameterList.Add(new SQLParameter("@CrLimit", oBVendor.CrLimit));
                TheParameterList.Add(new SQLParameter("@Opening", oBVendor.Opening));
                TheParameterList.Add(new SQLParameter("@Discount", oBVendor.Discount));
                TheParameterList.Add(new SQLParameter("@Type", oBVendor.Type));
                TheParameterList.Add(new SQLParameter("@PayMode", oBVendor.PayMode));
                TheParameterList.Add(new SQLParameter("@IsLock", oBVendor.IsLock));
                // LoginID travels with the row, so the procedure receives which user made the
                // change.
                TheParameterList.Add(new SQLParameter("@LoginId", oBVendor.LoginID));
                ExecuteQuery.ExecuteNonQuery(StoreProcedure, TheParameterList);
                // Converts the value held in the first parameter after execution; if that value is
                // not a number, Convert.ToInt32 throws and the caller gets no ID.
                return Convert.ToInt32(TheParameterList[0].ParameterValue);
            }

            catch (Exception exp)
            {
                throw;
            }
        }

        public int Update(BOVendor oBVendor)
        {
            ParameterList TheParameterList = new ParameterList();
            string StoreProcedure = "";
            try
            {
                StoreProcedure = "usp_MASTERS_UpdateVendor";
                TheParameterList.Add(new SQLParameter("@VendorID", oBVendor.VendorID));
                TheParameterList.Add(new SQLParameter("@Category", oBVendor.Category));
                TheParameterList.Add(new SQLParameter("@VendorCode", oBVendor.VendorCode));
                TheParameterList.Add(new SQLParameter("@VendorName", oBVendor.VendorName));
                TheParameterList.Add(new SQLParameter("@GroupID", oBVendor.GroupID));
                TheParameterList.Add(new SQLParameter("@NatureID", oBVendor.NatureID));
                TheParameterList.Add(new SQLParameter("@Address", oBVendor.Address));
                TheParameterList.Add(new SQLParameter("@Pin", oBVendor.Pin));
                TheParameterList.Add(new SQLParameter("@StateID", oBVendor.StateID));
                TheParameterList.Add(new SQLParameter("@CityID", oBVendor.CityID));
                TheParameterList.Add(new SQLParameter("@Mobile", oBVendor.Mobile));
                TheParameterList.Add(new SQLParameter("@Mobile2", oBVendor.Mobile2));
                TheParameterList.Add(new SQLParameter("@Email", oBVendor.Email));
                TheParameterList.Add(new SQLParameter("@GSTIN", oBVendor.GSTIN));
                TheParameterList.Add(new SQLParameter("@PANNo", oBVendor.PANNo));
                TheParameterList.Add(new SQLParameter("@DLNo", oBVendor.DLNo));
                TheParameterList.Add(new SQLParameter("@CrLimit", oBVendor.CrLimit));
                TheParameterList.Add(new SQLParameter("@Opening", oBVendor.Opening));
                TheParameterList.Add(new SQLParameter("@Discount", oBVendor.Discount));
                TheParameterList.Add(new SQLParameter("@Type", oBVendor.Type));
                TheParameterList.Add(new SQLParameter("@PayMode", oBVendor.PayMode));
                TheParameterList.Add(new SQLParameter("@IsLock", oBVendor.IsLock));
                TheParameterList.Add(new SQLParameter("@LoginId", oBVendor.LoginID));
                ExecuteQuery.ExecuteNonQuery(StoreProcedure, TheParameterList);
                return oBVendor.VendorID;
            }

            catch (Exception exp)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the vendor ID and the acting LoginID to the delete procedure and returns nothing;
        /// what deleting means is decided by the procedure.
        /// </summary>
        public void Delete(int VendorID, int LoginID)
        {
            string StoreProcedure = "";
            ParameterList TheParameterList = new ParameterList();
            try
            {
                StoreProcedure = "usp_MASTERS_DeleteVendor";
                TheParameterList.Add(new SQLParameter("@VendorID", VendorID));
                TheParameterList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(StoreProcedure, TheParameterList);
            }
            catch (Exception exp)
            {
                throw;
            }

        }
    }
}

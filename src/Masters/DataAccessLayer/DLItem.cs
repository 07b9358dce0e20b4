/*
 * Reads and writes item master records through stored procedures, using the ParameterList and
 * SQLParameter types and the ExecuteQuery helper for every call. GetItemList and GetObjectList run
 * the same list procedure with the same @ALL flag: one hands back the raw DataTable, the other
 * maps each row into a BOItem inside a BOItemList. GetObject maps the single-item procedure's row
 * the same way and also reads MinExp. Add and Update send the full set of item fields, and Add
 * gets the new key back through an in-out @ItemID. Delete passes only the key and the acting
 * login, and each method rethrows any exception unchanged and keeps no state between calls.
 */
using System;
using System.Data;
using Database;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls; each method builds its own
    /// parameter list and command name.
    /// </summary>
    public class DLItem
    {
        public DataTable GetItemList(int All = 0)
        {
            string sSQLCmd = "";
            DataTable dtbl = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemList";
                oSQLParams.Add(new SQLParameter("@ALL", All));
                dtbl = ExecuteQuery.ExecuteDataTable(sSQLCmd, oSQLParams);
                return dtbl;
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the database helper's failure as it was raised; every method in this
                // class ends with the same pattern.
                throw;
            }
        }

        public BOItemList GetObjectList(int All = 0)
        {
            string sSQLCmd = "";
            ParameterList oSQLParams = new ParameterList();
            DataTableReader dr;
            BOItemList objList = new BOItemList();
            BOItem oBItem = null;
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemList";
                oSQLParams.Add(new SQLParameter("@ALL", All));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                // Each Read moves to the next row, and a new BOItem is created for every row, so
                // the entries in the list never share an instance.
                while (dr.Read())
                {
                    oBItem = new BOItem();
                    // ItemID is converted from the boxed column value directly, so a DBNull here
                    // raises InvalidCastException; the numeric columns below go through ToString
                    // first.
                    oBItem.ItemID = Convert.ToInt32(dr["ItemID"]);
                    oBItem.ItemCode = dr["ItemCode"].ToString();
                    oBItem.ItemName = dr["ItemName"].ToString();
                    oBItem.PrintName = dr["PrintName"].ToString();
                    // Numeric columns are parsed from their text form. DBNull.ToString() yields an
                    // empty string, so a NULL in any of these columns makes Convert throw
                    // FormatException and the whole list call fails.
                    oBItem.LedgerID = Convert.ToInt32(dr["LedgerID"].ToString());
                    oBItem.ItemCompanyID = Convert.ToInt32(dr["ItemCompanyID"].ToString());
                    oBItem.Packing = dr["Packing"].ToString();
                    oBItem.Conversions = dr["Conversions"].ToString();
                    oBItem.BoxQty = dr["BoxQty"].ToString();
                    oBItem.Tax = dr["Tax"].ToString();
                    oBItem.HSNID = Convert.ToInt32(dr["HSNID"].ToString());
                    // The decimal is turned into text and parsed back under the same current
                    // culture, so a value such as 12.5 comes back as 12.5 whatever decimal
                    // separator that culture uses.
                    oBItem.GST = Convert.ToDecimal(dr["GST"].ToString());
                    oBItem.TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    oBItem.Location = dr["Location"].ToString();
                    oBItem.IsDecimal = dr["IsDecimal"].ToString();
                    oBItem.Negative = dr["Negative"].ToString();
                    oBItem.Unit = dr["Unit"].ToString();
                    oBItem.Deal = Convert.ToInt32(dr["Deal"].ToString());
                    oBItem.Free = Convert.ToInt32(dr["Free"].ToString());
                    oBItem.MinStock = Convert.ToInt32(dr["MinStock"].ToString());
                    oBItem.SaltID = Convert.ToInt32(dr["SaltID"].ToString());
                    oBItem.Narcotic = dr["Narcotic"].ToString();
                    oBItem.ScheduleH1 = dr["ScheduleH1"].ToString();
                    oBItem.ScheduleH = dr["ScheduleH"].ToString();
                    oBItem.MRP = Convert.ToDecimal(dr["MRP"].ToString());
                    oBItem.PRate = Convert.ToDecimal(dr["PRate"].ToString());
                    oBItem.SRate = Convert.ToDecimal(dr["SRate"].ToString());
                    oBItem.ApplyBatch = dr["ApplyBatch"].ToString();
                    // MinExp is not read in this mapping, so list entries keep whatever MinExp a
                    // new BOItem starts with; only GetObject fills it.
                    oBItem.IsLock = Convert.ToInt32(dr["IsLock"].ToString());
                    objList.Add(oBItem);
                }
                return objList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up one item by key. If the procedure returns no rows the method returns null, and
        /// if it returns several, each row replaces the previous object, so the last row wins.
        /// </summary>
        public BOItem GetObject(Int32 ItemID)
        {
            string sSQLCmd = "";
            DataTableReader dr;
            BOItem oBItem = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemByID";
                oSQLParams.Add(new SQLParameter("@ItemID", ItemID));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                while (dr.Read())
                {
                    oBItem = new BOItem();
                    // Unlike the list mapping, ItemID also goes through ToString here, so a NULL
                    // key raises FormatException rather than InvalidCastException.
                    oBItem.ItemID = Convert.ToInt32(dr["ItemID"].ToString());
                    oBItem.ItemCode = dr["ItemCode"].ToString();
                    oBItem.ItemName = dr["ItemName"].ToString();
                    oBItem.PrintName = dr["PrintName"].ToString();
                    oBItem.LedgerID = Convert.ToInt32(dr["LedgerID"].ToString());
                    oBItem.ItemCompanyID = Convert.ToInt32(dr["ItemCompanyID"].ToString());
                    oBItem.Packing = dr["Packing"].ToString();
                    oBItem.Conversions = dr["Conversions"].ToString();
                    oBItem.BoxQty = dr["BoxQty"].ToString();
                    oBItem.Tax = dr["Tax"].ToString();
                    oBItem.HSNID = Convert.ToInt32(dr["HSNID"].ToString());
                    oBItem.GST = Convert.ToDecimal(dr["GST"].ToString());
                    oBItem.TypeID = Convert.ToInt32(dr["TypeID"].ToString());
                    oBItem.Location = dr["Location"].ToString();
                    oBItem.IsDecimal = dr["IsDecimal"].ToString();
                    oBItem.Negative = dr["Negative"].ToString();
                    oBItem.Unit = dr["Unit"].ToString();
                    oBItem.Deal = Convert.ToInt32(dr["Deal"].ToString());
                    oBItem.Free = Convert.ToInt32(dr["Free"].ToString());
                    oBItem.MinStock = Convert.ToInt32(dr["MinStock"].ToString());
                    oBItem.SaltID = Convert.ToInt32(dr["SaltID"].ToString());
                    oBItem.Narcotic = dr["Narcotic"].ToString();
                    oBItem.ScheduleH1 = dr["ScheduleH1"].ToString();
                    oBItem.ScheduleH = dr["ScheduleH"].ToString();
                    oBItem.MRP = Convert.ToDecimal(dr["MRP"].ToString());
                    oBItem.PRate = Convert.ToDecimal(dr["PRate"].ToString());
                    oBItem.SRate = Convert.ToDecimal(dr["SRate"].ToString());
                    oBItem.ApplyBatch = dr["ApplyBatch"].ToString();
                    // MinExp is read only in this method, so the by-ID result set must include
                    // that column or the indexer throws for every item.
                    oBItem.MinExp = Convert.ToInt32(dr["MinExp"].ToString());
                    oBItem.IsLock = Convert.ToInt32(dr["IsLock"].ToString());
                }
                return oBItem;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts an item and returns the key the procedure reports, not the ItemID the caller put
        /// on the object.
        /// </summary>
        public int Add(BOItem oBItem)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_MASTERS_InsertItem";
                oSQLParams.Add(new SQLParameter("@ItemID", oBItem.ItemID));
                // @ItemID must stay the first parameter. Its direction is set through index 0
                // here, and the new key is read back from index 0 after execution.
                oSQLParams[0].ParameterDirection = System.Data.ParameterDirection.InputOutput;
                oSQLParams.Add(new SQLParameter("@ItemCode", oBItem.ItemCode));
                oSQLParams.Add(new SQLParameter("@ItemName", oBItem.ItemName));
                oSQLParams.Add(new SQLParameter("@PrintName", oBItem.PrintName));
                oSQLParams.Add(new SQLParameter("@LedgerID", oBItem.LedgerID));
                oSQLParams.Add(new SQLParameter("@ItemCompanyID", oBItem.ItemCompanyID));
                oSQLParams.Add(new SQLParameter("@Packing", oBItem.Packing));
                oSQLParams.Add(new SQLParameter("@Conversions", oBItem.Conversions));
                oSQLParams.Add(new SQLParameter("@BoxQty", oBItem.BoxQty));
                oSQLParams.Add(new SQLParameter("@Tax", oBItem.Tax));
                oSQLParams.Add(new SQLParameter("@HSNID", oBItem.HSNID));
                oSQLParams.Add(new SQLParameter("@GST", oBItem.GST));
                oSQLParams.Add(new SQLParameter("@TypeID", oBItem.TypeID));
                oSQLParams.Add(new SQLParameter("@Location", oBItem.Location));
                // IsDecimal and Negative are sent exactly as held, as Update sends them ("0" when null).
                oSQLParams.Add(new SQLParameter("@IsDecimal", oBItem.IsDecimal));
                // Unlike Update, this method applies no null substitution to IsDecimal or
                // Negative, so a null property reaches SQLParameter as null.
                oSQLParams.Add(new SQLParameter("@Negative", oBItem.Negative));
                oSQLParams.Add(new SQLParameter("@Unit", oBItem.Unit));
                oSQLParams.Add(new SQLParameter("@Deal", oBItem.Deal));
                oSQLParams.Add(new SQLParameter("@Free", oBItem.Free));
                oSQLParams.Add(new SQLParameter("@MinStock", oBItem.MinStock));
                oSQLParams.Add(new SQLParameter("@SaltID", oBItem.SaltID));
                oSQLParams.Add(new SQLParameter("@Narcotic", oBItem.Narcotic));
                oSQLParams.Add(new SQLParameter("@ScheduleH1", oBItem.ScheduleH1));
                oSQLParams.Add(new SQLParameter("@ScheduleH", oBItem.ScheduleH));
                oSQLParams.Add(new SQLParameter("@MRP", oBItem.MRP));
                oSQLParams.Add(new SQLParameter("@PRate", oBItem.PRate));
                oSQLParams.Add(new SQLParameter("@SRate", oBItem.SRate));
                oSQLParams.Add(new SQLParameter("@ApplyBatch", oBItem.ApplyBatch));
                oSQLParams.Add(new SQLParameter("@MinExp", oBItem.MinExp));
                oSQLParams.Add(new SQLParameter("@IsLock", oBItem.IsLock));
                // The acting login goes with every write, as it does in Update and Delete, so the
                // procedure receives the user along with the item data.
                oSQLParams.Add(new SQLParameter("@LoginId", oBItem.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                // Reads the output side of @ItemID after ExecuteNonQuery completes, so the result
                // is whatever the procedure assigned to it; for example, an object sent with
                // ItemID 0 returns the key the procedure set.
                return Convert.ToInt32(oSQLParams[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Update(BOItem oBItem)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_MASTERS_UpdateItem";
                oSQLParams.Add(new SQLParameter("@ItemID", oBItem.ItemID));
                oSQLParams.Add(new SQLParameter("ItemCode", oBItem.ItemCode));
                oSQLParams.Add(new SQLParameter("ItemName", oBItem.ItemName));
                oSQLParams.Add(new SQLParameter("PrintName", oBItem.PrintName));
                oSQLParams.Add(new SQLParameter("LedgerID", oBItem.LedgerID));
                oSQLParams.Add(new SQLParameter("ItemCompanyID", oBItem.ItemCompanyID));
                oSQLParams.Add(new SQLParameter("Packing", oBItem.Packing));
                oSQLParams.Add(new SQLParameter("Conversions", oBItem.Conversions));
                oSQLParams.Add(new SQLParameter("BoxQty", oBItem.BoxQty));
                oSQLParams.Add(new SQLParameter("Tax", oBItem.Tax));
                oSQLParams.Add(new SQLParameter("HSNID", oBItem.HSNID));
                oSQLParams.Add(new SQLParameter("GST", oBItem.GST));
                oSQLParams.Add(new SQLParameter("TypeID", oBItem.TypeID));
                oSQLParams.Add(new SQLParameter("Location", oBItem.Location));
                // IsDecimal and Negative are sent as held; null gives "0".
                oSQLParams.Add(new SQLParameter("IsDecimal", oBItem.IsDecimal == null ? "0" : oBItem.IsDecimal));
                oSQLParams.Add(new SQLParameter("Negative", oBItem.Negative == null ? "0" : oBItem.Negative));
                oSQLParams.Add(new SQLParameter("Unit", oBItem.Unit));
                oSQLParams.Add(new SQLParameter("Deal", oBItem.Deal));
                oSQLParams.Add(new SQLParameter("Free", oBItem.Free));
                oSQLParams.Add(new SQLParameter("MinStock", oBItem.MinStock));
                oSQLParams.Add(new SQLParameter("SaltID", oBItem.SaltID));
                oSQLParams.Add(new SQLParameter("Narcotic", oBItem.Narcotic));
                oSQLParams.Add(new SQLParameter("ScheduleH1", oBItem.ScheduleH1));
                oSQLParams.Add(new SQLParameter("ScheduleH", oBItem.ScheduleH));
                oSQLParams.Add(new SQLParameter("MRP", oBItem.MRP));
                oSQLParams.Add(new SQLParameter("PRate", oBItem.PRate));
                oSQLParams.Add(new SQLParameter("SRate", oBItem.SRate));
                oSQLParams.Add(new SQLParameter("ApplyBatch", oBItem.ApplyBatch));
                oSQLParams.Add(new SQLParameter("@MinExp", oBItem.MinExp));
                oSQLParams.Add(new SQLParameter("IsLock", oBItem.IsLock));
                oSQLParams.Add(new SQLParameter("@LoginId", oBItem.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                // Returns the caller's ItemID rather than a value from the database, so a key that
                // matches no row still comes back unchanged, with no error raised here.
                return oBItem.ItemID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes the item through the delete procedure and passes the acting login. Nothing is
        /// returned, so success shows only as the absence of an exception.
        /// </summary>
        public void Delete(Int32 ItemID,int LoginID)
        {
            string sSQLCmd = "";
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_DeleteItem";
                oSQLParams.Add(new SQLParameter("@ItemID", ItemID));
                oSQLParams.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

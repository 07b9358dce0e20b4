/*
 * Reads and writes master-list data through stored procedures. GetMasterList returns the top-level
 * master entries. GetMasterDetailList returns the detail values under one MasterListingID.
 * GetObject, Add, Update and Delete work on a single detail row keyed by MasterDetailID. Each
 * method builds its own ParameterList and passes it, with a procedure name, to the static
 * ExecuteQuery helper, so the class keeps no state between calls. Result columns are mapped by
 * name onto BOMaster or BOMasterDetail objects, and any exception from the database or from a
 * conversion is rethrown unchanged to the caller.
 */
using System;
using System.Data;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLMasterList
    {
        public DLMasterList()
        {
        }

        /// <summary>
        /// Maps each row of the procedure's result into a BOMaster, in the order the reader returns
        /// them; with no rows the returned list is empty, not null. A DBNull MasterListingID makes
        /// Convert.ToInt32 throw InvalidCastException, while a DBNull Field becomes an empty string
        /// through ToString.
        /// </summary>
        public BOMasterList GetMasterList()
        {
            string spName = "";
            DataTableReader oReader;
            BOMasterList oBOMasterList = new BOMasterList();
            BOMaster oBOMaster = null;

            try
            {
                spName = "usp_MASTERS_GetMasterList";
                oReader = ExecuteQuery.ExecuteReader(spName);
                while (oReader.Read())
                {
                    oBOMaster = new BOMaster();
                    oBOMaster.MasterListingID = Convert.ToInt32(oReader["MasterListingID"]);
                    oBOMaster.Field = oReader["Field"].ToString();
                    oBOMasterList.Add(oBOMaster);
                }
                return oBOMasterList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes MasterListingID as the only parameter, so the procedure decides which details
        /// come back; the list is empty when nothing matches. IsLock is not read here, so items
        /// keep the BOMasterDetail default for it, unlike those from GetObject.
        /// </summary>
        public BOMasterDetailList GetMasterDetailList(int MasterListingID)
        {
            string spName = "";
            DataTableReader oReader;
            BOMasterDetailList oBOMasterDetailList = new BOMasterDetailList();
            BOMasterDetail oBOMasterDetail = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                spName = "usp_MASTERS_GetMasterDetailList";
                oParameterList.Add(new SQLParameter("@MasterListingID", MasterListingID));
                oReader = ExecuteQuery.ExecuteReader(spName, oParameterList);
                while (oReader.Read())
                {
                    oBOMasterDetail = new BOMasterDetail();
                    oBOMasterDetail.MasterDetailID = Convert.ToInt32(oReader["MasterDetailID"]);
                    oBOMasterDetail.MasterListingID = Convert.ToInt32(oReader["MasterListingID"]);
                    oBOMasterDetail.FieldValue = oReader["FieldValue"].ToString();
                    oBOMasterDetailList.Add(oBOMasterDetail);
                }
                return oBOMasterDetailList;
            }
            catch (Exception)
            {                
                throw;
            }
        }

        #region "CRUD"
        /// <summary>
        /// Returns nothing and reads no row count, so deleting an ID that does not exist fails only
        /// if the procedure raises an error. LoginID is passed alongside the key for the
        /// procedure's own use.
        /// </summary>
        public void Delete(int MasterDetailID, int LoginID)
        {
            string spName = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                spName = "usp_MASTERS_DeleteMasterDetail";
                oParameterList.Add(new SQLParameter("@MasterDetailID", MasterDetailID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(spName, oParameterList, 0);
            }
            catch (Exception)
            {                
                throw;
            }
        }

        public int Add(BOMasterDetail oBMasterDetail)
        {
            ParameterList spParameterList = new ParameterList();
            string spName = "";
            
            try
            {
                spName = "usp_MASTERS_InsertMasterDetail";
                // Must stay the first parameter, because the new ID is read back through index 0
                // after the call. Marking it InputOutput lets the procedure write into it: passing
                // MasterDetailID 0 and having the procedure set 42 makes Add return 42.
                spParameterList.Add(new SQLParameter("@MasterDetailID", oBMasterDetail.MasterDetailID));
                spParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                spParameterList.Add(new SQLParameter("@MasterListingID", oBMasterDetail.MasterListingID));
                spParameterList.Add(new SQLParameter("@FieldValue", oBMasterDetail.FieldValue));
                spParameterList.Add(new SQLParameter("@IsLock", oBMasterDetail.IsLock));
                spParameterList.Add(new SQLParameter("@LoginID", oBMasterDetail.LoginID));
                
                ExecuteQuery.ExecuteNonQuery(spName, spParameterList, 0);
                return Convert.ToInt32(spParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Update(BOMasterDetail oBMasterDetail)
        {
            ParameterList spParameterList = new ParameterList();
            string spName = "";

            try
            {
                spName = "usp_MASTERS_UpdateMasterDetail";
                spParameterList.Add(new SQLParameter("@MasterDetailID", oBMasterDetail.MasterDetailID));
                spParameterList.Add(new SQLParameter("@MasterListingID", oBMasterDetail.MasterListingID));
                spParameterList.Add(new SQLParameter("@FieldValue", oBMasterDetail.FieldValue));
                spParameterList.Add(new SQLParameter("@IsLock", oBMasterDetail.IsLock));
                spParameterList.Add(new SQLParameter("@LoginID", oBMasterDetail.LoginID));
                
                ExecuteQuery.ExecuteNonQuery(spName, spParameterList, 0);
                // Returns the caller's MasterDetailID rather than anything from the database, so
                // the result says nothing about whether a row was changed.
                return oBMasterDetail.MasterDetailID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches. If several rows came back, each pass of the loop
        /// replaces the object, so the last row wins.
        /// </summary>
        public BOMasterDetail GetObject(int MasterDetailID)
        {
            string spName = "";
            DataTableReader oReader;
            BOMasterDetail oBOMasterDetail = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                spName = "usp_MASTERS_GetMasterDetailByID";
                oParameterList.Add(new SQLParameter("@MasterDetailID", MasterDetailID));
                oReader = ExecuteQuery.ExecuteReader(spName, oParameterList);
                while (oReader.Read())
                {
                    oBOMasterDetail = new BOMasterDetail();
                    oBOMasterDetail.MasterDetailID = Convert.ToInt32(oReader["MasterDetailID"]);
                    oBOMasterDetail.MasterListingID = Convert.ToInt32(oReader["MasterListingID"]);
                    oBOMasterDetail.FieldValue = oReader["FieldValue"].ToString();
                    // IsLock is parsed from its text form, so only "True" or "False" (any case)
                    // succeed; the empty string from a DBNull, or text such as "1", throws
                    // FormatException.
                    oBOMasterDetail.IsLock = Convert.ToBoolean(oReader["IsLock"].ToString());
                }
                return oBOMasterDetail;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}

/*
 * Manages two small lookup masters, item companies and item types, through stored procedures run
 * by the shared ExecuteQuery helper. The reading methods come in pairs that call the same list
 * procedure and differ only in the @ALL flag, sent as the string "0" or "1". Each maps its rows to
 * ID, name, lock and deleted values and closes the reader after the last row. Saving sends the ID
 * as an in-out parameter and returns what the procedure writes back, updating returns the ID that
 * was passed in, and deleting returns true once the procedure has run; every exception is rethrown
 * unchanged.
 */
using System;
using System.Data;
using Database;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLItemCompany
    {
        public BOItemCompanyList GetActiveObjectList()
        {
            string sSQLCmd = "";
            DataTableReader dr;
            BOItemCompanyList lstItemCompany = new BOItemCompanyList();
            BOItemCompany oBCompany = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemCompanyList";
                oSQLParams.Add(new SQLParameter("@ALL", "0"));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                while (dr.Read())
                {
                    oBCompany = new BOItemCompany();
                    // ID and Name are filled from the ItemCompanyID and CompanyName columns, so
                    // the procedure must return those column names, whatever the property names
                    // are.
                    oBCompany.ID = Convert.ToInt32(dr["ItemCompanyID"]);
                    oBCompany.Name = dr["CompanyName"].ToString();
                    // Convert.ToBoolean accepts a bool or a numeric column value, where 0 gives
                    // false and any other number gives true; a DBNull raises InvalidCastException.
                    oBCompany.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBCompany.IsDeleted = Convert.ToBoolean(dr["IsDeleted"]);
                    lstItemCompany.Add(oBCompany);
                }
                // Closed after every row has been mapped and before the list is returned.
                dr.Close();
                return lstItemCompany;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as GetActiveObjectList, but for item types: rows come from the
        /// type list procedure and are read from the ItemTypeID and ItemType columns.
        /// </summary>
        public BOItemTypeList GetActiveObjectTypeList()
        {
            string sSQLCmd = "";
            DataTableReader dr;
            BOItemTypeList lstItemType = new BOItemTypeList();
            BOItemType oBType = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemTypeList";
                oSQLParams.Add(new SQLParameter("@ALL", "0"));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                while (dr.Read())
                {
                    oBType = new BOItemType();
                    oBType.ID = Convert.ToInt32(dr["ItemTypeID"]);
                    oBType.Type = dr["ItemType"].ToString();
                    oBType.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBType.IsDeleted = Convert.ToBoolean(dr["IsDeleted"]);
                    lstItemType.Add(oBType);
                }
                dr.Close();
                return lstItemType;
            }
            catch (Exception)
            {
                throw;
            }
        }


        public int SaveCompany(BOItemCompany oBCompany)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_Master_ItemCompanyInsert";
                oSQLParams.Add(new SQLParameter("@ID", oBCompany.ID));
                oSQLParams[0].ParameterDirection = System.Data.ParameterDirection.InputOutput;
                oSQLParams.Add(new SQLParameter("@Name", oBCompany.Name));
                oSQLParams.Add(new SQLParameter("@IsLock", oBCompany.IsLock));
                oSQLParams.Add(new SQLParameter("@LoginID", oBCompany.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return Convert.ToInt32(oSQLParams[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int UpdateCompany(BOItemCompany oBCompany)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_Master_ItemCompanyUpdate";
                oSQLParams.Add(new SQLParameter("@ID", oBCompany.ID));
                oSQLParams.Add(new SQLParameter("@Name", oBCompany.Name));
                oSQLParams.Add(new SQLParameter("@IsLock", oBCompany.IsLock));
                oSQLParams.Add(new SQLParameter("@LoginID", oBCompany.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return oBCompany.ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true whenever the procedure completes. A failure surfaces only as the rethrown
        /// exception, so this method never returns false.
        /// </summary>
        public bool Delete(Int32 ID, int LoginID)
        {
            string sSQLCmd = "";
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_Master_ItemCompanyDelete";
                oSQLParams.Add(new SQLParameter("@ID", ID));
                oSQLParams.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveType(BOItemType oBType)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_Master_ItemTypeInsert";
                oSQLParams.Add(new SQLParameter("@ID", oBType.ID));
                oSQLParams[0].ParameterDirection = System.Data.ParameterDirection.InputOutput;
                oSQLParams.Add(new SQLParameter("@Name", oBType.Type));
                oSQLParams.Add(new SQLParameter("@IsLock", oBType.IsLock));
                oSQLParams.Add(new SQLParameter("@LoginID", oBType.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return Convert.ToInt32(oSQLParams[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like UpdateCompany, it returns the ID it was given, not a value read from the database.
        /// </summary>
        public int UpdateType(BOItemType oBType)
        {
            ParameterList oSQLParams = new ParameterList();
            string sSQLCmd = "";
            try
            {
                sSQLCmd = "usp_Master_ItemTypeUpdate";
                oSQLParams.Add(new SQLParameter("@ID", oBType.ID));
                oSQLParams.Add(new SQLParameter("@Name", oBType.Type));
                oSQLParams.Add(new SQLParameter("@IsLock", oBType.IsLock));
                oSQLParams.Add(new SQLParameter("@LoginID", oBType.LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return oBType.ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like Delete, it returns true once the procedure finishes, and any error reaches the
        /// caller as an exception.
        /// </summary>
        public bool DeleteType(Int32 ID, int LoginID)
        {
            string sSQLCmd = "";
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_Master_ItemTypeDelete";
                oSQLParams.Add(new SQLParameter("@ID", ID));
                oSQLParams.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sSQLCmd, oSQLParams, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOItemCompanyList GetActiveObjectListcombo()
        {
            string sSQLCmd = "";
            DataTableReader dr;
            BOItemCompanyList lstItemCompany = new BOItemCompanyList();
            BOItemCompany oBCompany = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemCompanyList";
                oSQLParams.Add(new SQLParameter("@ALL", "1"));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                while (dr.Read())
                {
                    oBCompany = new BOItemCompany();
                    oBCompany.ID = Convert.ToInt32(dr["ItemCompanyID"]);
                    oBCompany.Name = dr["CompanyName"].ToString();
                    oBCompany.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBCompany.IsDeleted = Convert.ToBoolean(dr["IsDeleted"]);
                    lstItemCompany.Add(oBCompany);
                }
                dr.Close();
                return lstItemCompany;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOItemTypeList GetActiveObjectTypeListcombo()
        {
            string sSQLCmd = "";
            DataTableReader dr;
            BOItemTypeList lstItemType = new BOItemTypeList();
            BOItemType oBType = null;
            ParameterList oSQLParams = new ParameterList();
            try
            {
                sSQLCmd = "usp_MASTERS_GetItemTypeList";
                oSQLParams.Add(new SQLParameter("@ALL", "1"));
                dr = ExecuteQuery.ExecuteReader(sSQLCmd, oSQLParams);
                while (dr.Read())
                {
                    oBType = new BOItemType();
                    oBType.ID = Convert.ToInt32(dr["ItemTypeID"]);
                    oBType.Type = dr["ItemType"].ToString();
                    oBType.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBType.IsDeleted = Convert.ToBoolean(dr["IsDeleted"]);
                    lstItemType.Add(oBType);
                }
                dr.Close();
                return lstItemType;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

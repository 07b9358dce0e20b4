/*
 * Department master data access. Four lookup readers return id/name pairs for main heads, accounts
 * and custom entries, each calling its list procedure with @ALL fixed to 1. Add and Update send
 * the same eighteen department fields in the same order, and Delete sends only the id and login.
 * The two list readers fill only seven BODepartment fields, while GetObject fills every field Add
 * sends except the login, so code needing the full record must load it by id. Every call goes
 * through DatabaseHelper.ExecuteQuery, and any exception is rethrown unchanged.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Database.Common;
using Masters.BusinessObjects;
using Database;

namespace Masters.DataAccessLayer
{
    public class DLDepartment
    {
        #region Select

        /// <summary>
        /// Runs usp_MASTERS_GetMainHeadList and keeps only HeadId and HeadName from each row. No
        /// rows gives an empty list.
        /// </summary>
        public BOMainHeadList GetDeptMainHeadList()
        {
            string query = "";
            DataTableReader dtr;
            BOMainHeadList oList = new BOMainHeadList();
            BOMainHead oBobj = null;
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetMainHeadList";
                // The flag is always 1 here, unlike GetObjectList, where the caller chooses it.
                // Which rows that selects is decided inside the procedure.
                oParameters.Add(new SQLParameter("@ALL", 1)); 
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BOMainHead();
                    oBobj.HeadId = Convert.ToInt32(dtr["HeadId"]);
                    oBobj.HeadName = dtr["HeadName"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, so a SQL or conversion
                // error reaches the caller exactly as raised.
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the main-head lookup, against usp_MASTERS_GetAccountList, mapping
        /// AccountId and AccountName into BOAccount items.
        /// </summary>
        public BOAccountList GetDeptAccountList()
        {
            string query = "";
            DataTableReader dtr;
            BOAccountList oList = new BOAccountList();
            BOAccount oBobj = null;
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetAccountList";
                oParameters.Add(new SQLParameter("@ALL", 1));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BOAccount();
                    oBobj.AccountId = Convert.ToInt32(dtr["AccountId"]);
                    oBobj.AccountName = dtr["AccountName"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOAccountList GetDeptShiftList()
        {
            string query = "";
            DataTableReader dtr;
            BOAccountList oList = new BOAccountList();
            BOAccount oBobj = null;            
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetAccountList";
                oParameters.Add(new SQLParameter("@ALL", 1));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BOAccount();
                    oBobj.AccountId = Convert.ToInt32(dtr["AccountId"]);
                    oBobj.AccountName = dtr["AccountName"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Lookup for custom entries from usp_MASTERS_GetCustomList, reading CustomId and
        /// CustomName. A DBNull CustomId makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        public BOCustomList GetDeptCustomList()
        {
            string query = "";
            DataTableReader dtr;
            BOCustomList oList = new BOCustomList();
            BOCustom oBobj = null;
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetCustomList";
                oParameters.Add(new SQLParameter("@ALL", 1));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BOCustom();
                    oBobj.CustomId = Convert.ToInt32(dtr["CustomId"]);
                    oBobj.CustomName = dtr["CustomName"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Inserts a department by passing every field of obObj, by name, to
        /// usp_MASTERS_InsertDepartment.
        /// </summary>
        public int Add(BODepartment obObj)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_MASTERS_InsertDepartment";
                // @DeptId goes first, so it is oParameters[0], the entry whose ParameterValue this
                // method returns after the call. Its direction is left at the SQLParameter
                // default.
                oParameters.Add(new SQLParameter("@DeptId", obObj.DeptId));
                oParameters.Add(new SQLParameter("@DeptSNo", obObj.DeptSNo));
                oParameters.Add(new SQLParameter("@DeptCode", obObj.DeptCode));
                oParameters.Add(new SQLParameter("@DeptName", obObj.DeptName));
                oParameters.Add(new SQLParameter("@MainHeadId", obObj.MainHeadId));
                oParameters.Add(new SQLParameter("@AccountId", obObj.AccountId));
                oParameters.Add(new SQLParameter("@BillTypeId", obObj.BillTypeId));
                oParameters.Add(new SQLParameter("@StartCounter", obObj.StartCounter));
                oParameters.Add(new SQLParameter("@CounterType", obObj.CounterType));
                oParameters.Add(new SQLParameter("@CounterShift", obObj.CounterShift));
                oParameters.Add(new SQLParameter("@Prefix", obObj.Prefix));
                oParameters.Add(new SQLParameter("@Suffix", obObj.Suffix));
                oParameters.Add(new SQLParameter("@CustomId", obObj.CustomId));
                oParameters.Add(new SQLParameter("@DeptType", obObj.DeptType));
                oParameters.Add(new SQLParameter("@Header", obObj.Header));
                oParameters.Add(new SQLParameter("@Footer", obObj.Footer));
                oParameters.Add(new SQLParameter("@IsLock", obObj.IsLock));
                // LoginID is the only field sent here that no reader in this class reads back.
                oParameters.Add(new SQLParameter("@LoginId", obObj.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                // Converts the first parameter's value after ExecuteNonQuery. Because @DeptId sits
                // in that slot, reordering the Add calls above would change what is returned.
                return Convert.ToInt32(oParameters[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Sends the same eighteen parameters, in the same order as Add, to
        /// usp_MASTERS_UpdateDepartment, with none marked for output.
        /// </summary>
        public int Update(BODepartment obObj)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_MASTERS_UpdateDepartment";
                oParameters.Add(new SQLParameter("@DeptId", obObj.DeptId));
                oParameters.Add(new SQLParameter("@DeptSNo", obObj.DeptSNo));
                oParameters.Add(new SQLParameter("@DeptCode", obObj.DeptCode));
                oParameters.Add(new SQLParameter("@DeptName", obObj.DeptName));
                oParameters.Add(new SQLParameter("@MainHeadId", obObj.MainHeadId));
                oParameters.Add(new SQLParameter("@AccountId", obObj.AccountId));
                oParameters.Add(new SQLParameter("@BillTypeId", obObj.BillTypeId));
                oParameters.Add(new SQLParameter("@StartCounter", obObj.StartCounter));
                oParameters.Add(new SQLParameter("@CounterType", obObj.CounterType));
                oParameters.Add(new SQLParameter("@CounterShift", obObj.CounterShift));
                oParameters.Add(new SQLParameter("@Prefix", obObj.Prefix));
                oParameters.Add(new SQLParameter("@Suffix", obObj.Suffix));
                oParameters.Add(new SQLParameter("@CustomId", obObj.CustomId));
                oParameters.Add(new SQLParameter("@DeptType", obObj.DeptType));
                oParameters.Add(new SQLParameter("@Header", obObj.Header));
                oParameters.Add(new SQLParameter("@Footer", obObj.Footer));
                oParameters.Add(new SQLParameter("@IsLock", obObj.IsLock));
                oParameters.Add(new SQLParameter("@LoginId", obObj.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                // Returns the id the caller passed in, not a value read from the database, so the
                // result does not depend on what the procedure did.
                return obObj.DeptId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Removes a department by id through usp_MASTERS_DeleteDepartment, passing the acting
        /// login with it. Nothing is returned to show whether a row was affected.
        /// </summary>
        public void Delete(int DeptId, int LoginID)
        {
            string query = "";
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_MASTERS_DeleteDepartment";
                oParameters.Add(new SQLParameter("@DeptId", DeptId));
                oParameters.Add(new SQLParameter("@LoginID", LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region GetObjectList

        public BODepartmentList GetObjectList(int All = 0)
        {
            string query = "";
            DataTableReader dtr;
            BODepartmentList oList = new BODepartmentList();
            BODepartment oBobj = null;
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetDepartmentList";
                oParameters.Add(new SQLParameter("@ALL", All));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BODepartment();
                    // Only seven columns are mapped. MainHeadId, AccountId, BillTypeId,
                    // StartCounter, IsLock and the rest keep their BODepartment defaults, so
                    // passing one of these items to Update would send those defaults.
                    oBobj.DeptId = Convert.ToInt32(dtr["DeptId"]);
                    oBobj.DeptSNo = Convert.ToInt32(dtr["DeptSNo"]);
                    oBobj.DeptCode = dtr["DeptCode"].ToString();
                    oBobj.DeptName = dtr["DeptName"].ToString();                    
                    oBobj.Prefix = dtr["Prefix"].ToString();
                    oBobj.Suffix = dtr["Suffix"].ToString();                    
                    oBobj.CounterShift = dtr["CounterShift"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters by bill type and form name through usp_MASTERS_GetDeptListByBillTypeID. It maps
        /// the same seven columns as GetObjectList, so its items are just as partial.
        /// </summary>
        public BODepartmentList GetDeptListByBillTypeID(int BillTypeID, string FormName)
        {
            string query = "";
            DataTableReader dtr;
            BODepartmentList oList = new BODepartmentList();
            BODepartment oBobj = null;
            try
            {
                ParameterList oParameters = new ParameterList();
                query = "usp_MASTERS_GetDeptListByBillTypeID";
                oParameters.Add(new SQLParameter("@BillTypeID", BillTypeID));
                oParameters.Add(new SQLParameter("@FormName", FormName));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BODepartment();
                    oBobj.DeptId = Convert.ToInt32(dtr["DeptId"]);
                    oBobj.DeptSNo = Convert.ToInt32(dtr["DeptSNo"]);
                    oBobj.DeptCode = dtr["DeptCode"].ToString();
                    oBobj.DeptName = dtr["DeptName"].ToString();
                    oBobj.Prefix = dtr["Prefix"].ToString();
                    oBobj.Suffix = dtr["Suffix"].ToString();
                    oBobj.CounterShift = dtr["CounterShift"].ToString();
                    oList.Add(oBobj);
                }
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region GetObject

        /// <summary>
        /// Loads one department with every field Add sends except the login. Returns null if
        /// usp_MASTERS_GetDepartmentByID yields no rows, and the last row if it yields several.
        /// </summary>
        public BODepartment GetObject(int DeptId)
        {
            string query = "";
            DataTableReader dtr;
            BODepartment oBobj = null;
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_MASTERS_GetDepartmentByID";
                oParameters.Add(new SQLParameter("@DeptId", DeptId));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {
                    oBobj = new BODepartment();
                    oBobj.DeptId = Convert.ToInt32(dtr["DeptId"]);
                    oBobj.DeptSNo = Convert.ToInt32(dtr["DeptSNo"]);
                    oBobj.DeptCode = dtr["DeptCode"].ToString();
                    oBobj.DeptName = dtr["DeptName"].ToString();
                    oBobj.MainHeadId = Convert.ToInt32(dtr["MainHeadId"]);
                    oBobj.AccountId = Convert.ToInt32(dtr["AccountId"]);
                    oBobj.BillTypeId = Convert.ToInt32(dtr["BillTypeId"]);
                    // StartCounter is read as an int, while CounterType and CounterShift are read
                    // as text. A DBNull in any Convert.ToInt32 column here throws
                    // InvalidCastException.
                    oBobj.StartCounter = Convert.ToInt32(dtr["StartCounter"]);
                    oBobj.CounterType = dtr["CounterType"].ToString();
                    oBobj.CounterShift = dtr["CounterShift"].ToString();
                    oBobj.Prefix = dtr["Prefix"].ToString();
                    oBobj.Suffix = dtr["Suffix"].ToString();
                    oBobj.CustomId = Convert.ToInt32(dtr["CustomId"]);
                    // Convert.ToBoolean accepts a bit value directly, treats a number as true when
                    // non-zero, and throws InvalidCastException on DBNull.
                    oBobj.IsLock = Convert.ToBoolean(dtr["IsLock"]);
                    oBobj.DeptType = dtr["DeptType"].ToString();
                    oBobj.Header = dtr["Header"].ToString();
                    oBobj.Footer = dtr["Footer"].ToString();
                }
                return oBobj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}

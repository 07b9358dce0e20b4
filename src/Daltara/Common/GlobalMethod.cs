/*
 * Static stored-procedure wrappers: each builds a ParameterList, runs a procedure through
 * ExecuteQuery, and maps the reader or DataTable result into business-object lists, a single
 * string or int, or a raw DataTable. Unlike the HasRows-checking versions in Common.GlobalMethods,
 * the reader loops here call Read directly. Read returns false at once on an empty result, so the
 * defaults (0, empty string, empty list, false) still come back. Other helpers load dashboard
 * data, record a logout and fetch combo tables by type. No state is kept between calls.
 */
using System;
using System.Data;
using Masters.BusinessObjects;
using Security.BusinessObjects;
using Database.Common;
using Database.DatabaseHelper;
using Masters.DataAccessLayer;
using System.Web.UI;

namespace Daltara.Common
{
    public static class GlobalMethod
    {
        /// <summary>
        /// Runs a caller-named procedure with one integer parameter and returns column 0 of the
        /// last row as an int. Each row overwrites the previous value, so rows 3 then 8 give 8, and
        /// no rows give 0.
        /// </summary>
        public static int GetResultInt(string sp_Name, string paramName, int paramValue)
        {
            DataTableReader dtr;
            ParameterList paramSql = new ParameterList();
            try
            {
                int resultInt = 0;
                String qry = sp_Name;
                paramSql.Add(new SQLParameter(paramName, paramValue));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {

                    resultInt = Convert.ToInt32(dtr[0]);
                }

                return resultInt;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends table, column and where-clause text to usp_MASTERS_GetMaxSNo and returns the SNo
        /// column, or 0 when no row comes back. A DBNull SNo throws InvalidCastException, which the
        /// catch passes on.
        /// </summary>
        public static int GetMaxSNo(string TableName, string ColumnName,string WhereClause)
        {
            string qry = ""; DataTableReader dtr; ParameterList paramSql = new ParameterList();
            try
            {
                int maxSNo = 0;
                qry = "usp_MASTERS_GetMaxSNo";
                paramSql.Add(new SQLParameter("@TableName",TableName));
                paramSql.Add(new SQLParameter("@ColumnName", ColumnName));
                paramSql.Add(new SQLParameter("@WhereClause", WhereClause));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {
                    maxSNo = Convert.ToInt32(dtr["SNo"]);
                }
                return maxSNo;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one BOMasterDetail per row for the given Field, in the procedure's order. An
        /// empty result gives an empty list.
        /// </summary>
        public static BOMasterDetailList GetMasterDetailList(string Field)
        {
            string qry = ""; DataTableReader dtr; BOMasterDetailList Detaillist = new BOMasterDetailList();
            BOMasterDetail Detail = null; ParameterList paramSql = new ParameterList();
            try
            {
                qry = "[usp_MASTERS_GetMasterDetailListByField]";
                paramSql.Add(new SQLParameter("@Field", Field));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {
                    Detail = new BOMasterDetail();
                    Detail.MasterDetailID = Convert.ToInt32(dtr["MasterDetailID"]);
                    Detail.FieldValue = dtr["FieldValue"].ToString();
                    Detaillist.Add(Detail);
                }
                return Detaillist;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static BOComboDetailsList GetComboItemList(string ComboGp)
        {
            string qry = ""; DataTableReader dtr; BOComboDetailsList ItemList = new BOComboDetailsList();
            BOComboDetails Item = null; ParameterList paramSql = new ParameterList();
            try
            {
                qry = "[usp_MASTERS_GetComboListByComboGp]";
                paramSql.Add(new SQLParameter("@ComboGp", ComboGp));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {
                    Item = new BOComboDetails();
                    Item.ComboID = Convert.ToInt32(dtr["ComboID"]);
                    Item.ComboItem = dtr["ComboItem"].ToString();
                    Item.ComboGp = dtr["ComboGp"].ToString();
                    // SortId is narrowed to Int16, so values outside its range throw
                    // OverflowException.
                    Item.SortId = Convert.ToInt16(dtr["SortId"]);
                    ItemList.Add(Item);
                }
                return ItemList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static DataTable GetResultDataTable(string TableName, string ColumnName, string ColumnValue, string sp_Name, string WhereClause)
        {
            string qry = ""; DataTable dtbl = new DataTable(); ParameterList paramSql = new ParameterList();
            try
            {
                qry = sp_Name;
                paramSql.Add(new SQLParameter("@TableName", TableName));
                paramSql.Add(new SQLParameter("@ColumnName", ColumnName));
                paramSql.Add(new SQLParameter("@ColumnValue", ColumnValue));
                paramSql.Add(new SQLParameter("@whr", WhereClause));
                dtbl = ExecuteQuery.ExecuteDataTable(qry, paramSql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        /// <summary>
        /// Parameterless procedure call: each returned row becomes a BOInitial.
        /// </summary>
        public static BOInitialList GetInitialList()
        {
            string qry = ""; DataTableReader dtr; BOInitialList InitialList = new BOInitialList();
            BOInitial Initial = null;
            try
            {
                qry = "[usp_MASTERS_GetInitialList]";
                dtr = ExecuteQuery.ExecuteReader(qry);
                while (dtr.Read())
                {
                    Initial = new BOInitial();
                    Initial.InitialID = Convert.ToInt32(dtr["InitialID"]);
                    Initial.InitialName = dtr["InitialName"].ToString();
                    Initial.Gender = dtr["Gender"].ToString();
                    InitialList.Add(Initial);
                }
                return InitialList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the procedure yields any row for the Table and Whr text, and false
        /// otherwise. The row's contents are never read.
        /// </summary>
        public static bool CheckDuplicateCode(string Table,string Whr)
        {
            string qry = ""; DataTableReader dtr; ParameterList paramSql = new ParameterList();
            try
            {
                qry = "usp_MASTERS_CheckUniqueCode";
                paramSql.Add(new SQLParameter("@Table", Table));
                paramSql.Add(new SQLParameter("@Whr", Whr));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.Read())
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static DataTable GetDetail(string Qry,DateTime dat)
        {
            DataTable dataTable;
            ParameterList paramSql = new ParameterList();
            try
            {
                paramSql.Add(new SQLParameter("@Dt", dat));
                dataTable = ExecuteQuery.ExecuteDataTable(Qry, paramSql);
                return dataTable;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Records a logout for UserID through usp_SECURITY_SetLogoutDetails. No result set is read
        /// back.
        /// </summary>
        public static void SetLogoutDetails(int UserID)
        {
            ParameterList paramSql = new ParameterList();
            try
            {
                paramSql.Add(new SQLParameter("@UserID", UserID));
                ExecuteQuery.ExecuteNonQuery("usp_SECURITY_SetLogoutDetails", paramSql, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// String version of GetResultInt: returns column 0 of the last row as text. It returns an
        /// empty string when there are no rows or the value is DBNull.
        /// </summary>
        public static string GetResult(string sp_Name, string paramName, string paramValue)
        {
            DataTableReader dtr;
            ParameterList paramSql = new ParameterList();
            try
            {
                string result = "";
                String qry = sp_Name;
                paramSql.Add(new SQLParameter(paramName, paramValue));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {

                    result = dtr[0].ToString();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static DataTable GetComboDataTable(string sp_Name, string Type)
        {
            string qry = ""; DataTable dtbl = new DataTable(); ParameterList paramSql = new ParameterList();
            try
            {
                qry = sp_Name;
                paramSql.Add(new SQLParameter("@Type", Type));
                dtbl = ExecuteQuery.ExecuteDataTable(qry, paramSql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        /// <summary>
        /// Returns column 0 of the last row usp_MASTERS_GetValue yields for the table, column and
        /// where-clause text, or an empty string when there is none.
        /// </summary>
        public static string GetColumnValue(string TableName,string ColumnName,string WhereClause)
        {
            string qry = ""; DataTableReader dtr; ParameterList paramSql = new ParameterList();
            try
            {
                string result = "";
                qry = "usp_MASTERS_GetValue";
                paramSql.Add(new SQLParameter("@TableName", TableName));
                paramSql.Add(new SQLParameter("@ColumnName", ColumnName));
                paramSql.Add(new SQLParameter("@WhereClause", WhereClause));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                while (dtr.Read())
                {
                    result = dtr[0].ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads dashboard rows for a login and role. The DataTable has whatever columns the
        /// procedure selects.
        /// </summary>
        public static DataTable GetDashboardData(int LoginID, int RoleID)
        {
            string qry = ""; DataTable dtbl = new DataTable(); ParameterList paramSql = new ParameterList();
            try
            {
                qry = "usp_DASHBOARD_GetDetails";
                paramSql.Add(new SQLParameter("@LoginID", LoginID));
                paramSql.Add(new SQLParameter("@RoleID", RoleID));
                dtbl = ExecuteQuery.ExecuteDataTable(qry, paramSql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        public static DataTable GetDashboardDoughnutData(int LoginID)
        {
            string qry = ""; DataTable dtbl = new DataTable(); ParameterList paramSql = new ParameterList();
            try
            {
                qry = "usp_DASHBOARD_DoughnutData";
                paramSql.Add(new SQLParameter("@LoginID", LoginID));
                dtbl = ExecuteQuery.ExecuteDataTable(qry, paramSql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        /// <summary>
        /// Generic single-parameter call returning a DataTable. Unlike the DataTable helpers above,
        /// it lets exceptions propagate with their original type and stack trace.
        /// </summary>
        public static DataTable GetDataTable(string SPName,string ParamName,string ParamValue)
        {
            DataTable dataTable;
            ParameterList paramSql = new ParameterList();
            try
            {
                paramSql.Add(new SQLParameter(ParamName, ParamValue));
                dataTable = ExecuteQuery.ExecuteDataTable(SPName, paramSql);
                return dataTable;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

/*
 * Wraps database calls made through ExecuteQuery into typed lists, single strings or integers and
 * DataTables for pages, and also provides an error log file, JSON conversion and server date and
 * time strings. Most reader methods build a ParameterList, run a stored procedure with
 * ExecuteReader, check HasRows and then read every row; the single-value methods keep what the
 * last row read gave. GetMasterDetailList, GetComboItemList, CheckDuplicateCode, GetColumnValue,
 * GetInitialList, GetMaxSNo, GetMaxNo, GetResultInt and GetResult rethrow errors unchanged, the
 * two DataTable methods rewrap the message, and WriteError and BackDateCheck do not throw. The
 * class holds no fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Database.Common;
using Database.DatabaseHelper;
using System.Security;
using System.Security.Cryptography;
using System.Resources;
using System.Globalization;
using System.IO;

namespace Common
{
    /// <summary>
    /// Shared page helpers; several mirror Daltara.Common.GlobalMethod but check HasRows before
    /// reading.
    /// </summary>
    public class GlobalMethods
    {
        /// <summary>
        /// Appends an entry to a file under ~/Error named by today's date: for example, 7 March
        /// 2024 gives "07-03-24.txt". It reads HttpContext.Current both to map the path and to log
        /// the request URL. Any exception raised here is caught and dropped, including one from a
        /// missing context or a file error, so a logging failure never reaches the caller.
        /// </summary>
        public static void WriteError(string errorMessage)
        {
            try
            {
                string path = "~/Error/" + System.DateTime.Today.ToString("dd-MM-yy") + ".txt";

                if (!File.Exists(HttpContext.Current.Server.MapPath(path)))
                {
                    // File.Create returns an open FileStream, and Close releases it so that
                    // AppendText below can open the same file.
                    File.Create(HttpContext.Current.Server.MapPath(path)).Close();
                }
                using (StreamWriter w = File.AppendText(HttpContext.Current.Server.MapPath(path)))
                {
                    w.WriteLine("Log Entry : ");
                    // The invariant culture keeps the timestamp format the same whatever culture
                    // the server runs under.
                    w.WriteLine("{0}", DateTime.Now.ToString(CultureInfo.InvariantCulture));
                    string err = "Error in: " + HttpContext.Current.Request.Url.ToString() +
                                  ". Error Message:" + errorMessage;
                    w.WriteLine(err);
                    w.WriteLine("__________________________");
                    w.Flush();
                    w.Close();
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds one BOMasterDetail for each row that the procedure returns for Field. When there
        /// are no rows, the result is an empty list, never null.
        /// </summary>
        public static Masters.BusinessObjects.BOMasterDetailList GetMasterDetailList(string Field)
        {
            string qry = ""; System.Data.DataTableReader dtr; Masters.BusinessObjects.BOMasterDetailList Detaillist = new Masters.BusinessObjects.BOMasterDetailList();
            Masters.BusinessObjects.BOMasterDetail Detail = null; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                qry = "[usp_MASTERS_GetMasterDetailListByField]";
                paramSql.Add(new Database.Common.SQLParameter("@Field", Field));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                // With no rows the loop is skipped and the empty list created above is returned.
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        Detail = new Masters.BusinessObjects.BOMasterDetail();
                        Detail.MasterDetailID = Convert.ToInt32(dtr["MasterDetailID"]);
                        Detail.FieldValue = dtr["FieldValue"].ToString();
                        Detaillist.Add(Detail);
                    }
                }
                return Detaillist;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Maps each row of the procedure's result for ComboGp to a BOComboDetails, and returns an
        /// empty list when there are no rows.
        /// </summary>
        public static Masters.BusinessObjects.BOComboDetailsList GetComboItemList(string ComboGp)
        {
            string qry = ""; System.Data.DataTableReader dtr; Masters.BusinessObjects.BOComboDetailsList ItemList = new Masters.BusinessObjects.BOComboDetailsList();
            Masters.BusinessObjects.BOComboDetails Item = null; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                qry = "[usp_MASTERS_GetComboListByComboGp]";
                paramSql.Add(new Database.Common.SQLParameter("@ComboGp", ComboGp));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        Item = new Masters.BusinessObjects.BOComboDetails();
                        Item.ComboID = Convert.ToInt32(dtr["ComboID"]);
                        Item.ComboItem = dtr["ComboItem"].ToString();
                        Item.ComboGp = dtr["ComboGp"].ToString();
                        // Convert.ToInt16 throws OverflowException for a SortId outside
                        // -32768..32767; the catch rethrows it to the caller.
                        Item.SortId = Convert.ToInt16(dtr["SortId"]);
                        ItemList.Add(Item);
                    }
                }
                return ItemList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true as soon as the procedure yields at least one row for Table and Whr, and
        /// false when it yields none.
        /// </summary>
        public static bool CheckDuplicateCode(string Table, string Whr)
        {
            string qry = ""; System.Data.DataTableReader dtr; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                qry = "usp_MASTERS_CheckUniqueCode";
                paramSql.Add(new Database.Common.SQLParameter("@Table", Table));
                paramSql.Add(new Database.Common.SQLParameter("@Whr", Whr));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                // The && short-circuits, so Read runs only when rows exist, and only the first row
                // is needed to decide.
                if (dtr.HasRows && dtr.Read())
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

        /// <summary>
        /// Returns the first column of the last row read, or "" when there are no rows. For
        /// example, rows "A" then "B" return "B", and a DBNull value also gives "".
        /// </summary>
        public static string GetColumnValue(string TableName, string ColumnName, string WhereClause)
        {
            string qry = ""; System.Data.DataTableReader dtr; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                string result = "";
                qry = "usp_MASTERS_GetValue";
                paramSql.Add(new Database.Common.SQLParameter("@TableName", TableName));
                paramSql.Add(new Database.Common.SQLParameter("@ColumnName", ColumnName));
                paramSql.Add(new Database.Common.SQLParameter("@WhereClause", WhereClause));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        result = dtr[0].ToString();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs qry as given through ExecuteDataTable and returns the table it produces.
        /// </summary>
        public static DataTable GetDataTableByQuery(string qry)
        {
            DataTable dtbl = new DataTable();
            try
            {
                dtbl = Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable(qry);
            }
            catch (Exception ex)
            {
                // Any error comes back as a plain Exception that carries only the message, so
                // callers cannot catch it by its original type or see its stack trace.
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        /// <summary>
        /// Calls the parameterless ExecuteReader overload and returns one BOInitial per row, or an
        /// empty list when there are no rows.
        /// </summary>
        public static Masters.BusinessObjects.BOInitialList GetInitialList()
        {
            string qry = ""; System.Data.DataTableReader dtr; Masters.BusinessObjects.BOInitialList InitialList = new Masters.BusinessObjects.BOInitialList();
            Masters.BusinessObjects.BOInitial Initial = null;
            try
            {
                qry = "[usp_MASTERS_GetInitialList]";
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        Initial = new Masters.BusinessObjects.BOInitial();
                        Initial.InitialID = Convert.ToInt32(dtr["InitialID"]);
                        Initial.InitialName = dtr["InitialName"].ToString();
                        Initial.Gender = dtr["Gender"].ToString();
                        InitialList.Add(Initial);
                    }
                }
                return InitialList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns MaxRegNo from the last row the procedure yields, or "" when it yields none.
        /// </summary>
        public static string GetMaxSNo(string NoFor, string Dated, int SessionID)
        {
            string qry = ""; System.Data.DataTableReader dtr; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                string maxSNo = "";
                qry = "usp_TRANSACTIONS_GetMaxNo";
                paramSql.Add(new Database.Common.SQLParameter("@NoFor", NoFor));
                // Dated must match "dd/MM/yyyy" exactly: "07/03/2024" parses as 7 March, while
                // "7/3/2024" throws FormatException before any query runs.
                paramSql.Add(new Database.Common.SQLParameter("@Dated", DateTime.ParseExact(Dated, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                paramSql.Add(new Database.Common.SQLParameter("@SessionID", SessionID));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        maxSNo = dtr["MaxRegNo"].ToString();
                    }
                }
                return maxSNo;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Same procedure as GetMaxSNo in Daltara.Common; returns 0 with no rows.
        /// </summary>
        public static int GetMaxNo(string TableName, string ColumnName, string WhereClause)
        {
            string qry = ""; System.Data.DataTableReader dtr; Database.Common.ParameterList paramSql = new Database.Common.ParameterList();
            try
            {
                // Stays 0 when no rows come back. A DBNull SNo makes Convert.ToInt32 throw
                // InvalidCastException, which is rethrown.
                int maxSNo = 0;
                qry = "usp_MASTERS_GetMaxSNo";
                paramSql.Add(new Database.Common.SQLParameter("@TableName", TableName));
                paramSql.Add(new Database.Common.SQLParameter("@ColumnName", ColumnName));
                paramSql.Add(new Database.Common.SQLParameter("@WhereClause", WhereClause));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        maxSNo = Convert.ToInt32(dtr["SNo"]);
                    }
                }
                return maxSNo;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs any procedure named by sp_Name with a single int parameter, and returns the first
        /// column of the last row, or 0 when there are no rows.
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
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {

                        resultInt = Convert.ToInt32(dtr[0]);
                    }
                }
                return resultInt;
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
                // As in GetDataTableByQuery, only the message of the original exception is kept.
                throw new Exception(ex.Message);
            }
            return dtbl;
        }

        /// <summary>
        /// Serializes the table as an array of objects keyed by column name, and an empty table
        /// gives "[]".
        /// </summary>
        public static string DatatableToJSON(DataTable table)
        {
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            Dictionary<string, object> row;
            foreach (DataRow dr in table.Rows)
            {
                row = new Dictionary<string, object>();
                foreach (DataColumn col in table.Columns)
                {
                    // Every cell goes through ToString, so numbers and dates become JSON strings
                    // and DBNull becomes "". For example, Id=5 with a null Name gives
                    // {"Id":"5","Name":""}.
                    row.Add(col.ColumnName, dr[col].ToString());
                }
                rows.Add(row);
            }
            return serializer.Serialize(rows);
        }

        public static string GetServerDate()
        {
            try
            {

                // The invariant culture keeps "/" as the separator, giving "07/03/2024".
                String now = DateTime.Now.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                return now;

            }
            catch (Exception ex)
            {
                // On failure this returns the exception message in place of a date string, so
                // callers get text that will not parse as a date.
                return ex.Message;
            }
        }
        public static string GetServerTime()
        {
            // "HH" is a 24-hour clock, so 14:30 shows as "14:30".
            string servertime = DateTime.Now.ToString("HH:mm");
            return servertime;
        }
        public static string GetServerDateTime1()
        {
            // Example: "07/03/2024 14:30" at 14:30, on the 24-hour clock as GetServerTime.
            return DateTime.Now.Date.ToString("dd/MM/yyyy") + ' ' + DateTime.Now.ToString("HH:mm");
        }
        /// <summary>
        /// The string counterpart of GetResultInt: one parameter, first column of the last row, or
        /// "" when there are no rows.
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
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {

                        result = dtr[0].ToString();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the last row that the procedure gives for these four values.
        /// </summary>
        public static string BackDateCheck(string Dept, int BillTypeID, DateTime Dt, int SessionID)
        {
            string result = ""; string qry = ""; DataTableReader dtr; ParameterList paramSql = new ParameterList();
            try
            {
                qry = "Security_BackDateCheck";
                paramSql.Add(new SQLParameter("@Dept", Dept));
                paramSql.Add(new SQLParameter("@BillTypeID", BillTypeID));
                paramSql.Add(new SQLParameter("@Dt", Dt));
                paramSql.Add(new SQLParameter("@SessionID", SessionID));
                dtr = ExecuteQuery.ExecuteReader(qry, paramSql);
                if (dtr.HasRows)
                {
                    while (dtr.Read())
                    {
                        result = dtr[0].ToString();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Errors are not rethrown. The caller receives whatever result held at the time,
                // "" if no row was read, so an error looks the same as an empty answer.
                return result;
            }

        }
    }
}

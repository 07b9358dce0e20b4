/*
 * Opens a fresh connection for each public call, builds the command with CreateCommand, runs it,
 * and then uses CopyOutput to write any non-input values back into the caller's ParameterList.
 * CreateCommand uses ProcedureName to decide between a stored procedure and a text command, and
 * text commands are first rewritten by AdaptText. For procedures, it also binds every parameter
 * the database declares, using a per-name cache of information_schema rows that DeclaredParameters
 * fills. The TransactionQueryList overload runs all its queries on one connection and one
 * transaction. It copies the keys that earlier queries hand back into the parameters of later
 * ones.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Database.Common;
using MySqlConnector;

namespace Database.DatabaseHelper
{
    /// <summary>
    /// Runs the program's commands against the database named by "ConStrSaralSystem". A bare
    /// procedure name runs as a stored procedure; any other text runs as a command. Readers are
    /// filled tables, so no connection stays open after a call.
    /// </summary>
    public static class ExecuteQuery
    {
        /// <summary>
        /// Holds, for each procedure name (matched case-insensitively), the list of declared
        /// parameter names and modes. An entry is filled on first use and never removed, so a
        /// procedure's parameter list is read once per process.
        /// </summary>
        private static readonly ConcurrentDictionary<string, List<KeyValuePair<string, string>>> _procedureParameters = new ConcurrentDictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);

        public static DataTableReader ExecuteReader(string commandText)
        {
            return ExecuteReader(commandText, null);
        }

        public static DataTableReader ExecuteReader(string commandText, ParameterList parameters)
        {
            DataSet ds = ExecuteDataSet(commandText, parameters);
            // A command that returns no result set still yields a reader over one empty table.
            if (ds.Tables.Count == 0) ds.Tables.Add(new DataTable());
            return ds.CreateDataReader();
        }

        public static DataTable ExecuteDataTable(string commandText)
        {
            return ExecuteDataTable(commandText, null);
        }

        public static DataTable ExecuteDataTable(string commandText, ParameterList parameters)
        {
            DataSet ds = ExecuteDataSet(commandText, parameters);
            if (ds.Tables.Count == 0) return new DataTable();
            DataTable dt = ds.Tables[0];
            // Only the first result set is returned. Removing it from the DataSet detaches it, so
            // the caller gets a table that belongs to no DataSet.
            ds.Tables.Remove(dt);
            return dt;
        }

        public static DataSet ExecuteDataSet(string commandText)
        {
            return ExecuteDataSet(commandText, null);
        }

        public static DataSet ExecuteDataSet(string commandText, ParameterList parameters)
        {
            DataSet ds = new DataSet();
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = CreateCommand(con, null, commandText, parameters))
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                da.Fill(ds);
                // Runs after Fill has finished reading, so the values of output parameters are
                // available.
                CopyOutput(cmd, parameters);
            }
            return ds;
        }

        public static void ExecuteNonQuery(string commandText, ParameterList parameters)
        {
            ExecuteNonQuery(commandText, parameters, Database.Common.CommandType.StoredProcedure);
        }

        public static void ExecuteNonQuery(string commandText, ParameterList parameters, Database.Common.CommandType commandType)
        {
            ExecuteNonQuery(commandText, parameters, 0);
        }

        /// <summary>
        /// Runs the command with a time-out of commandTimeout seconds (0: the helper's default).
        /// </summary>
        public static void ExecuteNonQuery(string commandText, ParameterList parameters, int commandTimeout)
        {
            using (MySqlConnection con = Open())
            using (MySqlCommand cmd = CreateCommand(con, null, commandText, parameters))
            {
                // A value of 0 or less keeps the 120 seconds that CreateCommand sets.
                if (commandTimeout > 0) cmd.CommandTimeout = commandTimeout;
                cmd.ExecuteNonQuery();
                CopyOutput(cmd, parameters);
            }
        }

        /// <summary>
        /// Runs every query of the list in one transaction. Before a query runs, each of its
        /// foreign keys (SourceKey) takes the value of the key TargetKey that the query at
        /// PrimaryKeyQueryIndex handed back; the keys in its PrimaryKeyList are sent in and read
        /// back. Any failure rolls back the whole list.
        /// </summary>
        public static void ExecuteNonQuery(TransactionQueryList queries)
        {
            // One connection and one transaction are shared by every query, and each command is
            // created with the transaction. Within each query the order matters. Foreign keys are
            // resolved first, then the key parameters are made InputOutput, then the command runs,
            // and then its output is copied back. The copy-back is what makes the keys visible to
            // later queries. For example, suppose query 0 sends @ID as a primary key and its
            // procedure sets it to 42. A later query with the foreign key SourceKey "BookingID",
            // TargetKey "ID" and PrimaryKeyQueryIndex 0 then runs with BookingID = 42.
            using (MySqlConnection con = Open())
            using (MySqlTransaction tran = con.BeginTransaction())
            {
                try
                {
                    foreach (TransactionQuery query in queries)
                    {
                        foreach (ForeignKey fk in query.ForeignKeyList)
                        {
                            // PrimaryKeyQueryIndex is a position in the list. If it points at the
                            // query itself or at a later one, the value read is the one from
                            // before that query has run.
                            SQLParameter target = Find(queries[query.PrimaryKeyQueryIndex].SQLParameters, fk.TargetKey);
                            SQLParameter source = Find(query.SQLParameters, fk.SourceKey);
                            if (source == null)
                                query.SQLParameters.Add(source = new SQLParameter(fk.SourceKey, null));
                            // If the target key is not found, the foreign key parameter is sent as
                            // NULL.
                            source.ParameterValue = target == null ? null : target.ParameterValue;
                        }
                        foreach (Key key in query.PrimaryKeyList)
                        {
                            SQLParameter p = Find(query.SQLParameters, key.KeyName);
                            // A key that has no parameter in the list is skipped. CopyOutput walks
                            // only the caller's list, so no value is read back for that key.
                            if (p != null) p.ParameterDirection = ParameterDirection.InputOutput;
                        }
                        using (MySqlCommand cmd = CreateCommand(con, tran, query.ProcedureName, query.SQLParameters))
                        {
                            cmd.ExecuteNonQuery();
                            CopyOutput(cmd, query.SQLParameters);
                        }
                    }
                    tran.Commit();
                }
                catch
                {
                    // Rolls back every query already run in the list, then rethrows the original
                    // exception.
                    tran.Rollback();
                    throw;
                }
            }
        }

        private static SQLParameter Find(ParameterList parameters, string name)
        {
            // Names are compared without leading '@' signs and ignoring case, so "@ID" matches
            // "id". A null name is compared as an empty string.
            return parameters.Find(p => string.Equals(p.ParameterName.TrimStart('@'), (name ?? "").TrimStart('@'), StringComparison.OrdinalIgnoreCase));
        }

        private static MySqlConnection Open()
        {
            // The caller owns the open connection and disposes it.
            MySqlConnection con = new MySqlConnection(global::Common.AppConfiguration.ConnectionString());
            con.Open();
            return con;
        }

        private static MySqlCommand CreateCommand(MySqlConnection con, MySqlTransaction tran, string commandText, ParameterList parameters)
        {
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = con;
            cmd.Transaction = tran;
            cmd.CommandTimeout = 120;
            string procedureName = ProcedureName(commandText);
            if (procedureName == null)
            {
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = AdaptText(commandText);
            }
            else
            {
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = procedureName;
            }
            if (parameters != null)
            {
                foreach (SQLParameter p in parameters)
                {
                    // The database-side name drops any leading '@', and a null value is sent as
                    // DBNull.
                    MySqlParameter mp = new MySqlParameter(p.ParameterName.TrimStart('@'), p.ParameterValue ?? DBNull.Value);
                    mp.Direction = p.ParameterDirection;
                    cmd.Parameters.Add(mp);
                }
            }
            if (procedureName != null)
            {
                // A procedure declares the union of what its callers send: the rest go as NULL. A declared
                // OUT or INOUT parameter is always bound as InputOutput (MySqlConnector needs a variable there).
                foreach (KeyValuePair<string, string> declared in DeclaredParameters(con, tran, procedureName))
                {
                    // The names in information_schema carry no '@', so they line up with the names
                    // stripped above. A declared parameter that the caller did not send is bound
                    // as NULL.
                    if (!cmd.Parameters.Contains(declared.Key))
                        cmd.Parameters.Add(new MySqlParameter(declared.Key, DBNull.Value));
                    if (declared.Value != "IN")
                        cmd.Parameters[declared.Key].Direction = ParameterDirection.InputOutput;
                }
            }
            return cmd;
        }

        private static void CopyOutput(MySqlCommand cmd, ParameterList parameters)
        {
            if (parameters == null) return;
            foreach (SQLParameter p in parameters)
            {
                if (p.ParameterDirection == ParameterDirection.Input) continue;
                // Each parameter in the caller's list was added to the command in CreateCommand,
                // so this lookup by its stripped name finds it. A returned DBNull is stored as
                // null.
                object value = cmd.Parameters[p.ParameterName.TrimStart('@')].Value;
                p.ParameterValue = value == DBNull.Value ? null : value;
            }
        }

        private static List<KeyValuePair<string, string>> DeclaredParameters(MySqlConnection con, MySqlTransaction tran, string procedureName)
        {
            // The lookup runs on the caller's connection and transaction, so inside the
            // transaction overload it runs within that transaction. Concurrent first calls may
            // each run the query, but GetOrAdd keeps a single list.
            return _procedureParameters.GetOrAdd(procedureName, name =>
            {
                List<KeyValuePair<string, string>> declared = new List<KeyValuePair<string, string>>();
                // DATABASE() limits the lookup to the connection's current schema. Parameters are
                // bound by name, so the order of the rows does not matter.
                using (MySqlCommand cmd = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' AND PARAMETER_NAME IS NOT NULL", con, tran))
                {
                    cmd.Parameters.AddWithValue("@name", name);
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read()) declared.Add(new KeyValuePair<string, string>(dr.GetString(0), dr.GetString(1)));
                    }
                }
                return declared;
            });
        }

        /// <summary>
        /// The procedure name of a command such as "usp_X", "[usp_X]" or "dbo.usp_X"; null for text.
        /// </summary>
        private static string ProcedureName(string commandText)
        {
            // "[dbo].[usp_X]" becomes "dbo.usp_X" and then "usp_X", which matches and runs as a
            // procedure. "SELECT * FROM t" and "EXEC usp_X 1" contain spaces, so both give null
            // and run as text. A null commandText throws here.
            string name = commandText.Trim().Replace("[", "").Replace("]", "");
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
            return Regex.IsMatch(name, @"^\w+$") ? name : null;
        }

        /// <summary>
        /// The stand-in's T-SQL adaptation for the given text commands (MariaDB stands in for SQL
        /// Server): EXEC proc args, isnull, [name], top(n) and dates written by DateTime.ToString().
        /// </summary>
        public static string AdaptText(string sql)
        {
            // "exec dbo.usp_X 1, 'a';" becomes "CALL usp_X(1, 'a')". This return comes before the
            // rewrites below, so the arguments are passed through unchanged.
            Match exec = Regex.Match(sql, @"^\s*exec(?:ute)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*(.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (exec.Success)
                return "CALL " + exec.Groups[1].Value + "(" + exec.Groups[2].Value + ")";
            sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            // "[Patient Name]" becomes `Patient Name` in backticks. A bracketed part that contains
            // a quote is left as it is.
            sql = Regex.Replace(sql, @"\[([^\[\]']+)\]", "`$1`");
            sql = Regex.Replace(sql, @"'([^']*)'", m =>
            {
                DateTime dt;
                string text = m.Groups[1].Value;
                // Only quoted text shaped like a day/month/year date is touched. With a day-first
                // current culture, '05/03/2024' becomes '2024-03-05 00:00:00'. Text that does not
                // parse keeps its original quotes and content.
                if (Regex.IsMatch(text, @"^\d{1,2}[/.-]\d{1,2}[/.-]\d{4}( .*)?$") && DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
                    return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                return m.Value;
            });
            Match top = Regex.Match(sql, @"\btop\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
            return sql;
        }
    }
}

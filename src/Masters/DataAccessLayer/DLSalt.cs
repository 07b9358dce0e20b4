/*
 * Maps salt rows (ID, name, lock flag) between the database and BOSalt objects through named
 * commands handed to ExecuteQuery. Reads go through a DataTableReader, and writes go through an
 * ordered ParameterList whose first entry carries the ID. SaveSalt returns the ID left in that
 * first parameter after the insert, UpdateSalt echoes the caller's ID, and Delete reports true
 * unless an exception is thrown. No state is kept between calls, and every catch block rethrows
 * the original exception.
 */
using System;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using System.Data;
using Database.Common;

namespace Masters.DataAccessLayer
{
    public class DLSalt
    {
        public BOSaltList GetObjectList(int All = 0)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSaltList oBObjList = new BOSaltList();
                BOSalt oBObj = null;
                ParameterList oParameters = new ParameterList();

                Query = "Salt_GetSaltList";
                oParameters.Add(new SQLParameter("@All", All));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                while (Reader.Read())
                {
                    oBObj = new BOSalt();
                    oBObj.SaltID = Convert.ToInt32(Reader["SaltID"]);
                    oBObj.SaltName = Reader["SaltName"].ToString();
                    // Convert.ToBoolean on the raw value throws if IsLock is DBNull, so the
                    // command must return a value for every row.
                    oBObj.IsLock = Convert.ToBoolean(Reader["IsLock"]);
                    oBObjList.Add(oBObj);
                }
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only SaltID and SaltName are copied from the row. Returns null when nothing matches, and
        /// the last row when several do.
        /// </summary>
        public BOSalt GetObject(int SaltID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSalt oBObj = null;
                ParameterList oParameters = new ParameterList();

                Query = "Salt_GetSaltByID";
                oParameters.Add(new SQLParameter("@SaltID", SaltID));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                while (Reader.Read())
                {
                    oBObj = new BOSalt();
                    oBObj.SaltID = Convert.ToInt32(Reader["SaltID"]);
                    oBObj.SaltName = Reader["SaltName"].ToString();                  
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveSalt(BOSalt oBSalt)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "Salt_Insert";

                oSQLParameters.Add(new SQLParameter("@SaltID", oBSalt.SaltID));
                // Index 0 must be the ID. It is made InputOutput and the return below reads that
                // same index, so adding another parameter first would break the returned ID.
                oSQLParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSQLParameters.Add(new SQLParameter("@SaltName", oBSalt.SaltName));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSalt.IsLock));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBSalt.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return Convert.ToInt32(oSQLParameters[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int UpdateSalt(BOSalt oBSalt)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "Salt_Update";

                oSQLParameters.Add(new SQLParameter("@SaltID", oBSalt.SaltID));
                oSQLParameters.Add(new SQLParameter("@SaltName", oBSalt.SaltName));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSalt.IsLock));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBSalt.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                // The caller's SaltID is returned as given, not a value read from the database.
                return oBSalt.SaltID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool Delete(int SaltID, int LoginID)
        {
            string sQuery = "";
            ParameterList oSQLParameters = new ParameterList();
            try
            {
                sQuery = "Salt_Delete";
                oSQLParameters.Add(new SQLParameter("@SaltID", SaltID));
                oSQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                // Returns true whenever the command runs without throwing. Any failure surfaces as
                // the rethrown exception, never as false.
                return true;
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}

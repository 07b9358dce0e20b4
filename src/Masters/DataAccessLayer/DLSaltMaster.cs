/*
 * Moves salt master records between the database and BOSaltMaster objects. Each record holds text
 * fields for indication, dosage, side effects, precautions, drug, the two schedule fields,
 * narcotic and remark, plus a lock flag. Every method builds its own ParameterList, calls
 * ExecuteQuery with a usp_MASTERS_ command name, and then either maps reader rows to objects or
 * returns an ID. The insert and update send the same parameters in the same order; the only
 * difference is that the insert marks the ID as InputOutput. GetObject differs from the list read
 * in that it never returns null. Exceptions are rethrown unchanged from every method.
 */
using System;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using System.Data;
using Database.Common;

namespace Masters.DataAccessLayer
{
    public class DLSaltMaster
    {
        public BOSaltMasterList GetObjectList(int All = 0)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSaltMasterList oBObjList = new BOSaltMasterList();
                BOSaltMaster oBObj = null;
                ParameterList oParameters = new ParameterList();

                Query = "usp_MASTERS_SaltGetSaltList";
                oParameters.Add(new SQLParameter("@All", All));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                while (Reader.Read())
                {
                    oBObj = new BOSaltMaster();
                    oBObj.SaltID = Convert.ToInt32(Reader["SaltID"]);
                    // Text columns go through ToString, so DBNull becomes an empty string rather
                    // than an error.
                    oBObj.Salt = Reader["Salt"].ToString();
                    oBObj.Indication = Reader["Indication"].ToString();
                    oBObj.Dosage = Reader["Dosage"].ToString();
                    oBObj.SideEffects = Reader["SideEffects"].ToString();
                    oBObj.Precautions = Reader["Precautions"].ToString();
                    oBObj.Drug = Reader["Drug"].ToString();
                    oBObj.ScheduleH = Reader["ScheduleH"].ToString();
                    oBObj.ScheduleH1 = Reader["ScheduleH1"].ToString();
                    oBObj.Narcotic = Reader["Narcotic"].ToString();
                    oBObj.Remark = Reader["Remark"].ToString();
                    // IsLock is converted directly, which throws when the column is DBNull.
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
        /// Unlike the list read, the object is created before the loop. A missing SaltID therefore
        /// yields an empty BOSaltMaster instead of null, and callers must check its fields, not
        /// null, to detect no match. With several rows, each overwrites the same object and the
        /// last row's values win.
        /// </summary>
        public BOSaltMaster GetObject(int SaltID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSaltMaster oBObj = new BOSaltMaster();
                ParameterList oParameters = new ParameterList();

                Query = "usp_MASTERS_SaltGetSaltByID";
                oParameters.Add(new SQLParameter("@SaltID", SaltID));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                while (Reader.Read())
                {
                    oBObj.SaltID = Convert.ToInt32(Reader["SaltID"]);
                    oBObj.Salt = Reader["Salt"].ToString();
                    oBObj.Indication = Reader["Indication"].ToString();
                    oBObj.Dosage = Reader["Dosage"].ToString();
                    oBObj.SideEffects = Reader["SideEffects"].ToString();
                    oBObj.Precautions = Reader["Precautions"].ToString();
                    oBObj.Drug = Reader["Drug"].ToString();
                    oBObj.ScheduleH = Reader["ScheduleH"].ToString();
                    oBObj.ScheduleH1 = Reader["ScheduleH1"].ToString();
                    oBObj.Narcotic = Reader["Narcotic"].ToString();
                    oBObj.Remark = Reader["Remark"].ToString();
                    oBObj.IsLock = Convert.ToBoolean(Reader["IsLock"]);

                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveSalt(BOSaltMaster oBSalt)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "usp_MASTERS_SaltInsert";

                oSQLParameters.Add(new SQLParameter("@SaltID", oBSalt.SaltID));
                // The ID sits at index 0 and is marked InputOutput, so the value the command
                // writes back can be read from that index at the end. Keep it first.
                oSQLParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSQLParameters.Add(new SQLParameter("@Salt", oBSalt.Salt));
                oSQLParameters.Add(new SQLParameter("@Indication", oBSalt.Indication));
                oSQLParameters.Add(new SQLParameter("@Dosage", oBSalt.Dosage));
                oSQLParameters.Add(new SQLParameter("@SideEffects", oBSalt.SideEffects));
                oSQLParameters.Add(new SQLParameter("@Precautions", oBSalt.Precautions));
                oSQLParameters.Add(new SQLParameter("@Drug", oBSalt.Drug));
                oSQLParameters.Add(new SQLParameter("@ScheduleH", oBSalt.ScheduleH));
                oSQLParameters.Add(new SQLParameter("@ScheduleH1", oBSalt.ScheduleH1));
                oSQLParameters.Add(new SQLParameter("@Narcotic", oBSalt.Narcotic));
                oSQLParameters.Add(new SQLParameter("@Remark", oBSalt.Remark));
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

        public int UpdateSalt(BOSaltMaster oBSalt)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "usp_MASTERS_SaltUpdate";

                // Same field order as SaveSalt, but here the ID is a plain input that identifies
                // the row to change.
                oSQLParameters.Add(new SQLParameter("@SaltID", oBSalt.SaltID));
                oSQLParameters.Add(new SQLParameter("@Salt", oBSalt.Salt));
                oSQLParameters.Add(new SQLParameter("@Indication", oBSalt.Indication));
                oSQLParameters.Add(new SQLParameter("@Dosage", oBSalt.Dosage));
                oSQLParameters.Add(new SQLParameter("@SideEffects", oBSalt.SideEffects));
                oSQLParameters.Add(new SQLParameter("@Precautions", oBSalt.Precautions));
                oSQLParameters.Add(new SQLParameter("@Drug", oBSalt.Drug));
                oSQLParameters.Add(new SQLParameter("@ScheduleH", oBSalt.ScheduleH));
                oSQLParameters.Add(new SQLParameter("@ScheduleH1", oBSalt.ScheduleH1));
                oSQLParameters.Add(new SQLParameter("@Narcotic", oBSalt.Narcotic));
                oSQLParameters.Add(new SQLParameter("@Remark", oBSalt.Remark));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSalt.IsLock));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBSalt.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                // Returns the caller's SaltID, not a value from the database.
                return oBSalt.SaltID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true whenever the delete command completes. There is no false path, since
        /// failures propagate as exceptions.
        /// </summary>
        public bool Delete(int SaltID, int LoginID)
        {
            string sQuery = "";
            ParameterList oSQLParameters = new ParameterList();
            try
            {
                sQuery = "usp_MASTERS_SaltDelete";
                oSQLParameters.Add(new SQLParameter("@SaltID", SaltID));
                oSQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

/*
 * Moves SMS setup records between stored procedures and BOSMSSetup objects. The read methods run a
 * procedure through ExecuteQuery.ExecuteReader and copy each row's seven columns into a new
 * object. The write methods pack an object's fields into a ParameterList and run
 * ExecuteQuery.ExecuteNonQuery. No state is kept between calls: each method builds its own
 * parameter list and reader, and each passes any exception up unchanged. Add hands back the key
 * that comes out of its first parameter, while Update hands back the key it was given.
 */
using System;
using System.Data;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using Database.Common;

namespace Masters.DataAccessLayer
{
    public class DLSMSSetup
    {
        /// <summary>
        /// Builds one BOSMSSetup per row returned by SMSSetup_GetList and adds each to the list in
        /// reader order; when the procedure returns no rows the result is an empty list, not null.
        /// </summary>
        public Masters.BusinessObjects.BOSMSSetupList GetObjectList()
        {
            string spName = "";
            DataTableReader Dr;
            Masters.BusinessObjects.BOSMSSetupList oBList = new Masters.BusinessObjects.BOSMSSetupList();
            Masters.BusinessObjects.BOSMSSetup oBSMSSetup = null;

            try
            {
                spName = "SMSSetup_GetList";

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName);
                while (Dr.Read())
                {
                    oBSMSSetup = new Masters.BusinessObjects.BOSMSSetup();
                    // Convert.ToInt32 throws InvalidCastException on a DBNull key, and the catch
                    // below passes that on to the caller.
                    oBSMSSetup.SMSSetupID = Convert.ToInt32(Dr["SMSSetupID"]);
                    oBSMSSetup.SMSType = Dr["SMSType"].ToString();
                    oBSMSSetup.SMSTo = Dr["SMSTo"].ToString();
                    oBSMSSetup.Body = Dr["Body"].ToString();
                    oBSMSSetup.Prefix = Dr["Prefix"].ToString();
                    oBSMSSetup.Suffix = Dr["Suffix"].ToString();
                    // IsLock is compared as text: a Boolean column gives "True" or "False" from
                    // ToString, so "False" becomes 0 and any other text becomes 1, and
                    // Convert.ToInt16 then parses that one-character string.
                    oBSMSSetup.IsLock = Convert.ToInt16(Dr["IsLock"].ToString() == "False" ? "0" : "1");
                    oBList.Add(oBSMSSetup);
                }

                return oBList;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns null when no row matches SMSSetupID; if several rows come back, each one
        /// replaces the previous object, so the object from the last row is returned.
        /// </summary>
        public Masters.BusinessObjects.BOSMSSetup GetObject(int SMSSetupID)
        {
            string spName = "";
            DataTableReader Dr;
            Masters.BusinessObjects.BOSMSSetup oBSMSSetup = null;
            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "SMSSetup_GetByID";

                arlstParams.Add(new SQLParameter("@SMSSetupID", SMSSetupID));

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    oBSMSSetup = new Masters.BusinessObjects.BOSMSSetup();
                    oBSMSSetup.SMSSetupID = Convert.ToInt32(Dr["SMSSetupID"]);
                    oBSMSSetup.SMSType = Dr["SMSType"].ToString();
                    oBSMSSetup.SMSTo = Dr["SMSTo"].ToString();
                    oBSMSSetup.Body = Dr["Body"].ToString();
                    oBSMSSetup.Prefix = Dr["Prefix"].ToString();
                    oBSMSSetup.Suffix = Dr["Suffix"].ToString();
                    oBSMSSetup.IsLock = Convert.ToInt16(Dr["IsLock"].ToString() == "False" ? "0" : "1");
                }

                return oBSMSSetup;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// LoginID is sent alongside the key, so callers must supply it even though only SMSSetupID
        /// picks the record to delete.
        /// </summary>
        public void Delete(Int32 SMSSetupID,int LoginID)
        {
            string spName = "";
            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "SMSSetup_Delete";

                arlstParams.Add(new SQLParameter("@SMSSetupID", SMSSetupID));
                arlstParams.Add(new SQLParameter("@LoginID", LoginID));

                // Execute for results.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(Masters.BusinessObjects.BOSMSSetup oBSMSSetup)
        {
            ParameterList arlstParams = new ParameterList();
            string spName = "";

            try
            {
                spName = "SMSSetup_Insert";

                arlstParams.Add(new SQLParameter("@SMSSetupID", oBSMSSetup.SMSSetupID));
                // Index 0 refers to @SMSSetupID only because it is added first; adding another
                // parameter ahead of it would make both this line and the return statement use the
                // wrong entry.
                arlstParams[0].ParameterDirection = ParameterDirection.InputOutput;
                arlstParams.Add(new SQLParameter("@SMSType", oBSMSSetup.SMSType));
                arlstParams.Add(new SQLParameter("@SMSTo", oBSMSSetup.SMSTo));
                arlstParams.Add(new SQLParameter("@Body", oBSMSSetup.Body));
                arlstParams.Add(new SQLParameter("@Prefix", oBSMSSetup.Prefix));
                arlstParams.Add(new SQLParameter("@Suffix", oBSMSSetup.Suffix));
                arlstParams.Add(new SQLParameter("@IsLock", oBSMSSetup.IsLock));
                arlstParams.Add(new SQLParameter("@LoginId", oBSMSSetup.LoginID));

                // Execute the stored procedure.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);

                // The value is read from the parameter list after ExecuteNonQuery returns, so it
                // reflects whatever the procedure wrote into @SMSSetupID.
                return Convert.ToInt32(arlstParams[0].ParameterValue);
            }

            catch (Exception)
            {
                throw;
            }
        }

        public int Update(Masters.BusinessObjects.BOSMSSetup oBSMSSetup)
        {
            ParameterList arlstParams = new ParameterList();
            string spName = "";

            try
            {
                spName = "SMSSetup_Update";

                arlstParams.Add(new SQLParameter("@SMSSetupID", oBSMSSetup.SMSSetupID));
                arlstParams.Add(new SQLParameter("@SMSType", oBSMSSetup.SMSType));
                arlstParams.Add(new SQLParameter("@SMSTo", oBSMSSetup.SMSTo));
                arlstParams.Add(new SQLParameter("@Body", oBSMSSetup.Body));
                arlstParams.Add(new SQLParameter("@Prefix", oBSMSSetup.Prefix));
                arlstParams.Add(new SQLParameter("@Suffix", oBSMSSetup.Suffix));
                arlstParams.Add(new SQLParameter("@IsLock", oBSMSSetup.IsLock));
                arlstParams.Add(new SQLParameter("@LoginId", oBSMSSetup.LoginID));

                // Execute the stored procedure.
                ExecuteQuery.ExecuteNonQuery(spName, arlstParams, 0);

                return oBSMSSetup.SMSSetupID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the last row read has a nonzero Record value and false when it is zero
        /// or when no row comes back; for example, a Record of 2 gives true and 0 gives false.
        /// </summary>
        public bool CheckIsExist(int SMSSetupID, string SMSType,string SMSTo)
        {
            string spName = "";
            DataTableReader Dr;
            ParameterList arlstParams = new ParameterList();
            try
            {
                bool result = false;
                spName = "SMSSetup_CheckIsExist";

                arlstParams.Add(new SQLParameter("@SMSType", SMSType));
                arlstParams.Add(new SQLParameter("@SMSTo",SMSTo));
                arlstParams.Add(new SQLParameter("@SMSSetupID", SMSSetupID));

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    int rec = 0;
                    // Record goes through ToString before Convert.ToInt32, so the column must hold
                    // text that parses as an integer, such as "3".
                    rec = Convert.ToInt32(Dr["Record"].ToString());
                    result = rec == 0 ? false : true;
                }

                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the last row the procedure yields, or 0 when it yields no
        /// rows.
        /// </summary>
        public int CheckDefaultSenderId(int SMSSetupID)
        {
            string spName = "";
            DataTableReader Dr;
            ParameterList arlstParams = new ParameterList();
            try
            {
                int result = 0;
                spName = "SMSSetup_CheckDefaultSenderID";

                arlstParams.Add(new SQLParameter("@SMSSetupID", SMSSetupID));
                arlstParams.Add(new SQLParameter("@ResultId", result));
                // Index 1 refers to @ResultId because it is the second parameter added, after
                // @SMSSetupID.
                arlstParams[1].ParameterDirection = ParameterDirection.InputOutput;

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    // Dr[0] is read by position rather than by name, so the procedure's first
                    // column must hold the integer result.
                    result = Convert.ToInt32(Dr[0]);
                }

                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// Runs GetSMSDetails with an empty parameter list and maps each row the same way GetObject
        /// does; returns null when no row comes back, otherwise the object built from the last row.
        /// </summary>
        public Masters.BusinessObjects.BOSMSSetup GetDefaultSMS()
        {
            string spName = "";
            DataTableReader Dr;
            Masters.BusinessObjects.BOSMSSetup oBSMSSetup = null;
            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "GetSMSDetails";

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    oBSMSSetup = new Masters.BusinessObjects.BOSMSSetup();
                    oBSMSSetup.SMSSetupID = Convert.ToInt32(Dr["SMSSetupID"]);
                    oBSMSSetup.SMSType = Dr["SMSType"].ToString();
                    oBSMSSetup.SMSTo = Dr["SMSTo"].ToString();
                    oBSMSSetup.Body = Dr["Body"].ToString();
                    oBSMSSetup.Prefix = Dr["Prefix"].ToString();
                    oBSMSSetup.Suffix = Dr["Suffix"].ToString();
                    // Same text mapping as the reads above: only "False" gives 0, every other
                    // value gives 1.
                    oBSMSSetup.IsLock = Convert.ToInt16(Dr["IsLock"].ToString() == "False" ? "0" : "1");
                }

                return oBSMSSetup;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

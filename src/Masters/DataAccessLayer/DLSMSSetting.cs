/*
 * Reads and writes SMS setting records through named database commands, turning each row of a
 * DataTableReader into a BOSMSSetting and each BOSMSSetting back into an ordered ParameterList.
 * The class keeps no state of its own. Every method builds a fresh parameter list, hands it with a
 * command name to ExecuteQuery, and then either maps the rows read or returns an ID. The three
 * read paths (full list, by ID, default) share the same column-to-property mapping, including the
 * conversion of IsDefault, IsLock and IsFirmName to 0 or 1. Add returns the ID read back from its
 * first parameter, while Update echoes the ID it was given. Every catch block rethrows the
 * original exception unchanged, so failures reach the caller with their stack intact.
 */
using System;
using System.Data;
using Masters.BusinessObjects;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Instances hold no fields, so one instance can serve any number of calls in any order.
    /// </summary>
    public class DLSMSSetting
    {
        /// <summary>
        /// Returns one BOSMSSetting per row read, in the order the rows arrive. An empty result
        /// gives an empty list rather than null.
        /// </summary>
        public BOSMSSettingList GetObjectList()
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSMSSettingList oBObjList = new BOSMSSettingList();
                BOSMSSetting oBObj = null;

                Query = "SMSSetting_GetList";
                // This overload is called with only the command name, so no parameters are sent.
                Reader = ExecuteQuery.ExecuteReader(Query);
                while (Reader.Read())
                {
                    oBObj = new BOSMSSetting();
                    // Convert.ToInt32 throws on a DBNull ID, so every row must carry one. The text
                    // columns below use ToString, which turns DBNull into an empty string instead
                    // of failing.
                    oBObj.SMSSettingID = Convert.ToInt32(Reader["SMSSettingID"]);
                    oBObj.SenderID = Reader["SenderID"].ToString();
                    oBObj.APIUserName = Reader["APIUserName"].ToString();
                    oBObj.APIPassword = Reader["APIPassword"].ToString();
                    oBObj.URL = Reader["URL"].ToString();
                    oBObj.URLParameter = Reader["URLParameter"].ToString();
                    oBObj.SuccessCode = Reader["SuccessCode"].ToString();
                    oBObj.PSplit = Reader["PSplit"].ToString();
                    // Only the exact text "False" maps to 0, and anything else becomes 1. For a
                    // bit column, false gives "False" and so 0, and true gives "True" and so 1. A
                    // DBNull value gives "" and therefore also 1. IsLock and IsFirmName follow the
                    // same rule.
                    oBObj.IsDefault = Convert.ToInt16(Reader["IsDefault"].ToString() == "False" ? "0" : "1");
                    oBObj.IsLock = Convert.ToInt16(Reader["IsLock"].ToString() == "False" ? "0" : "1");
                    oBObj.IsFirmName = Convert.ToInt16(Reader["IsFirmName"].ToString() == "False" ? "0" : "1");                  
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
        /// Returns null when no row matches SMSSettingID. If several rows come back, a new object
        /// is built per row and only the last is returned.
        /// </summary>
        public BOSMSSetting GetObject(int SMSSettingID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSMSSetting oBObj = null;
                ParameterList oSQLParameters = new ParameterList();

                Query = "SMSSetting_GetByID";
                oSQLParameters.Add(new SQLParameter("@SMSSettingID", SMSSettingID));
                Reader = ExecuteQuery.ExecuteReader(Query, oSQLParameters);
                while (Reader.Read())
                {
                    oBObj = new BOSMSSetting();
                    oBObj.SMSSettingID = Convert.ToInt32(Reader["SMSSettingID"]);
                    oBObj.SenderID = Reader["SenderID"].ToString();
                    oBObj.APIUserName = Reader["APIUserName"].ToString();
                    oBObj.APIPassword = Reader["APIPassword"].ToString();
                    oBObj.URL = Reader["URL"].ToString();
                    oBObj.URLParameter = Reader["URLParameter"].ToString();
                    oBObj.SuccessCode = Reader["SuccessCode"].ToString();
                    oBObj.PSplit = Reader["PSplit"].ToString();
                    oBObj.IsDefault = Convert.ToInt16(Reader["IsDefault"].ToString() == "False" ? "0" : "1");
                    oBObj.IsLock = Convert.ToInt16(Reader["IsLock"].ToString() == "False" ? "0" : "1");
                    oBObj.IsFirmName = Convert.ToInt16(Reader["IsFirmName"].ToString() == "False" ? "0" : "1");
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the ID and the acting LoginID to the delete command and returns nothing. Success
        /// is shown only by the absence of an exception.
        /// </summary>
        public void Delete(int SMSSettingID, int LoginID)
        {
            string sQuery = "";
            ParameterList oSQLParameters = new ParameterList();
            try
            {
                sQuery = "SMSSetting_Delete";
                oSQLParameters.Add(new SQLParameter("@SMSSettingID", SMSSettingID));
                oSQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a setting and returns the ID found in the first parameter after the call.
        /// </summary>
        public int Add(BOSMSSetting oBSMSSetting)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "SMSSetting_Insert";

                oSQLParameters.Add(new SQLParameter("@SMSSettingID", oBSMSSetting.SMSSettingID));
                // The ID must stay at index 0. It is marked InputOutput so the command can write a
                // value back, and the return statement below reads index 0. Adding any parameter
                // before it would shift the index and return the wrong value.
                oSQLParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSQLParameters.Add(new SQLParameter("@SenderID", oBSMSSetting.SenderID));
                oSQLParameters.Add(new SQLParameter("@APIUserName", oBSMSSetting.APIUserName));
                oSQLParameters.Add(new SQLParameter("@APIPassword", oBSMSSetting.APIPassword));
                oSQLParameters.Add(new SQLParameter("@URL", oBSMSSetting.URL));
                oSQLParameters.Add(new SQLParameter("@URLParameter", oBSMSSetting.URLParameter));
                oSQLParameters.Add(new SQLParameter("@SuccessCode", oBSMSSetting.SuccessCode));
                oSQLParameters.Add(new SQLParameter("@PSplit", oBSMSSetting.PSplit));
                oSQLParameters.Add(new SQLParameter("@IsDefault", oBSMSSetting.IsDefault));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSMSSetting.IsLock));
                oSQLParameters.Add(new SQLParameter("@IsFirmName", oBSMSSetting.IsFirmName));
                oSQLParameters.Add(new SQLParameter("@LoginId", oBSMSSetting.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return Convert.ToInt32(oSQLParameters[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends every field, including the ID as a plain input, and returns
        /// oBSMSSetting.SMSSettingID unchanged. The return value says nothing about whether a row
        /// was actually changed.
        /// </summary>
        public int Update(BOSMSSetting oBSMSSetting)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "SMSSetting_Update";
                oSQLParameters.Add(new SQLParameter("@SMSSettingID", oBSMSSetting.SMSSettingID));
                oSQLParameters.Add(new SQLParameter("@SenderID", oBSMSSetting.SenderID));
                oSQLParameters.Add(new SQLParameter("@APIUserName", oBSMSSetting.APIUserName));
                oSQLParameters.Add(new SQLParameter("@APIPassword", oBSMSSetting.APIPassword));
                oSQLParameters.Add(new SQLParameter("@URL", oBSMSSetting.URL));
                oSQLParameters.Add(new SQLParameter("@URLParameter", oBSMSSetting.URLParameter));
                oSQLParameters.Add(new SQLParameter("@SuccessCode", oBSMSSetting.SuccessCode));
                oSQLParameters.Add(new SQLParameter("@PSplit", oBSMSSetting.PSplit));
                oSQLParameters.Add(new SQLParameter("@IsDefault", oBSMSSetting.IsDefault));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSMSSetting.IsLock));
                oSQLParameters.Add(new SQLParameter("@IsFirmName", oBSMSSetting.IsFirmName));
                oSQLParameters.Add(new SQLParameter("@LoginId", oBSMSSetting.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return oBSMSSetting.SMSSettingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int CheckDefaultSenderId(int SMSSettingID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                int resultId = 0;
                ParameterList oSQLParameters = new ParameterList();

                Query = "SMSSetting_CheckDefaultSenderID";
                oSQLParameters.Add(new SQLParameter("@SMSSettingID", SMSSettingID));
                oSQLParameters.Add(new SQLParameter("@ResultId", resultId));
                oSQLParameters[1].ParameterDirection = ParameterDirection.InputOutput;
                Reader = ExecuteQuery.ExecuteReader(Query, oSQLParameters);
                while (Reader.Read())
                {
                    resultId = Convert.ToInt32(Reader[0]);
                }
                return resultId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches the setting the database reports as default, passing an empty parameter list.
        /// Returns null when there is none, and the last row's values when there are several.
        /// </summary>
        public BOSMSSetting GetDefaultSMS()
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSMSSetting oBObj = null;
                ParameterList oSQLParameters = new ParameterList();

                Query = "SMSSetting_GetDefault";
                Reader = ExecuteQuery.ExecuteReader(Query, oSQLParameters);
                while (Reader.Read())
                {
                    oBObj = new BOSMSSetting();
                    oBObj.SMSSettingID = Convert.ToInt32(Reader["SMSSettingID"]);
                    oBObj.SenderID = Reader["SenderID"].ToString();
                    oBObj.APIUserName = Reader["APIUserName"].ToString();
                    oBObj.APIPassword = Reader["APIPassword"].ToString();
                    oBObj.URL = Reader["URL"].ToString();
                    oBObj.URLParameter = Reader["URLParameter"].ToString();
                    oBObj.SuccessCode = Reader["SuccessCode"].ToString();
                    oBObj.SuccessCode = Reader["SuccessCode"].ToString();
                    oBObj.PSplit = Reader["PSplit"].ToString();
                    // Same mapping as in GetObjectList: "False" becomes 0 and any other text,
                    // including the empty text of DBNull, becomes 1.
                    oBObj.IsDefault = Convert.ToInt16(Reader["IsDefault"].ToString() == "False" ? "0" : "1");
                    oBObj.IsLock = Convert.ToInt16(Reader["IsLock"].ToString() == "False" ? "0" : "1");
                    oBObj.IsFirmName = Convert.ToInt16(Reader["IsFirmName"].ToString() == "False" ? "0" : "1");                  
                }
                return oBObj;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

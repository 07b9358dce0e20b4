/*
 * Loads the list of forms and the settings attached to them, and writes back changes to a single
 * setting. Settings rows are mapped field by field into BOSettings, with DBNull turned into 0 for
 * the numeric IDs, false for the three flags and empty text for strings. GetSettingListByID and
 * GetSettingList use the same command name and mapping. The first passes @FormID and @ShowAll and
 * returns a List; the second passes no parameters and returns a BOSettingList. Each reading method
 * closes its reader after the loop, and exceptions are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
using Database.Common;

namespace Masters.DataAccessLayer
{
    public class DLSettings
    {
        /// <summary>
        /// Returns one BOForm per row in reader order, copying only ID and name. The list is empty
        /// when no forms come back.
        /// </summary>
        public List<BOForm> GetFormsList()
        {
            try
            {
                string sQuery = "";
                DataTableReader oReader;
                List<BOForm> lstForm = new List<BOForm>();
                BOForm oBObj = null;
                sQuery = "Settings_GetFormList";
                oReader = ExecuteQuery.ExecuteReader(sQuery);
                while (oReader.Read())
                {
                    oBObj = new BOForm();
                    oBObj.FormID = Convert.ToInt32(oReader["FormID"]);
                    oBObj.FormName = oReader["FormName"].ToString();
                    lstForm.Add(oBObj);
                }
                oReader.Close();
                return lstForm;

            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<BOSettings> GetSettingListByID(int FormID, int ShowAll)
        {
            try
            {
                string sQuery = "";
                DataTableReader oReader;
                List<BOSettings> lstSetting = new List<BOSettings>();
                BOSettings oBObj = null;
                ParameterList oSQLParameters = new ParameterList();

                sQuery = "Settings_GetSettingListByFormID";
                oSQLParameters.Add(new SQLParameter("@FormID", FormID));
                oSQLParameters.Add(new SQLParameter("@ShowAll", ShowAll));
                oReader = ExecuteQuery.ExecuteReader(sQuery, oSQLParameters);
                while (oReader.Read())
                {
                    oBObj = new BOSettings();
                    // A DBNull ID is swapped for 0 before conversion, since Convert.ToInt32 cannot
                    // take DBNull. FormID gets the same treatment.
                    oBObj.ID = Convert.ToInt32(oReader["ID"] == DBNull.Value ? 0 : oReader["ID"]);
                    oBObj.FormID = Convert.ToInt32(oReader["FormID"] == DBNull.Value ? 0 : oReader["FormID"]);
                    oBObj.FormName = oReader["FormName"].ToString();
                    oBObj.SettingCode = oReader["SettingCode"].ToString();
                    // SettingName and DefaultValue are trimmed of surrounding whitespace. The
                    // other text fields are kept exactly as read.
                    oBObj.SettingName = oReader["SettingName"].ToString().Trim();
                    // DBNull prints as an empty string, so a null Value becomes false. Any other
                    // content goes to Convert.ToBoolean as is; for example, a bit true gives true.
                    // Show and IsDefault follow the same rule.
                    oBObj.Value = Convert.ToBoolean((oReader["Value"].ToString()) == "" ? false : oReader["Value"]);
                    oBObj.Show = Convert.ToBoolean((oReader["Show"].ToString()) == "" ? false : oReader["Show"]);
                    oBObj.IsDefault = Convert.ToBoolean((oReader["IsDefault"].ToString()) == "" ? false : oReader["IsDefault"]);
                    oBObj.DefaultValue = oReader["DefaultValue"].ToString().Trim();
                    lstSetting.Add(oBObj);
                }
                oReader.Close();
                return lstSetting;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the editable parts of a setting (value, show flag, default flag, default
        /// value) keyed by ID, plus the LoginID. Returns the caller's ID unchanged.
        /// </summary>
        public int Update(BOSettings oBObj)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "Settings_UpdateSetting";
                oSQLParameters.Add(new SQLParameter("@ID", oBObj.ID));
                oSQLParameters.Add(new SQLParameter("@Value", oBObj.Value));
                oSQLParameters.Add(new SQLParameter("@Show", oBObj.Show));
                oSQLParameters.Add(new SQLParameter("@IsDefault", oBObj.IsDefault));
                oSQLParameters.Add(new SQLParameter("@DefaultValue", oBObj.DefaultValue));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return oBObj.ID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOSettingList GetSettingList()
        {
            try
            {
                string sQuery = "";
                DataTableReader oReader;
                BOSettingList oBOSettingList = new BOSettingList();
                BOSettings oBObj = null;
                ParameterList oSQLParameters = new ParameterList();
                // Same command name as GetSettingListByID, but called through the overload that
                // takes no parameters. The parameter list built above is never passed.
                sQuery = "Settings_GetSettingListByFormID";
                oReader = ExecuteQuery.ExecuteReader(sQuery);
                while (oReader.Read())
                {
                    oBObj = new BOSettings();
                    oBObj.ID = Convert.ToInt32(oReader["ID"] == DBNull.Value ? 0 : oReader["ID"]);
                    oBObj.FormID = Convert.ToInt32(oReader["FormID"] == DBNull.Value ? 0 : oReader["FormID"]);
                    oBObj.FormName = oReader["FormName"].ToString();
                    oBObj.SettingCode = oReader["SettingCode"].ToString();
                    oBObj.SettingName = oReader["SettingName"].ToString().Trim();
                    oBObj.Value = Convert.ToBoolean((oReader["Value"].ToString()) == "" ? false : oReader["Value"]);
                    oBObj.Show = Convert.ToBoolean((oReader["Show"].ToString()) == "" ? false : oReader["Show"]);
                    oBObj.IsDefault = Convert.ToBoolean((oReader["IsDefault"].ToString()) == "" ? false : oReader["IsDefault"]);
                    oBObj.DefaultValue = oReader["DefaultValue"].ToString().Trim();
                    oBOSettingList.Add(oBObj);
                }
                oReader.Close();
                return oBOSettingList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

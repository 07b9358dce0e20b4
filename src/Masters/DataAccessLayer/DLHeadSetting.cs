/*
 * Reads and writes head setting records through stored procedures. Each BOHeadSetting property
 * maps to a same-named procedure parameter, and each row column maps back onto a property. Add and
 * Update send the same eighteen values in the same order, and Add also reads a database-supplied
 * ID back from its first parameter. Three read methods copy reader rows into BOHeadSetting objects
 * column by column: two return a BOHeadSettingList, and one returns a single object or null. No
 * state is kept between calls, and every exception is rethrown unchanged.
 */
#region NameSpaces

using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

#endregion

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// This class is data access class for head setting
    /// </summary>
    public class DLHeadSetting
    {
        public int Add(BOHeadSetting oBOHeadSetting)
        {
            ParameterList ParamList = new ParameterList();
            string strSQLQuery = "";
            try
            {
                strSQLQuery = "usp_MASTERS_InsertIPDHeadSetting";
                // @HeadSettingID has to stay at index 0. That slot is marked InputOutput and read
                // again after execution, so adding any parameter ahead of it would make Add return
                // a different value.
                ParamList.Add(new SQLParameter("@HeadSettingID", oBOHeadSetting.HeadSettingID));
                ParamList[0].ParameterDirection = ParameterDirection.InputOutput;
                ParamList.Add(new SQLParameter("@HeadSNO", oBOHeadSetting.HeadSNO));
                ParamList.Add(new SQLParameter("@HeadType", oBOHeadSetting.HeadType));
                ParamList.Add(new SQLParameter("@MainHead", oBOHeadSetting.MainHead));
                ParamList.Add(new SQLParameter("@Head", oBOHeadSetting.Head));
                ParamList.Add(new SQLParameter("@HeadCaption", oBOHeadSetting.HeadCaption));
                // Rate and the four share values go out as the object holds them. Any link between
                // a percentage and its value is left to the procedure and to callers.
                ParamList.Add(new SQLParameter("@Rate", oBOHeadSetting.Rate));
                ParamList.Add(new SQLParameter("@DrSharePer", oBOHeadSetting.DrSharePer));
                ParamList.Add(new SQLParameter("@DrShareVal", oBOHeadSetting.DrShareVal));
                ParamList.Add(new SQLParameter("@HSharePer", oBOHeadSetting.HSharePer));
                ParamList.Add(new SQLParameter("@HShareVal", oBOHeadSetting.HShareVal));
                ParamList.Add(new SQLParameter("@HeadTable", oBOHeadSetting.HeadTable));
                // AutoTime is sent as the string held on the object. The read methods fill it as
                // 24-hour "HH:mm" text, so a loaded setting saved back keeps that form.
                ParamList.Add(new SQLParameter("@AutoTime", oBOHeadSetting.AutoTime));
                ParamList.Add(new SQLParameter("@IsLock", oBOHeadSetting.IsLock));
                ParamList.Add(new SQLParameter("@IsShowONBill", oBOHeadSetting.IsShowONBill));
                ParamList.Add(new SQLParameter("@IsShowOnWard", oBOHeadSetting.IsShowOnWard));
                ParamList.Add(new SQLParameter("@IsMain", oBOHeadSetting.IsMain));
                ParamList.Add(new SQLParameter("@IsAutoApply", oBOHeadSetting.IsAutoApply));
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
                // Converts the output value to int. For instance, if the procedure writes 42 into
                // @HeadSettingID, Add returns 42, while oBOHeadSetting.HeadSettingID keeps
                // whatever it held before.
                return Convert.ToInt32(ParamList[0].ParameterValue);
            }
            catch (Exception ex)
            {
                // throw; keeps the original exception and its stack trace, so this block only
                // passes errors up to the caller.
                throw;
            }
        }

        /// <summary>
        /// This method is used to update the head setting.
        /// </summary>
        /// <param name="oBOHeadSetting">It holds the head setting object</param>
        /// <returns>Int</returns>
        public int Update(BOHeadSetting oBOHeadSetting)
        {
            ParameterList ParamList = new ParameterList();
            string strSQLQuery = "";
            try
            {
                // Sends the same parameters as Add in the same order, but all as inputs, with
                // @HeadSettingID naming the row to change.
                strSQLQuery = "usp_MASTERS_UpdateIPDHeadSetting";
                ParamList.Add(new SQLParameter("@HeadSettingID", oBOHeadSetting.HeadSettingID));
                ParamList.Add(new SQLParameter("@HeadSNO", oBOHeadSetting.HeadSNO));
                ParamList.Add(new SQLParameter("@HeadType", oBOHeadSetting.HeadType));
                ParamList.Add(new SQLParameter("@MainHead", oBOHeadSetting.MainHead));
                ParamList.Add(new SQLParameter("@Head", oBOHeadSetting.Head));
                ParamList.Add(new SQLParameter("@HeadCaption", oBOHeadSetting.HeadCaption));
                ParamList.Add(new SQLParameter("@Rate", oBOHeadSetting.Rate));
                ParamList.Add(new SQLParameter("@DrSharePer", oBOHeadSetting.DrSharePer));
                ParamList.Add(new SQLParameter("@DrShareVal", oBOHeadSetting.DrShareVal));
                ParamList.Add(new SQLParameter("@HSharePer", oBOHeadSetting.HSharePer));
                ParamList.Add(new SQLParameter("@HShareVal", oBOHeadSetting.HShareVal));
                ParamList.Add(new SQLParameter("@HeadTable", oBOHeadSetting.HeadTable));
                ParamList.Add(new SQLParameter("@AutoTime", oBOHeadSetting.AutoTime));
                ParamList.Add(new SQLParameter("@IsLock", oBOHeadSetting.IsLock));
                ParamList.Add(new SQLParameter("@IsShowONBill", oBOHeadSetting.IsShowONBill));
                ParamList.Add(new SQLParameter("@IsShowOnWard", oBOHeadSetting.IsShowOnWard));
                ParamList.Add(new SQLParameter("@IsMain", oBOHeadSetting.IsMain));
                ParamList.Add(new SQLParameter("@IsAutoApply", oBOHeadSetting.IsAutoApply));
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
                // The returned ID is the caller's own HeadSettingID, not a value read back from
                // the database.
                return oBOHeadSetting.HeadSettingID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to delete the head setting.
        /// </summary>
        /// <param name="HeadSettingID">It holds the head setting id</param>
        /// <param name="LoginID">It holds the loginid</param>
        public bool Delete(Int32 HeadSettingID,int LoginID)
        {
            string strSQLQuery = "";
            ParameterList ParamList = new ParameterList();
            try
            {
                strSQLQuery = "usp_MASTERS_DeleteIPDHeadSetting";
                ParamList.Add(new SQLParameter("@HeadSettingID", HeadSettingID));
                ParamList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
                // true is returned once ExecuteNonQuery completes. A failure leaves through the
                // rethrow below, so callers never receive false.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to gel the list of head setting
        /// </summary>
        /// <param name="All">It holds the all</param>
        /// <returns>BOHeadSettingList</returns>
        public BOHeadSettingList GetObjectList(int All = 0)
        {
            string strSQLQuery = "";
            DataTableReader dr;
            ParameterList ParamList = new ParameterList();
            BOHeadSettingList oBOHeadSettingtList = new BOHeadSettingList();
            BOHeadSetting oBOHeadSetting = null;
            try
            {
                // @All is 0 when the caller omits it. The value goes straight to the procedure,
                // and which rows come back for each value rests with that procedure.
                strSQLQuery = "usp_MASTERS_GetIPDHeadSettingList";
                ParamList.Add(new SQLParameter("@All", All));
                // The cast assumes ExecuteReader returns a DataTableReader; any other reader type
                // raises InvalidCastException.
                dr = (DataTableReader)ExecuteQuery.ExecuteReader(strSQLQuery, ParamList);
                while (dr.Read())
                {
                    // Each row gets its own BOHeadSetting because the list stores references. The
                    // Convert calls throw on a DBNull column, while the string columns turn DBNull
                    // into an empty string.
                    oBOHeadSetting = new BOHeadSetting();
                    oBOHeadSetting.HeadSettingID = Convert.ToInt32(dr["HeadSettingID"]);
                    oBOHeadSetting.HeadSNO = Convert.ToInt32(dr["HeadSNO"]);
                    oBOHeadSetting.HeadType = dr["HeadType"].ToString();
                    oBOHeadSetting.MainHead = dr["MainHead"].ToString();
                    oBOHeadSetting.Head = dr["Head"].ToString();
                    oBOHeadSetting.HeadCaption = dr["HeadCaption"].ToString();
                    oBOHeadSetting.Rate = Convert.ToDouble(dr["Rate"]);
                    oBOHeadSetting.DrSharePer = Convert.ToDouble(dr["DrSharePer"]);
                    oBOHeadSetting.DrShareVal = Convert.ToDouble(dr["DrShareVal"]);
                    oBOHeadSetting.HSharePer = Convert.ToDouble(dr["HSharePer"]);
                    oBOHeadSetting.HShareVal = Convert.ToDouble(dr["HShareVal"]);
                    oBOHeadSetting.HeadTable = dr["HeadTable"].ToString();
                    // AutoTime is cut down to a 24-hour hour-and-minute string, dropping the date
                    // and the seconds. For example, a stored 2:05:30 PM becomes "14:05".
                    oBOHeadSetting.AutoTime =Convert.ToDateTime(dr["AutoTime"]).ToString("HH:mm") ;
                    // For a numeric column, Convert.ToBoolean gives true for any nonzero value and
                    // false for 0. A bit column already arrives as a bool.
                    oBOHeadSetting.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBOHeadSetting.IsShowONBill = Convert.ToBoolean(dr["IsShowONBill"]);
                    oBOHeadSetting.IsShowOnWard = Convert.ToBoolean(dr["IsShowOnWard"]);
                    oBOHeadSetting.IsAutoApply = Convert.ToBoolean(dr["IsAutoApply"]);
                    oBOHeadSettingtList.Add(oBOHeadSetting);
                }
                // An empty result gives an empty list, not null.
                return oBOHeadSettingtList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to get the head setting object.
        /// </summary>
        /// <param name="HeadSettingID">It holds the head setting id</param>
        /// <returns>BOHeadSetting</returns>
        public BOHeadSetting GetObject(Int32 HeadSettingID)
        {
            string strSQLQuery = "";
            DataTableReader dr;
            // Remains null when no row matches, so callers must handle a null result.
            BOHeadSetting oBOHeadSetting = null;
            ParameterList ParamList = new ParameterList();
            try
            {
                strSQLQuery = "usp_MASTERS_GetIPDHeadSettingByID";
                ParamList.Add(new SQLParameter("@HeadSettingID", HeadSettingID));
                dr = (DataTableReader)ExecuteQuery.ExecuteReader(strSQLQuery, ParamList);
                // Each pass replaces oBOHeadSetting, so with more than one row the last one wins.
                // For a unique ID the loop runs once.
                while (dr.Read())
                {
                    oBOHeadSetting = new BOHeadSetting();
                    oBOHeadSetting.HeadSettingID = Convert.ToInt32(dr["HeadSettingID"]);
                    oBOHeadSetting.HeadSNO = Convert.ToInt32(dr["HeadSNO"]);
                    oBOHeadSetting.HeadType = dr["HeadType"].ToString();
                    oBOHeadSetting.MainHead = dr["MainHead"].ToString();
                    oBOHeadSetting.Head = dr["Head"].ToString();
                    oBOHeadSetting.HeadCaption = dr["HeadCaption"].ToString();
                    oBOHeadSetting.Rate = Convert.ToDouble(dr["Rate"]);
                    oBOHeadSetting.DrSharePer = Convert.ToDouble(dr["DrSharePer"]);
                    oBOHeadSetting.DrShareVal = Convert.ToDouble(dr["DrShareVal"]);
                    oBOHeadSetting.HSharePer = Convert.ToDouble(dr["HSharePer"]);
                    oBOHeadSetting.HShareVal = Convert.ToDouble(dr["HShareVal"]);
                    oBOHeadSetting.HeadTable = dr["HeadTable"].ToString();
                    // Same "HH:mm" reduction as in the list methods, so 09:30:00 is returned as
                    // "09:30".
                    oBOHeadSetting.AutoTime = Convert.ToDateTime(dr["AutoTime"]).ToString("HH:mm");
                    oBOHeadSetting.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBOHeadSetting.IsShowONBill = Convert.ToBoolean(dr["IsShowONBill"]);
                    oBOHeadSetting.IsMain = Convert.ToBoolean(dr["IsMain"]);
                    oBOHeadSetting.IsShowOnWard = Convert.ToBoolean(dr["IsShowOnWard"]);
                    oBOHeadSetting.IsAutoApply = Convert.ToBoolean(dr["IsAutoApply"]);
                }
                return oBOHeadSetting;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to get all head list 
        /// </summary>
        /// <returns>BOHeadSettingList</returns>
        public BOHeadSettingList GetHeadList()
        {
            string strSQLQuery = "";
            DataTableReader dr;
            BOHeadSettingList oBOHeadSettingtList = new BOHeadSettingList();
            BOHeadSetting oBOHeadSetting = null;
            try
            {
                strSQLQuery = "IPDBILL_GetIPDHeadSettingList";
                // Uses the ExecuteReader overload that takes no parameter list, so this procedure
                // gets no arguments and every row it returns is mapped.
                dr = (DataTableReader)ExecuteQuery.ExecuteReader(strSQLQuery);
                while (dr.Read())
                {
                    // Uses the same column-to-property mapping as GetObjectList, so a change to
                    // the columns or to BOHeadSetting has to be repeated here and in the other
                    // read methods.
                    oBOHeadSetting = new BOHeadSetting();
                    oBOHeadSetting.HeadSettingID = Convert.ToInt32(dr["HeadSettingID"]);
                    oBOHeadSetting.HeadSNO = Convert.ToInt32(dr["HeadSNO"]);
                    oBOHeadSetting.HeadType = dr["HeadType"].ToString();
                    oBOHeadSetting.MainHead = dr["MainHead"].ToString();
                    oBOHeadSetting.Head = dr["Head"].ToString();
                    oBOHeadSetting.HeadCaption = dr["HeadCaption"].ToString();
                    oBOHeadSetting.Rate = Convert.ToDouble(dr["Rate"]);
                    oBOHeadSetting.DrSharePer = Convert.ToDouble(dr["DrSharePer"]);
                    oBOHeadSetting.DrShareVal = Convert.ToDouble(dr["DrShareVal"]);
                    oBOHeadSetting.HSharePer = Convert.ToDouble(dr["HSharePer"]);
                    oBOHeadSetting.HShareVal =  Convert.ToDouble(dr["HShareVal"]);
                    oBOHeadSetting.HeadTable = dr["HeadTable"].ToString();
                    oBOHeadSetting.AutoTime = Convert.ToDateTime(dr["AutoTime"]).ToString("HH:mm");
                    oBOHeadSetting.IsLock = Convert.ToBoolean(dr["IsLock"]);
                    oBOHeadSetting.IsShowONBill = Convert.ToBoolean(dr["IsShowONBill"]);
                    oBOHeadSetting.IsShowOnWard = Convert.ToBoolean(dr["IsShowOnWard"]);
                    oBOHeadSetting.IsAutoApply = Convert.ToBoolean(dr["IsAutoApply"]);
                    oBOHeadSettingtList.Add(oBOHeadSetting);
                }
                // If the procedure returns no rows, the caller gets an empty list rather than
                // null.
                return oBOHeadSettingtList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

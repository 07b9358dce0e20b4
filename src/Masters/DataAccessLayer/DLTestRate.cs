/*
 * Reads and replaces lists of test rates that are identified by a type name and an ID, sent as
 * @Type and @mID. GetSaveList and Delete work on one such list. Save rewrites a list by queuing a
 * delete and then one insert per test into a TransactionQueryList, which is passed to a single
 * ExecuteNonQuery call. GetObjectList calls its procedure with no parameters.
 */
namespace Masters.DataAccessLayer
{
    #region "References"

    using Masters.BusinessObjects;
    using Database.DatabaseHelper;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Database.Common;
    #endregion

    /// <summary>
    /// Class Name  : DLTestRate 
    /// Created On  : 13-AUG-2013
    /// Description : To Access Layer of Test Rate Class
    /// </summary>
    public class DLTestRate
    {
        /// <summary>
        /// Function Name   : GetObjectList
        /// Created On      : 13-AUG-2013      
        /// Description     : Get List of Test Rate
        /// </summary>
        /// <returns></returns>
        public BOTestRateList GetObjectList()
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestRateList oList = new BOTestRateList();
            BOTestRate oBOTestRate = null;
            try
            {
                strSPName = "usp_MASTERS_GetTestRateList";
                // No parameters are sent, so this uses the ExecuteReader overload that takes only
                // the procedure name.
                dtr = ExecuteQuery.ExecuteReader(strSPName);
                while (dtr.Read())
                {
                    oBOTestRate = new BOTestRate();
                    oBOTestRate.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestRate.TestCode = dtr["TestCode"].ToString();
                    oBOTestRate.TestName = dtr["TestName"].ToString();
                    // Rate and NetRate go through Convert.ToInt32. If the column holds fractional
                    // numbers, they are rounded to the nearest whole number, with ties going to
                    // the even number: 12.5 becomes 12 and 13.5 becomes 14. DLTestGroup reads Rate
                    // as a double.
                    oBOTestRate.Rate = Convert.ToInt32(dtr["Rate"]);
                    oBOTestRate.NetRate = Convert.ToInt32(dtr["NetRate"]);
                    oList.Add(oBOTestRate);
                }
                return oList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetSaveList
        /// Created On      : 28-AUG-2013      
        /// Description     : Get SaveList of rates for all
        /// </summary>
        /// <returns></returns>
        public BOTestRateList GetSaveList(string mName, int mID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestRateList oList = new BOTestRateList();
            BOTestRate oBOTestRate = null;
            try
            {
                strSPName = "usp_MASTERS_GetSaveRateList";
                ParameterList pl = new ParameterList();
                pl.Add(new SQLParameter("@Type", mName));
                pl.Add(new SQLParameter("@mID", mID));
                
               
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                while (dtr.Read())
                {
                    oBOTestRate = new BOTestRate();
                    // SNo and PISN are read only in this list; they are the same fields that Save
                    // writes for each row.
                    oBOTestRate.SNo = Convert.ToInt32(dtr["SNo"]);
                    oBOTestRate.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestRate.TestCode = dtr["TestCode"].ToString();
                    oBOTestRate.TestName = dtr["TestName"].ToString();
                    oBOTestRate.Rate = Convert.ToInt32(dtr["Rate"]);
                    oBOTestRate.NetRate = Convert.ToInt32(dtr["NetRate"]);
                    oBOTestRate.PISN = dtr["PISN"].ToString();
                    oList.Add(oBOTestRate);
                }

                return oList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : Delete
        /// Created On      : 13-AUG-2013      
        /// Description     : To Delete TestRate
        /// </summary>
        public void Delete(string mName, int mID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteRateList";
                // mName is sent under the name @Type; the same pair identifies the list in
                // GetSaveList and Save.
                pl.Add(new SQLParameter("@Type", mName));
                pl.Add(new SQLParameter("@mID", mID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : Save
        /// Created On      : 13-AUG-2013      
        /// Description     : To add to save all rates
        /// </summary>
        /// <param name="oBOList"></param>
        public int Save(BOTestRateList oBOList , string mName , int mID , int LoginID)
        {
            TransactionQueryList Tqlist = new TransactionQueryList();
            try
            {
                // A null or empty list queues nothing, so no delete is queued and the stored rates
                // are not removed, even though ExecuteNonQuery is still called with the empty
                // TransactionQueryList.
                if (oBOList != null && oBOList.Count > 0)
                {
                    TransactionQuery tq = new TransactionQuery();
                    // The delete is queued before the inserts, so it comes first when the list is
                    // executed.
                    tq.ProcedureName = "usp_MASTERS_DeleteRateList";
                    tq.SQLParameters.Add(new SQLParameter("@Type", mName));
                    tq.SQLParameters.Add(new SQLParameter("@mID", mID));
                    Tqlist.Add(tq);

                    
                    // Rows without a positive TestID are removed from the caller's own list object
                    // before numbering, so SNo stays consecutive. For example, TestIDs 5, 0 and 7
                    // leave 5 and 7, which are saved with SNo 1 and 2.
                    oBOList.RemoveAll(li => li.TestID <= 0);
                    
                    for (int i = 0; i < oBOList.Count; i++)
                    {
                        if (oBOList[i].TestID > 0)
                        {
                            tq = new TransactionQuery();
                            tq.ProcedureName = "usp_MASTERS_InsertRateList";
                            tq.SQLParameters.Add(new SQLParameter("@Type", mName));
                            // The insert procedure takes mID as @ID, while the delete and
                            // GetSaveList send it as @mID.
                            tq.SQLParameters.Add(new SQLParameter("@ID", mID));
                            tq.SQLParameters.Add(new SQLParameter("@SNo", (i+1)));
                            tq.SQLParameters.Add(new SQLParameter("@TestID", oBOList[i].TestID));
                            tq.SQLParameters.Add(new SQLParameter("@Rate", oBOList[i].Rate));
                            tq.SQLParameters.Add(new SQLParameter("@NetRate", oBOList[i].NetRate));
                            tq.SQLParameters.Add(new SQLParameter("@PISN", oBOList[i].PISN));
                            tq.SQLParameters.Add(new SQLParameter("@LoginID", LoginID));
                            Tqlist.Add(tq);
                        }
                    }
                }
                ExecuteQuery.ExecuteNonQuery(Tqlist);
                // mID is returned as passed in, not read back from the database.
                return mID;

            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

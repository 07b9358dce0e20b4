/*
 * Reads and writes test groups and their member tests through stored procedures. Each call builds
 * a fresh ParameterList, runs it through ExecuteQuery and, for reads, copies columns from the
 * returned DataTableReader into business objects. No state is kept between calls, so the methods
 * can be called in any order on one instance. Delete and UpdateTestSNo chain two procedures:
 * Delete runs a check before the delete, and UpdateTestSNo reads a group's tests and then sends
 * one renumbering update per row. Add returns an ID read back from an input-output parameter,
 * while Update returns the ID it was given.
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
    /// Class Name  : DLTestGroup 
    /// Created On  : 12-AUG-2013
    /// Description : To Access Layer of TestGroup Class
    /// </summary>
    public class DLTestGroup
    {
        /// <summary>
        /// Function Name   : GetObjectList
        /// Created On      : 12-AUG-2013      
        /// Description     : Get List of TestGroup
        /// </summary>
        /// <returns></returns>
        public BOTestGroupList GetObjectList(int All=0)
        {
            string strSPName = "";
            DataTableReader dtr;
            ParameterList pl = new ParameterList();
            BOTestGroupList oList = new BOTestGroupList();
            BOTestGroup oBOTestGroup = null;
            try
            {
                strSPName = "usp_MASTERS_GetTestGroupList";
                // The All value is passed straight through as @All and is 0 when the caller omits
                // it; what the procedure does with it is not decided here.
                pl.Add(new SQLParameter("@All", All));
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // One BOTestGroup is built per row, in the order the procedure returns them, and
                // an empty result gives an empty list, never null. Only five columns are mapped,
                // so DeptID, GroupType and SampleRequired keep their defaults and need GetObject
                // to be filled. A DBNull in an integer or boolean column makes Convert throw,
                // while a DBNull text column becomes an empty string.
                while (dtr.Read())
                {
                    oBOTestGroup = new BOTestGroup();
                    oBOTestGroup.GroupID = Convert.ToInt32(dtr["GroupID"]);
                    oBOTestGroup.GroupName = dtr["GroupName"].ToString();
                    oBOTestGroup.GroupSNo = Convert.ToInt32(dtr["GroupSNo"]);
                    oBOTestGroup.ResultType = dtr["ResultType"].ToString();
                    oBOTestGroup.IsLock = Convert.ToBoolean(dtr["IsLock"]);
                    oList.Add(oBOTestGroup);
                }
                return oList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetObject
        /// Created On      : 12-AUG-2013      
        /// Description     : Get TestGroup Detail by ID
        /// </summary>
        /// <returns></returns>
        public BOTestGroup GetObject(int GroupID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestGroup oBOTestGroup = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestGroupByID";
                

                pl.Add(new SQLParameter("@GroupID", GroupID));
               
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // oBOTestGroup stays null when no row matches, so callers must check for null. If
                // several rows come back, each one overwrites the previous and the last row is
                // returned.
                while (dtr.Read())
                {
                    oBOTestGroup = new BOTestGroup();
                    oBOTestGroup.GroupID = Convert.ToInt32(dtr["GroupID"]);
                    oBOTestGroup.GroupName = dtr["Groupname"].ToString();
                    oBOTestGroup.GroupSNo = Convert.ToInt32(dtr["GroupSNo"]);
                    oBOTestGroup.DeptID = Convert.ToInt32(dtr["DeptID"]);
                    oBOTestGroup.GroupType = dtr["GroupType"].ToString();
                    oBOTestGroup.SampleRequired = Convert.ToInt32(dtr["SampleRequired"]);
                    oBOTestGroup.ResultType = dtr["ResultType"].ToString();
                    oBOTestGroup.IsLock = Convert.ToBoolean(dtr["IsLock"]);
                }
                return oBOTestGroup;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : Add
        /// Created On      : 12-AUG-2013      
        /// Description     : To Add New TestGroup
        /// </summary>
        /// <param name="oBTestGroup"></param>
        /// <returns></returns>
        public int Add(BOTestGroup oBTestGroup)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {
                strSPName = "usp_MASTERS_InsertTestGroup";

                // @GroupID must stay the first parameter, because it is marked InputOutput through
                // pl[0] and read back through pl[0] after the call.
                pl.Add(new SQLParameter("@GroupID", oBTestGroup.GroupID));
                pl[0].ParameterDirection = ParameterDirection.InputOutput;
                pl.Add(new SQLParameter("@GroupName", oBTestGroup.GroupName));
                pl.Add(new SQLParameter("@GroupSNo", oBTestGroup.GroupSNo));
                pl.Add(new SQLParameter("@DeptID", oBTestGroup.DeptID));
                pl.Add(new SQLParameter("@GroupType", oBTestGroup.GroupType));
                pl.Add(new SQLParameter("@SampleRequired", oBTestGroup.SampleRequired));
                pl.Add(new SQLParameter("@ResultType", oBTestGroup.ResultType));
                pl.Add(new SQLParameter("@IsLock", oBTestGroup.IsLock));
                pl.Add(new SQLParameter("@LoginId", oBTestGroup.LoginID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // The returned ID is whatever ExecuteNonQuery left in the first parameter's
                // ParameterValue, converted to int. The GroupID field of the argument is not
                // changed, so callers must use the return value.
                return Convert.ToInt32(pl[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : Update
        /// Created On      : 12-AUG-2013      
        /// Description     : To Update TestGroup
        /// </summary>
        /// <param name="oBTestGroup"></param>
        public int Update(BOTestGroup oBTestGroup)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {
                strSPName = "usp_MASTERS_UpdateTestGroup";
                
                // Update sends the same nine parameters as Add, but here @GroupID is input only,
                // so nothing is read back from the call.
                pl.Add(new SQLParameter("@GroupID", oBTestGroup.GroupID));
                pl.Add(new SQLParameter("@GroupName", oBTestGroup.GroupName));
                pl.Add(new SQLParameter("@GroupSNo", oBTestGroup.GroupSNo));
                pl.Add(new SQLParameter("@DeptID", oBTestGroup.DeptID));
                pl.Add(new SQLParameter("@GroupType", oBTestGroup.GroupType));
                pl.Add(new SQLParameter("@SampleRequired", oBTestGroup.SampleRequired));
                pl.Add(new SQLParameter("@ResultType", oBTestGroup.ResultType));
                pl.Add(new SQLParameter("@IsLock", oBTestGroup.IsLock));
                pl.Add(new SQLParameter("@LoginId", oBTestGroup.LoginID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // The result is the caller's own GroupID, not a value from the database, so it
                // does not show whether any row was changed.
                return oBTestGroup.GroupID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetTestListByGroupId
        /// Created On      : 12-AUG-2013      
        /// Description     : To Get TestList by GroupID
        /// </summary>
        /// <param name="GroupID"></param>
        public BOTestList GetTestListByGroupId(int GroupID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestList oList = new BOTestList();
            BOTest oBOTest = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestByGroupId";


                pl.Add(new SQLParameter("@GroupId", GroupID));

                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                while (dtr.Read())
                {
                    oBOTest = new BOTest();
                    oBOTest.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTest.TestCode = dtr["TestCode"].ToString();
                    oBOTest.TestInitial = dtr["TestInitial"].ToString();
                    oBOTest.TestName = dtr["TestName"].ToString();
                    oBOTest.Rate = Convert.ToDouble(dtr["Rate"]);
                    oBOTest.PrintSNo = Convert.ToInt32(dtr["PrintSNo"]);
                    oList.Add(oBOTest);
                }
                return oList;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : CheckSNoExist
        /// Created On      : 12-AUG-2013      
        /// Description     : To Check Duplicate TestGroupSNo
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="GroupSNo"></param>
        public int CheckSNoExist(int GroupID, int GroupSNo)
        {
            string strSPName = "";
            DataTableReader dtr;
            ParameterList pl = new ParameterList();
            try
            {
                int i = 0;
                strSPName = "[usp_MASTERS_CheckDuplicateGroupSNoByID]";

                pl.Add(new SQLParameter("@GroupID", GroupID));
                pl.Add(new SQLParameter("@GroupSNo", GroupSNo));

                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // Only the GroupSNo of the last row read is kept. Rows holding 3 and then 7 return
                // 7, and no rows return 0, so 0 comes back both when nothing matches and when the
                // row holds 0.
                while (dtr.Read())
                {
                    i = Convert.ToInt32(dtr["GroupSNo"]);
                }
                return i;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : UpdateTestSNo
        /// Created On      : 12-AUG-2013      
        /// Description     : To UpdateTest SNO
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="LoginId"></param>
        public void UpdateTestSNo(int GroupID, int LoginId)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestList oList = new BOTestList();
            BOTest oBOTest = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestByGroupId";
                
                pl.Add(new SQLParameter("@GroupId", GroupID));

                // The tests come from the same procedure that GetTestListByGroupId uses. A
                // DataTableReader walks data that is already loaded, so the update calls inside
                // the loop can run while it is still being read.
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // SNo counts rows, so the tests are renumbered 1, 2, 3 and so on, in the order the
                // procedure returns them. Three tests with PrintSNo 4, 9 and 12 get 1, 2 and 3,
                // which closes any gaps.
                int SNo = 0;
                while (dtr.Read())
                {
                    SNo++;
                    int TestID =  Convert.ToInt32(dtr["TestID"]);
                    int PrintSNo = Convert.ToInt32(dtr["PrintSNo"]);
                    int GrpID = Convert.ToInt32(dtr["TestGroupID"]);
                    oList.Add(oBOTest);
                    string strUpdt = "[usp_MASTERS_UpdateTestSNo]";
                    ParameterList plUpdt = new ParameterList();
                    plUpdt.Add(new SQLParameter("@GroupID", GroupID));
                    plUpdt.Add(new SQLParameter("@TestID", Convert.ToInt32(dtr["TestID"])));
                    plUpdt.Add(new SQLParameter("@PrintSNo", SNo));
                    plUpdt.Add(new SQLParameter("@LoginId", LoginId));
                    // Each update is its own ExecuteNonQuery call, not part of a
                    // TransactionQueryList batch like the one DLTestRate.Save builds.
                    ExecuteQuery.ExecuteNonQuery(strUpdt, plUpdt);
                }
                
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : Delete
        /// Created On      : 12-AUG-2013      
        /// Description     : To Delete TestGroup
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="LoginID"></param>
        public bool Delete(int GroupID, int LoginID)
        {
            string strSPName = "";
            DataTableReader dtr;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "[usp_MASTERS_CheckGroupIDInTest]";
               
                pl.Add(new SQLParameter("@GroupID", GroupID));
                // Any row at all from the check procedure, whatever its contents, makes the method
                // return false before the delete procedure is called.
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                while (dtr.Read())
                {
                    return false;
                }
                // The list is cleared and reused; without Clear, @GroupID would be sent twice to
                // the delete procedure.
                pl.Clear();
                strSPName = "usp_MASTERS_DeleteTestGroup";
                
                pl.Add(new SQLParameter("@GroupID", GroupID));
                pl.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // True only means the delete procedure returned without an exception. Like every
                // method here, errors are rethrown by "throw;" with their original stack trace.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

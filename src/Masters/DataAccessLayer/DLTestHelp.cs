/*
 * Loads and saves text kept per test and per test item: help entries keyed by TestID and ItemID,
 * the default result of one test item, a test-level comment, and a test worksheet. Each of these
 * has its own stored procedures. The read methods map columns from a DataTableReader into
 * BOTestHelp, BOTestItem or BOTest, and the write methods fill a ParameterList and call
 * ExecuteQuery.ExecuteNonQuery. Only AddHelp reads a value back from the database; the other write
 * methods return an ID taken from their argument. The methods share no state, so each call stands
 * alone, and the delete methods report nothing about how many rows they removed.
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
    /// Class Name  : DLTestHelp 
    /// Created On  : 07-JUNE-2013
    /// Description : To define Access Layer Method of Test Class
    /// </summary>
    public class DLTestHelp
    {


        /// <summary>
        /// Function Name   : GetObjectList
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Get TestHelp List
        /// </summary>
        /// <returns></returns>
        public BOTestHelpList GetObjectList(int TestID, int ItemID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestHelpList oList = new BOTestHelpList();
            BOTestHelp oBOTestHelp = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestHelpByTestID_ItemId";

                pl.Add(new SQLParameter("@TestID", TestID));
                pl.Add(new SQLParameter("@ItemID", ItemID));
                
                // Both IDs are sent to the procedure, which does the filtering. Each returned row
                // becomes one BOTestHelp in the order received, and no rows give an empty list
                // rather than null.
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                while (dtr.Read())
                {
                    oBOTestHelp = new BOTestHelp();
                    oBOTestHelp.ID = Convert.ToInt32(dtr["ID"]);
                    oBOTestHelp.ItemID = Convert.ToInt32(dtr["ItemID"]);
                    oBOTestHelp.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestHelp.SNo = Convert.ToInt32(dtr["SNo"]);
                    oBOTestHelp.HelpText = dtr["HelpText"].ToString();
                    oBOTestHelp.HelpDetail = dtr["HelpDetail"].ToString();
                    // IsHelpFullLength and IsLock are mapped as Int16 values, unlike the boolean
                    // IsLock of BOTestGroup, so callers handle them as numbers. A DBNull in either
                    // column makes Convert.ToInt16 throw.
                    oBOTestHelp.IsHelpFullLength = Convert.ToInt16(dtr["IsHelpFullLength"]);
                    oBOTestHelp.IsLock = Convert.ToInt16(dtr["IsLock"]);
                    oList.Add(oBOTestHelp);
                }

                return oList;
            }
            catch (Exception ex)
            {
                // "throw;" rethrows the original exception with its stack trace, so errors from
                // ExecuteQuery reach the caller unchanged; every method in this class does the
                // same.
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetTestItemInsertByTestID_ItemID
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Get TestItem on TestID and ItemID
        /// </summary>
        /// <returns></returns>
        public BOTestItem GetTestItemInsertByTestID_ItemID(int TestID, int ItemID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestItem oBOTestItem = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestItemInsertByTestID_ItemID";

                pl.Add(new SQLParameter("@TestID", TestID));
                pl.Add(new SQLParameter("@ItemID", ItemID));

                dtr = ExecuteQuery.ExecuteReader(strSPName,pl);
                // Only one item is expected. Null comes back when no row matches, and if there are
                // several rows, each overwrites the previous one so the last one wins.
                while (dtr.Read())
                {
                    oBOTestItem = new BOTestItem();
                    oBOTestItem.TestItemID = Convert.ToInt32(dtr["TestItemID"]);
                    oBOTestItem.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestItem.ItemID = Convert.ToInt32(dtr["ItemID"]);
                    oBOTestItem.ItemOrder = Convert.ToInt32(dtr["ItemOrder"]);
                    // ISN, ItemName and ItemOrder are read for the caller, but UpdateTestInsert
                    // does not send them back, so changes to them on this object are not saved
                    // through that method.
                    oBOTestItem.ISN = dtr["ISN"].ToString();
                    oBOTestItem.ItemName = dtr["ItemName"].ToString();
                    oBOTestItem.DefaultResult = dtr["DefaultResult"].ToString();
                    oBOTestItem.DefaultResultRtf = dtr["DefaultResultRtf"].ToString();
                    oBOTestItem.IsDescriptive = Convert.ToBoolean(dtr["IsDescriptive"]);
                    oBOTestItem.IsFullLength = Convert.ToBoolean(dtr["IsFullLength"]);
                }

                return oBOTestItem;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetTestCommentByTestID
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Get TestComment 
        /// </summary>
        /// <returns></returns>
        public BOTestItem GetTestCommentByTestID(int TestID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTestItem oBOTestItem = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestCommentByTestID";


                pl.Add(new SQLParameter("@TestID", TestID));
               
                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // The column mapping is the same as in GetTestItemInsertByTestID_ItemID, but the
                // filter is TestID alone. The ItemID here comes from the result row, and null
                // means the procedure returned no row.
                while (dtr.Read())
                {
                    oBOTestItem = new BOTestItem();
                    oBOTestItem.TestItemID = Convert.ToInt32(dtr["TestItemID"]);
                    oBOTestItem.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestItem.ItemID = Convert.ToInt32(dtr["ItemID"]);
                    oBOTestItem.ItemOrder = Convert.ToInt32(dtr["ItemOrder"]);
                    oBOTestItem.ISN = dtr["ISN"].ToString();
                    oBOTestItem.ItemName = dtr["ItemName"].ToString();
                    oBOTestItem.DefaultResult = dtr["DefaultResult"].ToString();
                    oBOTestItem.DefaultResultRtf = dtr["DefaultResultRtf"].ToString();
                    oBOTestItem.IsDescriptive = Convert.ToBoolean(dtr["IsDescriptive"]);
                    oBOTestItem.IsFullLength = Convert.ToBoolean(dtr["IsFullLength"]);
                }

                return oBOTestItem;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetTestWorkSheetByTestID
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Get TestWorkSheet 
        /// </summary>
        /// <returns></returns>
        public BOTest GetTestWorkSheetByTestID(int TestID)
        {
            string strSPName = "";
            DataTableReader dtr;
            BOTest oBOTest = null;
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestWorkSheetByTestID";


                pl.Add(new SQLParameter("@TestID", TestID));

                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                while (dtr.Read())
                {
                    // Only TestID and TestWorksheet are filled, so every other BOTest field keeps
                    // its default value and this object carries nothing else about the test.
                    oBOTest = new BOTest();
                    oBOTest.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTest.TestWorksheet = dtr["TestWorksheet"].ToString();
                }

                return oBOTest;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : AddHelp
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Add Item Help for all tests
        /// </summary>
        /// <param name="oBTestHelp"></param>
        /// <returns></returns>
        public int AddHelp(BOTestHelp oBTestHelp)
        {
            
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {

                strSPName = "usp_MASTERS_InsertTestHelp";

                // @ID goes in first and is marked InputOutput through pl[0]. If it were moved, the
                // direction change and the read-back on the return line would both refer to a
                // different parameter.
                pl.Add(new SQLParameter("@ID", oBTestHelp.ID));
                pl[0].ParameterDirection = ParameterDirection.InputOutput;
                // SNo is never sent, even though the read methods map an SNo column, so any
                // numbering of help entries comes from the procedure.
                pl.Add(new SQLParameter("@ItemID", oBTestHelp.ItemID));
                pl.Add(new SQLParameter("@TestID", oBTestHelp.TestID));
                pl.Add(new SQLParameter("@HelpText", oBTestHelp.HelpText));
                pl.Add(new SQLParameter("@HelpDetail", oBTestHelp.HelpDetail));
                pl.Add(new SQLParameter("@IsHelpFullLength", oBTestHelp.IsHelpFullLength));
                pl.Add(new SQLParameter("@IsLock", oBTestHelp.IsLock));
              
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // The new ID is taken from the first parameter's ParameterValue after the call.
                // The argument's ID field is left as it was, so callers must use the return value.
                return Convert.ToInt32(pl[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : UpdateHelp
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Edit Item Help for all tests
        /// </summary>
        /// <param name="oBTestHelp"></param>
        /// <returns></returns>
        public int UpdateHelp(BOTestHelp oBTestHelp)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {

                strSPName = "usp_MASTERS_UpdateTestHelp";
                // These are the same seven parameters as AddHelp, but @ID is sent as plain input
                // and nothing is read back.
                pl.Add(new SQLParameter("@ID", oBTestHelp.ID));
                pl.Add(new SQLParameter("@ItemID", oBTestHelp.ItemID));
                pl.Add(new SQLParameter("@TestID", oBTestHelp.TestID));
                pl.Add(new SQLParameter("@HelpText", oBTestHelp.HelpText));
                pl.Add(new SQLParameter("@HelpDetail", oBTestHelp.HelpDetail));
                pl.Add(new SQLParameter("@IsHelpFullLength", oBTestHelp.IsHelpFullLength));
                pl.Add(new SQLParameter("@IsLock", oBTestHelp.IsLock));

                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // The returned ID is the argument's own, so no information about the database row
                // comes back from this call.
                return oBTestHelp.ID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : UpdateTestInsert
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Add or Edit TestResults 
        /// </summary>
        /// <param name="oBTestItem"></param>
        /// <returns></returns>
        public int UpdateTestInsert(BOTestItem oBTestItem)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {

                strSPName = "usp_MASTERS_UpdateTestInsert";

                // Only the two keys and the four result fields are sent. TestItemID, ItemOrder,
                // ISN and ItemName on the argument are ignored by this method.
                pl.Add(new SQLParameter("@TestID", oBTestItem.TestID));
                pl.Add(new SQLParameter("@ItemID", oBTestItem.ItemID));
                pl.Add(new SQLParameter("@DefaultResult", oBTestItem.DefaultResult));
                pl.Add(new SQLParameter("@DefaultResultRtf", oBTestItem.DefaultResultRtf));
                pl.Add(new SQLParameter("@IsDescriptive", oBTestItem.IsDescriptive));
                pl.Add(new SQLParameter("@IsFullLength", oBTestItem.IsFullLength));

                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                // TestID is returned as given, not read from the database.
                return oBTestItem.TestID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : UpdateTestComment
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Add or Edit TestComment 
        /// </summary>
        /// <param name="oBTestItem"></param>
        /// <returns></returns>
        public int UpdateTestComment(BOTestItem oBTestItem)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {

                strSPName = "usp_MASTERS_UpdateTestComment";

                // No @ItemID is sent, so the comment is addressed by TestID alone. This matches
                // GetTestCommentByTestID and DeleteTestComment, which also take only a TestID.
                pl.Add(new SQLParameter("@TestID", oBTestItem.TestID));
                pl.Add(new SQLParameter("@DefaultResult", oBTestItem.DefaultResult));
                pl.Add(new SQLParameter("@DefaultResultRtf", oBTestItem.DefaultResultRtf));
                pl.Add(new SQLParameter("@IsDescriptive", oBTestItem.IsDescriptive));
                pl.Add(new SQLParameter("@IsFullLength", oBTestItem.IsFullLength));

                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                return oBTestItem.TestID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : UpdateTestWorkSheet
        /// Created On      : 07-JUNE-2013      
        /// Description     : To Add or Edit UpdateTestWorkSheet 
        /// </summary>
        /// <param name="oBTest"></param>
        /// <returns></returns>
        public int UpdateTestWorkSheet(BOTest oBTest)
        {
            ParameterList pl = new ParameterList();
            string strSPName = "";
            try
            {

                strSPName = "usp_MASTERS_UpdateTestWorkSheet";

                pl.Add(new SQLParameter("@TestID", oBTest.TestID));
                // Only the worksheet text is sent with the TestID: the same pair that
                // GetTestWorkSheetByTestID reads back and DeleteTestWorksheet keys on.
                pl.Add(new SQLParameter("@TestWorkSheet", oBTest.TestWorksheet));

                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
                return oBTest.TestID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : GetTestHelpByID
        /// Created On      : 08-JUNE-2013      
        /// Description     : To Get TestHelp on ID
        /// </summary>
        /// <returns></returns>
        public BOTestHelp GetTestHelpByID(int ID)
        {
            string strSPName = "";
            DataTableReader dtr;
            // Unlike the other read methods here, the result starts as a new BOTestHelp rather
            // than null. An ID with no matching row therefore returns an object with default field
            // values, never null.
            BOTestHelp oBOTestHelp = new BOTestHelp();
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_GetTestHelpByID";

                pl.Add(new SQLParameter("@ID", ID));

                dtr = ExecuteQuery.ExecuteReader(strSPName, pl);
                // As in the other read methods, later rows overwrite earlier ones, so if there are
                // duplicate rows the last one is returned.
                while (dtr.Read())
                {
                    oBOTestHelp = new BOTestHelp();
                    oBOTestHelp.ID = Convert.ToInt32(dtr["ID"]);
                    oBOTestHelp.ItemID = Convert.ToInt32(dtr["ItemID"]);
                    oBOTestHelp.TestID = Convert.ToInt32(dtr["TestID"]);
                    oBOTestHelp.SNo = Convert.ToInt32(dtr["SNo"]);
                    oBOTestHelp.HelpText = dtr["HelpText"].ToString();
                    oBOTestHelp.HelpDetail = dtr["HelpDetail"].ToString();
                    oBOTestHelp.IsHelpFullLength = Convert.ToInt16(dtr["IsHelpFullLength"]);
                    oBOTestHelp.IsLock = Convert.ToInt16(dtr["IsLock"]);
                }

                return oBOTestHelp;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Function Name   : DeleteTestHelp
        /// Created On      : 09-JUNE-2013      
        /// Description     : To Delete TestHelp
        /// </summary>
        /// <param name="ID"></param>
        public void DeleteTestHelp(int ID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteHelp";
                

                // Removes one entry by its own ID. DeleteTestHelpAll removes by the TestID and
                // ItemID pair instead.
                pl.Add(new SQLParameter("@ID", ID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : DeleteTestHelpAll
        /// Created On      : 09-JUNE-2013      
        /// Description     : To Delete Test Help
        /// </summary>
        /// <param name="TestID"></param>
        /// <param name="ItemID"></param>
        public void DeleteTestHelpAll(int TestID , int ItemID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteTestHelpAll";
                

                // Both keys are sent together, which is the same pair GetObjectList and the help
                // procedures filter on.
                pl.Add(new SQLParameter("@TestID", TestID));
                pl.Add(new SQLParameter("@ItemID", ItemID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : DeleteTestInsert
        /// Created On      : 09-JUNE-2013      
        /// Description     : To Delete TestInsert
        /// </summary>
        /// <param name="TestID"></param>
        /// <param name="ItemID"></param>
        public void DeleteTestInsert(int TestID, int ItemID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteTestInsert";
                

                // Keyed by TestID and ItemID, like UpdateTestInsert and
                // GetTestItemInsertByTestID_ItemID.
                pl.Add(new SQLParameter("@TestID", TestID));
                pl.Add(new SQLParameter("@ItemID", ItemID));
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : DeleteTestComment
        /// Created On      : 09-JUNE-2013      
        /// Description     : To Delete TestComment
        /// </summary>
        /// <param name="TestID"></param>
        public void DeleteTestComment(int TestID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteTestComment";
                // Keyed by TestID alone, like the read and write methods for the comment.
                pl.Add(new SQLParameter("@TestID", TestID));
                
                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function Name   : DeleteTestWorksheet
        /// Created On      : 09-JUNE-2013      
        /// Description     : To Delete TestWorksheet
        /// </summary>
        /// <param name="TestID"></param>
        public void DeleteTestWorksheet(int TestID)
        {
            string strSPName = "";
            ParameterList pl = new ParameterList();
            try
            {
                strSPName = "usp_MASTERS_DeleteTestWorkSheet";
                // Keyed by TestID alone. No result or row count is returned, so a TestID with no
                // worksheet is not reported.
                pl.Add(new SQLParameter("@TestID", TestID));

                ExecuteQuery.ExecuteNonQuery(strSPName, pl);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

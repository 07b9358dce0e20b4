/*
 * Loads and saves test master records and their child rows through named stored procedures. There
 * are two kinds of child row: result items for an ordinary test and member tests for a profile.
 * The read methods fill a ParameterList and call ExecuteQuery.ExecuteDataSet or ExecuteReader,
 * then copy columns by name into BOTest, BOTestItem or BOTestList objects. Add and Update instead
 * queue one TransactionQuery per procedure call in a TransactionQueryList, header first and child
 * rows after it, and pass the whole list to one ExecuteQuery.ExecuteNonQuery call. Update also
 * uses the ASP.NET session to carry a comment item's text to the last item row.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;

using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields. Every method builds its own parameter list, so one instance can serve
    /// several calls, apart from the shared session key that Update writes.
    /// </summary>
    public class DLTest
    {
        /// <summary>
        /// IsProfile selects the shape of the second result table: 0 reads it as result items, 1
        /// reads it as profile members. Any other value builds neither list, even when the test row
        /// is found.
        /// </summary>
        public BOTest GetObject(int TestID, int IsProfile)
        {
            string spname = "";
            DataSet ds;
            // If the first table has no rows, this empty BOTest is what the caller gets back, not
            // null. Callers must tell "not found" apart by its default TestID.
            var oBOTest = new BOTest();
            ParameterList objparameterList = new ParameterList();
            try
            {
                spname = "usp_MASTERS_GetTestByTestID";
                objparameterList.Add(new SQLParameter("@TestID", TestID));
                objparameterList.Add(new SQLParameter("@IsProfile", IsProfile));
                // The procedure must return at least one table, because Tables[0] is read without
                // a count check. When IsProfile is 0 or 1 and the test row exists, a second table
                // is also needed, because Tables[1] is indexed directly.
                ds = ExecuteQuery.ExecuteDataSet(spname, objparameterList);

                // Only the first row of the header table is read; any further rows are ignored.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    oBOTest = new BOTest();
                    oBOTest.TestID = Convert.ToInt32(ds.Tables[0].Rows[0]["TestID"]);
                    oBOTest.TestCode = ds.Tables[0].Rows[0]["TestCode"].ToString();
                    oBOTest.TestInitial = ds.Tables[0].Rows[0]["TestInitial"].ToString();
                    oBOTest.TestName = ds.Tables[0].Rows[0]["TestName"].ToString();
                    oBOTest.TestGroupID = Convert.ToInt32(ds.Tables[0].Rows[0]["TestGroupID"]);
                    oBOTest.CompID = Convert.ToInt32(ds.Tables[0].Rows[0]["CompID"]);
                    oBOTest.Analyzer = ds.Tables[0].Rows[0]["Analyzer"].ToString();
                    oBOTest.Rate = Convert.ToDouble(ds.Tables[0].Rows[0]["Rate"]);
                    oBOTest.RptDays = Convert.ToInt32(ds.Tables[0].Rows[0]["RptDays"]);
                    oBOTest.PrintSNo = Convert.ToInt32(ds.Tables[0].Rows[0]["PrintSNo"]);
                    oBOTest.PrintComment = Convert.ToBoolean(ds.Tables[0].Rows[0]["PrintComment"]);
                    // SampleID goes through Convert.ToInt16, so a stored value outside
                    // -32768..32767 raises OverflowException here.
                    oBOTest.SampleID = Convert.ToInt16(ds.Tables[0].Rows[0]["SampleID"]);
                    oBOTest.SampleDetail = ds.Tables[0].Rows[0]["SampleDetail"].ToString();
                    oBOTest.PrintNewPage = Convert.ToBoolean(ds.Tables[0].Rows[0]["PrintNewPage"]);
                    oBOTest.ShowInList = Convert.ToBoolean(ds.Tables[0].Rows[0]["ShowInList"]);
                    oBOTest.TestWorksheet = ds.Tables[0].Rows[0]["TestWorksheet"].ToString();
                    oBOTest.TestFor = ds.Tables[0].Rows[0]["TestFor"].ToString();
                    oBOTest.ReportType = ds.Tables[0].Rows[0]["ReportType"].ToString();
                    oBOTest.DueDays = Convert.ToInt32(ds.Tables[0].Rows[0]["DueDays"]);
                    oBOTest.IsNabl = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsNabl"]);
                    oBOTest.IsBlank = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsBlank"]);
                    oBOTest.IsProfile = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsProfile"]);
                    oBOTest.IsHideLable = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsHideLable"]);
                    oBOTest.IsOutsource = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsOutsource"]);
                    oBOTest.IsLock = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsLock"]);

                    // Each row is built in oBOTest.TestItem and then added to the list. After the
                    // loop that property still refers to the last item added, or stays unset if
                    // the table was empty.
                    if (IsProfile == 0)
                    {
                        oBOTest.TestItemList = new BOTestItemList();
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            // A new BOTestItem is created on every pass. Reusing one instance
                            // would leave every list entry pointing at the same object holding the
                            // last row's values.
                            oBOTest.TestItem = new BOTestItem();
                            oBOTest.TestItem.TestItemID = Convert.ToInt32(ds.Tables[1].Rows[i]["TestItemID"]);
                            oBOTest.TestItem.TestID = Convert.ToInt32(ds.Tables[1].Rows[i]["TestID"]);
                            oBOTest.TestItem.ItemID = Convert.ToInt32(ds.Tables[1].Rows[i]["ItemID"]);
                            oBOTest.TestItem.ItemOrder = Convert.ToInt32(ds.Tables[1].Rows[i]["ItemOrder"]);
                            oBOTest.TestItem.ISN = ds.Tables[1].Rows[i]["ISN"].ToString();
                            oBOTest.TestItem.ItemName = ds.Tables[1].Rows[i]["ItemName"].ToString();
                            oBOTest.TestItem.DefaultResult = ds.Tables[1].Rows[i]["DefaultResult"].ToString();
                            oBOTest.TestItem.DefaultResultRtf = ds.Tables[1].Rows[i]["DefaultResultRtf"].ToString();
                            oBOTest.TestItem.IsDescriptive = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsDescriptive"]);
                            oBOTest.TestItem.IsFullLength = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsFullLength"]);
                            oBOTest.TestItem.Unit = ds.Tables[1].Rows[i]["Unit"].ToString();
                            oBOTest.TestItem.NormalRange = ds.Tables[1].Rows[i]["NormalRange"].ToString();
                            oBOTest.TestItem.NormalMale = ds.Tables[1].Rows[i]["NormalMale"].ToString();
                            oBOTest.TestItem.NormalFemale = ds.Tables[1].Rows[i]["NormalFemale"].ToString();
                            oBOTest.TestItem.Normal1 = ds.Tables[1].Rows[i]["Normal1"].ToString();
                            oBOTest.TestItem.Normal6 = ds.Tables[1].Rows[i]["Normal6"].ToString();
                            oBOTest.TestItem.Normal12 = ds.Tables[1].Rows[i]["Normal12"].ToString();
                            oBOTest.TestItem.NormalQuater = ds.Tables[1].Rows[i]["NormalQuater"].ToString();
                            oBOTest.TestItem.NormalDay = ds.Tables[1].Rows[i]["NormalDay"].ToString();
                            oBOTest.TestItem.AlarmRange = ds.Tables[1].Rows[i]["AlarmRange"].ToString();
                            oBOTest.TestItem.Formula = ds.Tables[1].Rows[i]["Formula"].ToString();
                            oBOTest.TestItem.FormatResult = ds.Tables[1].Rows[i]["FormatResult"].ToString();
                            oBOTest.TestItem.INTCode = ds.Tables[1].Rows[i]["INTCode"].ToString();
                            oBOTest.TestItem.IsHelp = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsHelp"]);
                            oBOTest.TestItem.IsBold = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsBold"]);
                            oBOTest.TestItem.IsMethod = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsMethod"]);
                            oBOTest.TestItem.IsItalic = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsItalic"]);
                            oBOTest.TestItem.IsHeading = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsHeading"]);
                            oBOTest.TestItem.IsUnderLine = Convert.ToBoolean(ds.Tables[1].Rows[i]["IsUnderLine"]);
                            oBOTest.TestItemList.Add(oBOTest.TestItem);
                        }
                    }
                    // Like the item loop, this uses oBOTest.ProfileItem as the per-row holder, so
                    // it ends up referring to the last member read. The second table must carry
                    // the profile columns named below.
                    if (IsProfile == 1)
                    {
                        oBOTest.ProfileItemList = new BOProfileItemList();
                        for (int i = 0; i < ds.Tables[1].Rows.Count; i++)
                        {
                            oBOTest.ProfileItem = new BOProfileItem();
                            oBOTest.ProfileItem.ProfileID = Convert.ToInt32(ds.Tables[1].Rows[i]["ProfileID"]);
                            oBOTest.ProfileItem.ProfileTestID = Convert.ToInt32(ds.Tables[1].Rows[i]["ProfileTestID"]);
                            oBOTest.ProfileItem.ProfileItemOrder = Convert.ToInt32(ds.Tables[1].Rows[i]["ProfileItemOrder"]);
                            oBOTest.ProfileItem.TestIDList = ds.Tables[1].Rows[i]["TestIDList"].ToString();
                            oBOTest.ProfileItem.TestList = ds.Tables[1].Rows[i]["TestList"].ToString();
                            oBOTest.ProfileItem.TestCode = ds.Tables[1].Rows[i]["TestCode"].ToString();
                            oBOTest.ProfileItem.TestName = ds.Tables[1].Rows[i]["TestName"].ToString();
                            oBOTest.ProfileItemList.Add(oBOTest.ProfileItem);
                        }
                    }

                }
                // A found row yields a filled object; a missing row yields the empty object from
                // the start of the method.
                return oBOTest;

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so callers see the same exception the
                // data layer raised; no cleanup or logging happens on this path.
                throw;
            }
        }

        /// <summary>
        /// Returns one summary BOTest per row, with only the list columns filled (ID, code,
        /// initial, name, rate, group, sample, print order). Fields such as TestGroupID or the
        /// flags keep their defaults. All is passed straight to the procedure with a default of 0.
        /// </summary>
        public BOTestList GetObjectList(int IsProfile, int All = 0)
        {
            string spname = "";
            DataTableReader dr;
            ParameterList objparameterList = new ParameterList();
            var objBOList = new BOTestList();
            BOTest oBOTest = null;
            try
            {
                spname = "usp_MASTERS_GetTestList";
                objparameterList.Add(new SQLParameter("@IsProfile", IsProfile));
                objparameterList.Add(new SQLParameter("@All", All));
                // The reader is consumed row by row in the order the procedure returns them; no
                // sorting happens here.
                dr = ExecuteQuery.ExecuteReader(spname, objparameterList);

                while (dr.Read())
                {
                    oBOTest = new BOTest();
                    oBOTest.TestID = Convert.ToInt32(dr["TestId"]);
                    oBOTest.TestCode = dr["TestCode"].ToString();
                    oBOTest.TestInitial = dr["TestInitial"].ToString();
                    oBOTest.TestName = dr["TestName"].ToString();
                    oBOTest.Rate = Convert.ToDouble(dr["Rate"].ToString());
                    oBOTest.GroupName = dr["GroupName"].ToString();
                    oBOTest.SampleName = dr["SampleName"].ToString();
                    oBOTest.PrintSNo = Convert.ToInt32(dr["PrintSNo"]);
                    objBOList.Add(oBOTest);
                }

                // Closing happens only after the loop completes normally.
                dr.Close();

                return objBOList;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up items by test code rather than by ID. The item's TestID is not read from the
        /// row, so each returned BOTestItem keeps that property's default value.
        /// </summary>
        public BOTestItemList GetTestItemByTestCode(string TestCode)
        {
            string spname = "";
            DataTableReader dr;
            var objBOList = new BOTestItemList();
            BOTestItem oBOTestItem = null;
            ParameterList objparameterList = new ParameterList();

            try
            {
                spname = "usp_MASTERS_GetTestItemByTestCode";
                objparameterList.Add(new SQLParameter("@TestCode", TestCode));
                dr = ExecuteQuery.ExecuteReader(spname, objparameterList);

                while (dr.Read())
                {
                    oBOTestItem = new BOTestItem();
                    // Same column set as the item loop in GetObject, read through a
                    // DataTableReader, so NULL in any converted column throws in the same way.
                    oBOTestItem.TestItemID = Convert.ToInt32(dr["TestItemID"]);
                    oBOTestItem.ItemID = Convert.ToInt32(dr["ItemID"]);
                    oBOTestItem.ItemOrder = Convert.ToInt32(dr["ItemOrder"]);
                    oBOTestItem.ISN = dr["ISN"].ToString();
                    oBOTestItem.ItemName = dr["ItemName"].ToString();
                    oBOTestItem.DefaultResult = dr["DefaultResult"].ToString();
                    oBOTestItem.Unit = dr["Unit"].ToString();
                    oBOTestItem.NormalRange = dr["NormalRange"].ToString();
                    oBOTestItem.NormalMale = dr["NormalMale"].ToString();
                    oBOTestItem.NormalFemale = dr["NormalFemale"].ToString();
                    oBOTestItem.NormalDay = dr["NormalDay"].ToString();
                    oBOTestItem.NormalQuater = dr["NormalQuater"].ToString();
                    oBOTestItem.Normal1 = dr["Normal1"].ToString();
                    oBOTestItem.Normal6 = dr["Normal6"].ToString();
                    oBOTestItem.Normal12 = dr["Normal12"].ToString();
                    oBOTestItem.FormatResult = dr["FormatResult"].ToString();
                    oBOTestItem.AlarmRange = dr["AlarmRange"].ToString();
                    oBOTestItem.Formula = dr["Formula"].ToString();
                    oBOTestItem.IsBold = Convert.ToBoolean(dr["IsBold"]);
                    oBOTestItem.IsItalic = Convert.ToBoolean(dr["IsItalic"]);
                    oBOTestItem.IsUnderLine = Convert.ToBoolean(dr["IsUnderLine"]);
                    oBOTestItem.IsHeading = Convert.ToBoolean(dr["IsHeading"]);
                    oBOTestItem.IsMethod = Convert.ToBoolean(dr["IsMethod"]);
                    oBOTestItem.DefaultResultRtf = dr["DefaultResultRtf"].ToString();
                    oBOTestItem.IsDescriptive = Convert.ToBoolean(dr["IsDescriptive"]);
                    oBOTestItem.IsFullLength = Convert.ToBoolean(dr["IsFullLength"]);
                    oBOTestItem.INTCode = dr["INTCode"].ToString();
                    oBOTestItem.IsHelp = Convert.ToBoolean(dr["IsHelp"]);
                    objBOList.Add(oBOTestItem);
                }
                dr.Close();

                return objBOList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the int in the TestCode column of the procedure's result; both the test ID and
        /// the code are sent to the procedure. With no rows the result is 0.
        /// </summary>
        public int CheckTestCodeExist(int TestID, string TestCode)
        {
            var spname = "";
            DataTableReader dr;
            ParameterList objparameterList = new ParameterList();
            try
            {
                int Exist = 0;
                spname = "[usp_MASTERS_CheckDuplicateTestCodeByID]";
                objparameterList.Add(new SQLParameter("@TestID", TestID));
                objparameterList.Add(new SQLParameter("@TestCode", TestCode));
                dr = ExecuteQuery.ExecuteReader(spname, objparameterList);
                // If several rows come back, each overwrites Exist, so the value from the last row
                // is returned. For example, rows 0 and 3 yield 3.
                while (dr.Read())
                {
                    Exist = Convert.ToInt32(dr["TestCode"]);
                }
                dr.Close();
                // The bracketed procedure name is passed as written.
                return Exist;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BOTest oBOTest)
        {
            var objTransactionQueryList = new TransactionQueryList();
            var objTransactionQueryItem = new TransactionQuery();
            // Result starts at -1 and is set to 0 once the header query is queued. Child queries
            // copy it into PrimaryKeyQueryIndex, which therefore names position 0 of the list, the
            // header insert.
            var Result = -1;
            try
            {
                objTransactionQueryItem = new TransactionQuery();
                // The header must stay the first entry in objTransactionQueryList. The child
                // queries point at index 0, and the return value is read from [0] after execution.
                objTransactionQueryItem.ProcedureName = "usp_MASTERS_InsertTest";
                // @TestID is sent as 0 for a new record. The returned ID is whatever this
                // parameter holds once ExecuteNonQuery finishes.
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestID", 0));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestCode", oBOTest.TestCode));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestInitial", oBOTest.TestInitial));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestName", oBOTest.TestName));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestGroupID", oBOTest.TestGroupID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@CompID", oBOTest.CompID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Analyzer", oBOTest.Analyzer));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Rate", oBOTest.Rate));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@RptDays", oBOTest.RptDays));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintSNo", oBOTest.PrintSNo));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintComment", oBOTest.PrintComment));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@SampleID", oBOTest.SampleID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@SampleDetail", oBOTest.SampleDetail));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintNewPage", oBOTest.PrintNewPage));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ShowInList", oBOTest.ShowInList));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestWorksheet", oBOTest.TestWorksheet));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestFor", oBOTest.TestFor));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ReportType", oBOTest.ReportType));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DueDays", oBOTest.DueDays));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsNabl", oBOTest.IsNabl));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsBlank", oBOTest.IsBlank));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsProfile", oBOTest.IsProfile));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHideLable", oBOTest.IsHideLable));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsOutsource", oBOTest.IsOutsource));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsLock", oBOTest.IsLock));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@LoginID", oBOTest.LoginID));
                // Marks @TestID as this query's key parameter; the child queries below refer back
                // to it by that name.
                objTransactionQueryItem.PrimaryKeyList.Add(new Key("@TestID"));
                objTransactionQueryList.Add(objTransactionQueryItem);
                Result = 0;
                // An empty or null TestItemList falls through to the profile branch. A test with
                // neither list inserts only the header row.
                if (oBOTest.TestItemList != null && oBOTest.TestItemList.Count > 0)
                {
                    for (var i = 0; i < oBOTest.TestItemList.Count; i++)
                    {
                        objTransactionQueryItem = new TransactionQuery();
                        objTransactionQueryItem.ProcedureName = "[usp_MASTERS_InsertTestItems]";
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestItemID", 0));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestID", 0));
                        // Each item's own @TestID is sent as 0 and paired with the header's
                        // @TestID through this ForeignKey entry. Together with
                        // PrimaryKeyQueryIndex, this is how the row is tied to the header inserted
                        // in the same batch.
                        objTransactionQueryItem.ForeignKeyList.Add(new ForeignKey("@TestID", "@TestID"));
                        // ItemID and ItemOrder both come from list position, not from the item
                        // objects. Three items are sent as ItemID/ItemOrder 1, 2 and 3, whatever
                        // ItemID values they carried.
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemID", i + 1));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemOrder", (i + 1)));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ISN", oBOTest.TestItemList[i].ISN));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemName", oBOTest.TestItemList[i].ItemName));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResult", oBOTest.TestItemList[i].DefaultResult));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResultRtf", oBOTest.TestItemList[i].DefaultResultRtf));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsDescriptive", oBOTest.TestItemList[i].IsDescriptive));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsFullLength", oBOTest.TestItemList[i].IsFullLength));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Unit", oBOTest.TestItemList[i].Unit));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalRange", oBOTest.TestItemList[i].NormalRange));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalMale", oBOTest.TestItemList[i].NormalMale));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalFemale", oBOTest.TestItemList[i].NormalFemale));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalDay", oBOTest.TestItemList[i].NormalDay));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalQuater", oBOTest.TestItemList[i].NormalQuater));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal1", oBOTest.TestItemList[i].Normal1));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal6", oBOTest.TestItemList[i].Normal6));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal12", oBOTest.TestItemList[i].Normal12));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@AlarmRange", oBOTest.TestItemList[i].AlarmRange));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Formula", oBOTest.TestItemList[i].Formula));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@FormatResult", oBOTest.TestItemList[i].FormatResult));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@INTCode", oBOTest.TestItemList[i].INTCode));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHelp", oBOTest.TestItemList[i].IsHelp));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsBold", oBOTest.TestItemList[i].IsBold));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsMethod", oBOTest.TestItemList[i].IsMethod));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsItalic", oBOTest.TestItemList[i].IsItalic));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHeading", oBOTest.TestItemList[i].IsHeading));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsUnderLine", oBOTest.TestItemList[i].IsUnderLine));
                        // Result is 0 here, the index of the header query in the list.
                        objTransactionQueryItem.PrimaryKeyQueryIndex = Result;
                        objTransactionQueryList.Add(objTransactionQueryItem);
                    }
                }
                else if (oBOTest.ProfileItemList != null && oBOTest.ProfileItemList.Count > 0)
                {
                    // Joins the positive member IDs with commas. For members with IDs 12, 0 and 7,
                    // TestIDList is "12,7". TrimEnd removes any trailing commas from the joined
                    // text.
                    var TestIDList = string.Join(",", oBOTest.ProfileItemList.Where(c => c.ProfileTestID > 0).Select(p => p.ProfileTestID).ToList()).TrimEnd(',');
                    // Keeps every member whose TestCode is not the empty string. The filter
                    // differs from the ID filter above, so for members (12,"A"), (0,"B"), (7,"C")
                    // TestList is "A,B,C" while TestIDList is "12,7".
                    var TestList = string.Join(",", oBOTest.ProfileItemList.Where(c => c.TestCode != "").Select(c => c.TestCode).ToList()).TrimEnd(',');
                    // Both strings are built before this removal, so TestList still holds codes of
                    // members dropped here. RemoveAll also changes the caller's ProfileItemList,
                    // which keeps only members with a positive ProfileTestID after Add returns.
                    oBOTest.ProfileItemList.RemoveAll(li => li.ProfileTestID <= 0);
                    for (var i = 0; i < oBOTest.ProfileItemList.Count; i++)
                    {
                        if (oBOTest.ProfileItemList[i].ProfileTestID > 0)
                        {
                            objTransactionQueryItem = new TransactionQuery();
                            objTransactionQueryItem.ProcedureName = "[usp_MASTERS_InsertProfileItems]";
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileID", 0));
                            // @ProfileID is sent as 0 and paired with the header query's @TestID,
                            // so each member row refers to the test inserted first in the batch.
                            objTransactionQueryItem.ForeignKeyList.Add(new ForeignKey("@ProfileID", "@TestID"));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileTestID", oBOTest.ProfileItemList[i].ProfileTestID));
                            // Order is taken from position after removal, so orders run 1..n
                            // without gaps. In the example above, 12 gets 1 and 7 gets 2.
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileItemOrder", (i + 1)));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestIDList", TestIDList));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestList", TestList));
                            objTransactionQueryItem.PrimaryKeyQueryIndex = Result;
                            objTransactionQueryList.Add(objTransactionQueryItem);

                        }
                    }
                }
                // Every queued procedure is passed in one call, header first. The ID read below
                // depends on this call having finished.
                ExecuteQuery.ExecuteNonQuery(objTransactionQueryList);

                // Reads the key back from the header query's own parameter collection. If the
                // parameter were never written back, this would return the 0 sent in.
                var TestID = Convert.ToInt32(objTransactionQueryList[0].SQLParameters.GetParameterByName("@TestID").ParameterValue);
                return TestID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates an existing test by its TestID and queues its child rows in one batch, then
        /// returns oBOTest.TestID. No key is registered on the header here, because every child
        /// query receives the known TestID directly.
        /// </summary>
        public int Update(BOTest oBOTest)
        {
            var objTransactionQueryList = new TransactionQueryList();
            try
            {
                var objTransactionQueryItem = new TransactionQuery();
                objTransactionQueryItem.ProcedureName = "usp_MASTERS_UpdateTest";
                // The header carries the real TestID, unlike Add, which sends 0.
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestID", oBOTest.TestID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestCode", oBOTest.TestCode));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestInitial", oBOTest.TestInitial));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestName", oBOTest.TestName));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestGroupID", oBOTest.TestGroupID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@CompID", oBOTest.CompID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Analyzer", oBOTest.Analyzer));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Rate", oBOTest.Rate));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@RptDays", oBOTest.RptDays));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintSNo", oBOTest.PrintSNo));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintComment", oBOTest.PrintComment));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@SampleID", oBOTest.SampleID));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@SampleDetail", oBOTest.SampleDetail));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@PrintNewPage", oBOTest.PrintNewPage));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ShowInList", oBOTest.ShowInList));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestWorksheet", oBOTest.TestWorksheet));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestFor", oBOTest.TestFor));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ReportType", oBOTest.ReportType));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DueDays", oBOTest.DueDays));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsNabl", oBOTest.IsNabl));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsBlank", oBOTest.IsBlank));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsProfile", oBOTest.IsProfile));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHideLable", oBOTest.IsHideLable));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsOutsource", oBOTest.IsOutsource));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsLock", oBOTest.IsLock));
                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@LoginID", oBOTest.LoginID));
                // The header update is queued first; child queries follow in list order.
                objTransactionQueryList.Add(objTransactionQueryItem);
                // As in Add, a non-empty TestItemList wins and the profile branch is used only
                // when it is null or empty.
                if (oBOTest.TestItemList != null && oBOTest.TestItemList.Count > 0)
                {
                    int ItemID = 0;
                    // Requires HttpContext.Current, so this branch only runs inside an ASP.NET
                    // request with session state. Outside one it throws NullReferenceException.
                    HttpContext.Current.Session["Comment"] = null;
                    for (var i = 0; i < oBOTest.TestItemList.Count; i++)
                    {
                        // An item whose DefaultResult is exactly "{Comment}" is sent as a blank,
                        // non-descriptive item. Its rich text moves to the session and is written
                        // onto the last item instead. If several items match, the text of the last
                        // match wins. DefaultResultRtf must not be null here, since ToString is
                        // called on it.
                        if (oBOTest.TestItemList[i].DefaultResult == "{Comment}")
                        {
                            // Session["Comment"] is written only when such an item is present;
                            // it is cleared before the loop, so another test's comment is not reused.
                            HttpContext.Current.Session["Comment"] = oBOTest.TestItemList[i].DefaultResultRtf.ToString();
                            // These assignments change the caller's BOTestItem objects, not just
                            // the parameters sent. After Update the comment item reads back as
                            // blank in memory.
                            oBOTest.TestItemList[i].DefaultResult = "";
                            oBOTest.TestItemList[i].DefaultResultRtf = "";
                            oBOTest.TestItemList[i].IsDescriptive = false;
                        }
                        objTransactionQueryItem = new TransactionQuery();
                        // A positive TestItemID marks an existing row, which is updated and keeps
                        // its ItemID. Anything else is inserted with ItemID 0.
                        if (oBOTest.TestItemList[i].TestItemID > 0)
                        {
                            objTransactionQueryItem.ProcedureName = "usp_MASTERS_UpdateTestItems";
                            ItemID = oBOTest.TestItemList[i].ItemID;
                        }
                        else
                        {
                            // ItemID must be reset on each insert pass; otherwise a new item would
                            // inherit the ItemID of the previous existing item.
                            ItemID = 0;
                            objTransactionQueryItem.ProcedureName = "usp_MASTERS_InsertTestItems";
                        }
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestItemID", oBOTest.TestItemList[i].TestItemID));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestID", oBOTest.TestID));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemID", ItemID));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemOrder", (i + 1)));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ISN", oBOTest.TestItemList[i].ISN));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ItemName", oBOTest.TestItemList[i].ItemName));
                        // Only the final item can receive the saved comment. For items [A,
                        // {Comment} with text X, B], A is sent as is, the middle item goes blank,
                        // and B is sent with "{Comment}", X and IsDescriptive 1.
                        if (i == oBOTest.TestItemList.Count - 1)
                        {
                            // The comment text replaces the last item's own DefaultResult and
                            // DefaultResultRtf in the parameters only. If the comment item is
                            // itself last, it was blanked above and gets its text back here.
                            if (HttpContext.Current.Session["Comment"] != null && HttpContext.Current.Session["Comment"].ToString() != "")
                            {
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResult", "{Comment}"));
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResultRtf", HttpContext.Current.Session["Comment"].ToString()));
                                // IsDescriptive is passed as the integer 1 here, while the other
                                // paths pass the item's bool value.
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsDescriptive", 1));
                            }
                            else
                            {
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResult", oBOTest.TestItemList[i].DefaultResult));
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResultRtf", oBOTest.TestItemList[i].DefaultResultRtf));
                                objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsDescriptive", oBOTest.TestItemList[i].IsDescriptive));
                            }
                        }
                        else
                        {
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResult", oBOTest.TestItemList[i].DefaultResult));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@DefaultResultRtf", oBOTest.TestItemList[i].DefaultResultRtf));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsDescriptive", oBOTest.TestItemList[i].IsDescriptive));
                        }
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsFullLength", oBOTest.TestItemList[i].IsFullLength));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Unit", oBOTest.TestItemList[i].Unit));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalRange", oBOTest.TestItemList[i].NormalRange));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalMale", oBOTest.TestItemList[i].NormalMale));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalFemale", oBOTest.TestItemList[i].NormalFemale));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalDay", oBOTest.TestItemList[i].NormalDay));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@NormalQuater", oBOTest.TestItemList[i].NormalQuater));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal1", oBOTest.TestItemList[i].Normal1));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal6", oBOTest.TestItemList[i].Normal6));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Normal12", oBOTest.TestItemList[i].Normal12));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@AlarmRange", oBOTest.TestItemList[i].AlarmRange));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@Formula", oBOTest.TestItemList[i].Formula));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@FormatResult", oBOTest.TestItemList[i].FormatResult));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@INTCode", oBOTest.TestItemList[i].INTCode));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHelp", oBOTest.TestItemList[i].IsHelp));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsBold", oBOTest.TestItemList[i].IsBold));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsMethod", oBOTest.TestItemList[i].IsMethod));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsItalic", oBOTest.TestItemList[i].IsItalic));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsHeading", oBOTest.TestItemList[i].IsHeading));
                        objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@IsUnderLine", oBOTest.TestItemList[i].IsUnderLine));
                        objTransactionQueryList.Add(objTransactionQueryItem);
                    }
                }
                else if (oBOTest.ProfileItemList != null && oBOTest.ProfileItemList.Count > 0)
                {
                    // Same join rules as in Add: positive IDs only for TestIDList, non-empty codes
                    // for TestList. Both are built before the removal below.
                    var TestIDList = string.Join(",", oBOTest.ProfileItemList.Where(c => c.ProfileTestID > 0).Select(p => p.ProfileTestID).ToList()).TrimEnd(',');
                    var TestList = string.Join(",", oBOTest.ProfileItemList.Where(c => c.TestCode != "").Select(c => c.TestCode).ToList()).TrimEnd(',');
                    objTransactionQueryItem = new TransactionQuery();
                    // All member rows of this profile are removed by a queued delete placed ahead
                    // of the inserts, so the batch replaces the whole member set rather than
                    // merging with it.
                    objTransactionQueryItem.ProcedureName = "[usp_MASTERS_DeleteProfileItem]";
                    objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileID", oBOTest.TestID));
                    objTransactionQueryList.Add(objTransactionQueryItem);

                    // Mutates the caller's list as in Add; members with ProfileTestID of 0 or less
                    // are neither stored nor kept in memory.
                    oBOTest.ProfileItemList.RemoveAll(li => li.ProfileTestID <= 0);
                    for (var i = 0; i < oBOTest.ProfileItemList.Count; i++)
                    {
                        if (oBOTest.ProfileItemList[i].ProfileTestID > 0)
                        {
                            objTransactionQueryItem = new TransactionQuery();
                            objTransactionQueryItem.ProcedureName = "[usp_MASTERS_InsertProfileItems]";
                            // The existing TestID is passed directly as @ProfileID, so no
                            // ForeignKey link to the header query is needed.
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileID", oBOTest.TestID));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileTestID", oBOTest.ProfileItemList[i].ProfileTestID));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@ProfileItemOrder", (i + 1)));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestIDList", TestIDList));
                            objTransactionQueryItem.SQLParameters.Add(new SQLParameter("@TestList", TestList));
                            objTransactionQueryList.Add(objTransactionQueryItem);

                        }
                    }
                }
                // Header update, item rows or profile delete-and-insert all go through this single
                // call, in the order queued.
                ExecuteQuery.ExecuteNonQuery(objTransactionQueryList);
                // The returned ID is the one the caller supplied, not a value read back from the
                // database.
                var TestID = Convert.ToInt32(oBOTest.TestID);
                return TestID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the test ID and the acting login to the delete procedure; nothing is returned and
        /// no child rows are queued here.
        /// </summary>
        public void Delete(int TestID, int LoginID)
        {
            string spname = "";
            ParameterList objparameterList = new ParameterList();
            try
            {
                spname = "usp_MASTERS_DeleteTest";
                objparameterList.Add(new SQLParameter("@TestID", TestID));
                objparameterList.Add(new SQLParameter("@LoginID", LoginID));
                // The third argument, 0, is passed unchanged to ExecuteQuery.ExecuteNonQuery.
                ExecuteQuery.ExecuteNonQuery(spname, objparameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the four values unchanged to one procedure. Work is sent as given and is not
        /// checked here.
        /// </summary>
        public void UpdateTestItem(int TestID, int ItemID, int LoginID, string Work)
        {
            string spname = "";
            ParameterList objparameterList = new ParameterList();

            try
            {
                spname = "usp_MASTERS_UpdateDeleteTestItem";
                objparameterList.Add(new SQLParameter("@TestID", TestID));
                objparameterList.Add(new SQLParameter("@ItemID", ItemID));
                objparameterList.Add(new SQLParameter("@LoginID", LoginID));
                // Work is sent as a string parameter; what each value does is decided by the
                // procedure.
                objparameterList.Add(new SQLParameter("@Work", Work));
                ExecuteQuery.ExecuteNonQuery(spname, objparameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the TestResultID of the last row the procedure returns for this test and item,
        /// or 0 when there are no rows.
        /// </summary>
        public int CheckTestItemExist(int TestID, int ItemID)
        {
            var spname = "";
            DataTableReader dr;
            ParameterList objparameterList = new ParameterList();
            try
            {
                int Result = 0;
                spname = "[usp_MASTERS_CheckTestItemExist]";
                objparameterList.Add(new SQLParameter("@TestID", TestID));
                objparameterList.Add(new SQLParameter("@ItemID", ItemID));
                dr = ExecuteQuery.ExecuteReader(spname, objparameterList);
                while (dr.Read())
                {
                    // Each row overwrites Result, so with rows 5 and 9 the method returns 9. A
                    // NULL TestResultID throws InvalidCastException.
                    Result = Convert.ToInt32(dr["TestResultID"]);
                }
                dr.Close();

                // Zero means the procedure returned no rows; any other value is taken from
                // TestResultID.
                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}

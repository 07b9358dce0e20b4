/*
 * Reads and writes lab test results, patient details and per-patient cell and bio readings through
 * stored procedures. Each method builds a fresh ParameterList of SQLParameter values and passes it
 * to ExecuteQuery. The result then becomes a business-object list built row by row, a raw
 * DataTable, or an int. Saving results with Add deletes the existing rows for the booking and test
 * group and then inserts one row per item, so a save replaces the whole set read by
 * GetTestResultItemList. The class has no fields, so calls share no state, and every catch block
 * rethrows the original exception with its stack trace intact.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;
namespace Masters.DataAccessLayer
{
    public class DLTestResult
    {
        /// <summary>
        /// Runs the booking/test-group result procedure and maps each row to one BOTestResultItem
        /// in row order. If the procedure returns no rows, the method returns an empty list.
        /// </summary>
        public BOTestResultItemList GetTestResultItemList(int BookingID, int TestGroupID)
        {
            string spName = "";


            DataTableReader dataReader;
            BOTestResultItemList oBList = new BOTestResultItemList();
            BOTestResultItem oBObj = null;

            ParameterList plist = new ParameterList();
            try
            {
                spName = "[usp_TRANSACTIONS_GetTestResultByBookingID]";
                plist.Add(new SQLParameter("@BookingID", (Object)BookingID));
                plist.Add(new SQLParameter("@TestGroupID", (Object)TestGroupID));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBObj = new BOTestResultItem();
                    // BookingID comes from the argument, not from the row, so every item carries
                    // the booking that was asked for.
                    oBObj.BookingID = BookingID;
                    oBObj.ProfileID = Convert.ToInt32(dataReader["ProfileID"]);
                    oBObj.TestID = Convert.ToInt32(dataReader["TestID"]);
                    oBObj.ItemID = Convert.ToInt32(dataReader["ItemID"]);
                    oBObj.ISN = dataReader["ISN"].ToString();
                    oBObj.ItemOrder = Convert.ToInt32(dataReader["ItemOrder"]);
                    oBObj.ItemName = dataReader["ItemName"].ToString();
                    oBObj.DefaultResult = dataReader["DefaultResult"].ToString();
                    oBObj.FormatResult = dataReader["FormatResult"].ToString();
                    oBObj.Formula = dataReader["Formula"].ToString();
                    // These flag columns go through Convert.ToInt16, so a bit value of true
                    // becomes 1 and false becomes 0. A DBNull here throws instead of defaulting.
                    oBObj.IsOk = Convert.ToInt16(dataReader["IsOk"]);
                    oBObj.IsPrint = Convert.ToInt16(dataReader["IsPrint"]);
                    oBObj.IsHelp = Convert.ToInt16(dataReader["IsHelp"]);
                    oBObj.IsDescriptive = Convert.ToInt16(dataReader["IsDescriptive"]);
                    oBObj.IsFullLength = Convert.ToInt16(dataReader["IsFullLength"]);
                    // Removes carriage returns, line feeds and tab characters, then the
                    // three-character text backslash-t-backslash, then trims the ends. For
                    // example, "a\t\b" written with literal backslashes becomes "ab". Add applies
                    // the same cleanup again before saving.
                    oBObj.DefaultResultRtf = dataReader["DefaultResultRtf"].ToString().Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\\t\\", "").Trim();
                    oBObj.Unit = dataReader["Unit"].ToString();
                    oBObj.NormalRange = dataReader["NormalRange"].ToString();
                    oBObj.IsFill = Convert.ToInt16(dataReader["IsFill"]);
                    oBObj.Flag = dataReader["Flag"].ToString();
                    oBObj.AlarmRange = dataReader["AlarmRange"].ToString();
                    // DBNull turns into an empty string through ToString, so a missing IsRecheck
                    // becomes false and converts to 0. Any other value is converted directly, so
                    // true gives 1.
                    oBObj.IsRecheck = Convert.ToInt16(dataReader["IsRecheck"].ToString() == "" ? (Object)false : dataReader["IsRecheck"]);
                    oBObj.Recheck = (dataReader["Recheck"].ToString() == null) ? "" : dataReader["Recheck"].ToString();
                    // Set when the item is descriptive or has help text. For example,
                    // IsDescriptive = 0 and IsHelp = 1 gives true.
                    oBObj.showImage = (oBObj.IsDescriptive == 1 || oBObj.IsHelp == 1) ? true : false;
                    oBList.Add(oBObj);
                }
                // The reader is closed before the list is returned; the other reader-based methods
                // here return without closing it.
                dataReader.Close();
                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the procedure's result table as is. Its column set is whatever the procedure
        /// selects for the booking.
        /// </summary>
        public DataTable GetPatientDetails(int BookingID)
        {
            string spName = "";
            DataTable dt = new DataTable();
            ParameterList plist = new ParameterList();
            try
            {
                spName = "usp_TRANSACTIONS_GetPatientDetailsByBookingID";
                plist.Add(new SQLParameter("@BookingID", (Object)BookingID));
                dt = ExecuteQuery.ExecuteDataTable(spName, plist);
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Replaces all stored results for one booking and test group with the items in the list,
        /// then returns the first item's BookingID. The list must contain at least one item,
        /// because index 0 supplies the BookingID for both the delete and the return value.
        /// </summary>
        public int Add(BOTestResultItemList oBObj, String ResultDate, string ResultTime,int LoginID,int TestGroupID)
        {
            ParameterList plist = new ParameterList();

            String spName = "";
            try
            {
                // A separate parameter list, so the delete's parameters never mix with the
                // per-item insert parameters.
                ParameterList tList = new ParameterList();
                tList.Add(new SQLParameter("@BookingID", (Object)oBObj[0].BookingID));
                tList.Add(new SQLParameter("@TestGroupID", (Object)TestGroupID));
                // Runs before any insert, so saving twice does not duplicate rows. Unlike Delete,
                // this call passes no @LoginID.
                ExecuteQuery.ExecuteNonQuery("usp_TRANSACTIONS_DeleteTestResultByBookingID", tList);

                foreach (BOTestResultItem gg in oBObj)
                {
                    // A new list for each item; reusing plist would pile up duplicate parameter
                    // names across iterations.
                    plist = new ParameterList();
                    spName = "usp_TRANSACTIONS_InsertTestResult";
                    plist.Add(new SQLParameter("@BookingID", (Object)gg.BookingID));
                    // ResultDate must be in exact day/month/four-digit-year form with slashes. For
                    // example, "05/03/2021" parses as 5 March 2021, while "5-3-2021" throws
                    // FormatException. Parsing happens inside the loop, once per item.
                    plist.Add(new SQLParameter("@ResultDate", (Object)DateTime.ParseExact(ResultDate, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                    plist.Add(new SQLParameter("@ResultTime", (Object)ResultTime));
                    plist.Add(new SQLParameter("@ProfileID", (Object)gg.ProfileID));
                    plist.Add(new SQLParameter("@TestID", (Object)gg.TestID));
                    plist.Add(new SQLParameter("@ItemID", (Object)gg.ItemID));
                    plist.Add(new SQLParameter("@TestResult", (Object)gg.DefaultResult));
                    // Only the three placeholder result tokens carry a rich-text description.
                    // Every other result sends an empty @TestResultDesc, so any RTF on those items
                    // is not saved.
                    if (gg.DefaultResult == "{Help}" || gg.DefaultResult == "{Insert}" || gg.DefaultResult == "{Comment}")
                        plist.Add(new SQLParameter("@TestResultDesc", (Object)gg.DefaultResultRtf.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\\t\\", "").Trim()));
                    else
                        plist.Add(new SQLParameter("@TestResultDesc", (Object)""));
                    plist.Add(new SQLParameter("@Flag", (Object)gg.Flag));
                    plist.Add(new SQLParameter("@IsFullLength", (Object)gg.IsFullLength));
                    plist.Add(new SQLParameter("@NormalRange", (Object)gg.NormalRange));
                    plist.Add(new SQLParameter("@IsOk", (Object)gg.IsOk));
                    plist.Add(new SQLParameter("@IsFill", (Object)gg.IsFill));
                    plist.Add(new SQLParameter("@IsPrint", (Object)gg.IsPrint));
                    // GetTestResultItemList never sets ValidateDocID, so its value depends
                    // entirely on what the caller put into the item.
                    plist.Add(new SQLParameter("@ValidateDocID", (Object)gg.ValidateDocID));
                    plist.Add(new SQLParameter("@LoginID", (Object)LoginID));
                    plist.Add(new SQLParameter("@IsRecheck", (Object)gg.IsRecheck));
                    plist.Add(new SQLParameter("@Recheck", (Object)gg.Recheck));
                    ExecuteQuery.ExecuteNonQuery(spName, plist);
                }

                return oBObj[0].BookingID;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the same delete procedure that Add runs first, and also passes the acting LoginID.
        /// </summary>
        public void Delete(int BookingID, int TestGroupID, int LoginID)
        {
            try
            {
                ParameterList plist = new ParameterList();
                plist.Add(new SQLParameter("@BookingID", (Object)BookingID));
                plist.Add(new SQLParameter("@TestGroupID", (Object)TestGroupID));
                plist.Add(new SQLParameter("@LoginID", (Object)LoginID));
                ExecuteQuery.ExecuteNonQuery("usp_TRANSACTIONS_DeleteTestResultByBookingID", plist);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the date as an unparsed string, leaving its interpretation to the procedure. The
        /// method returns 1 whenever the procedure completes; any failure surfaces as the rethrown
        /// exception, never as a different return value.
        /// </summary>
        public int UpdateCellData(string INFID,string Dated, string CellType)
        {
            ParameterList plist = new ParameterList();
            String spName = "";
            try
            {
                spName = "usp_TRANSACTIONS_UpdatePatientCellData";

                plist.Add(new SQLParameter("@INFID", (Object)INFID));
                plist.Add(new SQLParameter("@Dated", (Object)Dated));
                plist.Add(new SQLParameter("@CellType", (Object)CellType));
                ExecuteQuery.ExecuteNonQuery(spName, plist);
                return 1;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes INFID, cell type, capture flag and sample date straight through. SampleDate stays
        /// a string and is not validated here.
        /// </summary>
        public DataTable GetINTDetails(String INFID, string CellType,int IsCapture,string SampleDate)
        {
            string spName = "";
            DataTable dt = new DataTable();
            ParameterList plist = new ParameterList();
            try
            {
                spName = "usp_TRANSACTIONS_GetINFDetailsByID";
                plist.Add(new SQLParameter("@INFID", (Object)INFID));
                plist.Add(new SQLParameter("@CellType", (Object)CellType));
                plist.Add(new SQLParameter("@IsCapture", (Object)IsCapture));
                plist.Add(new SQLParameter("@SampleDate", (Object)SampleDate));
                dt = ExecuteQuery.ExecuteDataTable(spName, plist);
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Lists the cell-data entries that match the cell type, capture flag, sample date and
        /// INFID, one BOCellData per row.
        /// </summary>
        public BOCellDataList GetCellDataList(string CellType, int IsCapture, string SampleDate,string InfID)
        {
            string spName = "";


            DataTableReader dataReader;
            BOCellDataList oBList = new BOCellDataList();
            BOCellData oBObj = null;
 
            try
            {
                ParameterList plist = new ParameterList();
                spName = "usp_TRANSACTIONS_GetCellDataList";
                plist.Add(new SQLParameter("@CellType", (Object)CellType));
                plist.Add(new SQLParameter("@IsCapture", (Object)IsCapture));
                plist.Add(new SQLParameter("@SampleDate", (Object)SampleDate));
                plist.Add(new SQLParameter("@InfID", (Object)InfID));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBObj = new BOCellData();
                    oBObj.PatientCellDataID = Convert.ToInt32(dataReader["PatientCellDataID"]);
                    // The row column is named InfID, while the parameter in GetINTDetails is
                    // @INFID.
                    oBObj.INFID = dataReader["InfID"].ToString();
                    // Dated becomes a day-abbreviated-month-year string and Times a 24-hour
                    // hour:minute string. Both are formatted without a culture argument, so the
                    // month abbreviation follows the current thread culture. A DBNull in either
                    // column throws.
                    oBObj.Dated = Convert.ToDateTime(dataReader["Dated"]).ToString("dd-MMM-yyyy");
                    oBObj.Times = Convert.ToDateTime(dataReader["Times"]).ToString("HH:mm");
                    oBList.Add(oBObj);
                }
                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the test/value pairs for one PatientCellDataID, typically an ID taken from a
        /// GetCellDataList entry.
        /// </summary>
        public BOCellDataDetList GetCellDataDetList(int PatientCellDataID)
        {
            string spName = "";


            DataTableReader dataReader;
            BOCellDataDetList oBList = new BOCellDataDetList();
            BOCellDataDet oBObj = null;

            try
            {
                ParameterList plist = new ParameterList();
                spName = "usp_TRANSACTIONS_GetCellDataDetailsByID";
                plist.Add(new SQLParameter("@PatientCellDataID", (Object)PatientCellDataID));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBObj = new BOCellDataDet();
                    oBObj.Test = dataReader["Test"].ToString();
                    // The source column is spelled Valuee; renaming it in the procedure would make
                    // this indexer throw.
                    oBObj.Values = dataReader["Valuee"].ToString();
                    oBList.Add(oBObj);
                }
                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like GetINTDetails, but with no cell type, returning the bio-data table for the INFID,
        /// capture flag and sample date.
        /// </summary>
        public DataTable GetBIOCellData(String INFID, int IsCapture, string SampleDate)
        {
            string spName = "";
            DataTable dt = new DataTable();
            ParameterList plist = new ParameterList();
            try
            {
                spName = "usp_TRANSACTIONS_GetBioCellDataByID";
                plist.Add(new SQLParameter("@INFID", (Object)INFID));
                plist.Add(new SQLParameter("@IsCapture", (Object)IsCapture));
                plist.Add(new SQLParameter("@SampleDate", (Object)SampleDate));
                dt = ExecuteQuery.ExecuteDataTable(spName, plist);
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Only InfID is read from each row, so each BOBioData in the list carries just that
        /// identifier.
        /// </summary>
        public BOBioDataList GetBioDataList(int IsCapture, string SampleDate, string InfID)
        {
            string spName = "";


            DataTableReader dataReader;
            BOBioDataList oBList = new BOBioDataList();
            BOBioData oBObj = null;

            try
            {
                ParameterList plist = new ParameterList();
                spName = "usp_TRANSACTIONS_GetBioDataList";
                plist.Add(new SQLParameter("@IsCapture", (Object)IsCapture));
                plist.Add(new SQLParameter("@SampleDate", (Object)SampleDate));
                plist.Add(new SQLParameter("@InfID", (Object)InfID));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBObj = new BOBioData();
                    oBObj.INFID = dataReader["InfID"].ToString();
                    oBList.Add(oBObj);
                }
                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors GetCellDataDetList but is keyed by INFID, capture flag and sample date rather
        /// than by a numeric detail ID.
        /// </summary>
        public BOBioDataDetList GetBioDataDetList(String INFID, int IsCapture,string SampleDate)
        {
            string spName = "";


            DataTableReader dataReader;
            BOBioDataDetList oBList = new BOBioDataDetList();
            BOBioDataDet oBObj = null;

            try
            {
                ParameterList plist = new ParameterList();
                spName = "usp_TRANSACTIONS_GetBioDataDetailsByID";
                plist.Add(new SQLParameter("@INFID", (Object)INFID));
                plist.Add(new SQLParameter("@IsCapture", (Object)IsCapture));
                plist.Add(new SQLParameter("@SampleDate", (Object)SampleDate));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBObj = new BOBioDataDet();
                    oBObj.Test = dataReader["Test"].ToString();
                    // Reads the same Valuee column spelling as the cell-detail method.
                    oBObj.Values = dataReader["Valuee"].ToString();
                    oBList.Add(oBObj);
                }
                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like UpdateCellData without a cell type: it returns 1 whenever the procedure completes
        /// and rethrows any failure.
        /// </summary>
        public int UpdateBioData(string INFID, string Dated)
        {
            ParameterList plist = new ParameterList();
            String spName = "";
            try
            {
                spName = "usp_TRANSACTIONS_UpdatePatientBioData";
                
                plist.Add(new SQLParameter("@INFID", (Object)INFID));
                plist.Add(new SQLParameter("@Dated", (Object)Dated));
                
                ExecuteQuery.ExecuteNonQuery(spName, plist);
                return 1;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

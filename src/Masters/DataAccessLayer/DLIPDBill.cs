/*
 * Reads and writes inpatient (IPD) bill data by sending named query keys with parameter lists to
 * DatabaseHelper.ExecuteQuery, then turning the rows it gets back into business objects or handing
 * back raw DataTables. Each method builds its own ParameterList and keeps nothing between calls,
 * so the methods can be called in any order. Dates travel as "dd/MM/yyyy" strings. The write paths
 * parse them with ParseExact under the invariant culture before sending them, and most read paths
 * format DateTime columns back into that pattern. Add returns the new bill id through an
 * InputOutput parameter, while Update just returns the id it was given. Every catch block
 * rethrows, so any conversion or database exception reaches the caller unchanged.
 */
using Masters.BusinessObjects;
using System;
using System.Collections.Generic;
using Database.DatabaseHelper;
using Database.Common;
using System.Data;
using System.Globalization;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// The class declares no fields, so any instance can serve any call and concurrent calls share
    /// no state inside this class.
    /// </summary>
    public class DLIPDBill
    {
        /// <summary>
        /// Builds one BOIPD per row returned by the active-IPD query for the given session, filling
        /// only the list-view fields. An empty result gives an empty list, never null, because the
        /// list is created before the query runs.
        /// </summary>
        public List<BOIPD> GetActiveIPDList(int SessionID)
        {
            string key = "";
            DataTableReader dr;
            List<BOIPD> objList = new List<BOIPD>();
            BOIPD o = null;
            try
            {
                key = "IPDBILL_GetActiveIPDList";
                ParameterList parameterList = new ParameterList();
                parameterList.Add(new SQLParameter("@SessionID", SessionID));
                // The reader is consumed forward-only in the loop below, so each row is mapped as
                // soon as it is read.
                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                while (dr.Read())
                {
                    o = new BOIPD();
                    o.IPDID = Convert.ToInt32(dr["IPDID"]);
                    o.IPDNo = dr["IPDNo"].ToString();
                    // The stored date is converted to DateTime and reformatted day-first, so the
                    // fifth day of the third month prints as "05/03/" followed by the four-digit
                    // year, whatever the process culture is.
                    o.IPDDate = Convert.ToDateTime(dr["IPDDate"]).ToString("dd/MM/yyyy");
                    o.PRN = dr["PRN"].ToString();
                    o.Patient = dr["PatientName"].ToString();
                    o.Room = dr["Room"].ToString();
                    o.DoctorName = dr["DoctorName"].ToString();
                    o.Area = dr["Area"].ToString();
                    o.Mobile1 = dr["Mobile1"].ToString();
                    // DoctorID passes through ToString first, so a DBNull becomes "" and
                    // Convert.ToInt32 throws FormatException instead of InvalidCastException. A
                    // numeric value such as 12 converts normally.
                    o.DoctorID = Convert.ToInt32(dr["DoctorID"].ToString());
                    objList.Add(o);
                }
                dr.Close();

                return objList;

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace. The catch has no effect other than
                // making the rethrow explicit.
                throw;
            }
        }
        /// <summary>
        /// Returns the IPD detail query's result as a raw DataTable. The columns come from the
        /// query itself, so callers must read them by name and must handle a table with zero rows
        /// when the id matches nothing.
        /// </summary>
        public DataTable GetIPDDetailsByID(int IPDID)
        {
            string key = "";
            DataTable dtbl;
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "IPDBILL_GetIPDByID";
                parameterList.Add(new SQLParameter("@IPDID", IPDID));
                dtbl = DatabaseHelper.ExecuteQuery.ExecuteDataTable(key, parameterList);
                return dtbl;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Works the same way as GetIPDDetailsByID but with the amount-details key. The table is
        /// passed through without mapping, so column names and types are whatever the query
        /// returns.
        /// </summary>
        public DataTable GetAmountDetailsByID(int IPDID)
        {
            string key = "";
            DataTable dtbl;
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "IPDBILL_GetAmountDetailsByID";
                parameterList.Add(new SQLParameter("@IPDID", IPDID));
                dtbl = DatabaseHelper.ExecuteQuery.ExecuteDataTable(key, parameterList);
                return dtbl;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Expects a result with at least two tables: table 0 holds receipts and table 1 holds
        /// refunds. Both lists are always assigned, possibly empty. A result with only one table
        /// makes Tables[1] throw.
        /// </summary>
        public BOIPDBill_Receipt_Refund GetRefundReceiptListByID(int IPDID)
        {
            string key = "";
            DataSet dtbl;
            ParameterList parameterList = new ParameterList();
            BOIPDBill_Receipt_Refund objR = new BOIPDBill_Receipt_Refund();
            BOIPDBillReceipt o;
            BOIPDBillRefund oR;
            List<BOIPDBillReceipt> objList = new List<BOIPDBillReceipt>();
            List<BOIPDBillRefund> objListR = new List<BOIPDBillRefund>();
            try
            {
                key = "IPDBILL_GetReceiptandRefundList";
                parameterList.Add(new SQLParameter("@IPDID", IPDID));
                dtbl = DatabaseHelper.ExecuteQuery.ExecuteDataSet(key, parameterList);
                for (int i = 0; i < dtbl.Tables[0].Rows.Count; i++)
                {
                    o = new BOIPDBillReceipt();
                    // The id goes through ToString before conversion, so a DBNull becomes "" and
                    // fails with FormatException.
                    o.ID = Convert.ToInt32(dtbl.Tables[0].Rows[i]["ReceiptID"].ToString());
                    // Type is set from the table the row came from, not from any column, so
                    // receipts and refunds can be told apart once they are shown together.
                    o.Type = "Receipt";
                    o.RefNo = dtbl.Tables[0].Rows[i]["RefNo"].ToString();
                    // Dated is kept as the column value's plain ToString, so its text follows the
                    // process culture and may include a time part, unlike the fixed "dd/MM/yyyy"
                    // used in GetActiveIPDList.
                    o.Dated = dtbl.Tables[0].Rows[i]["Dated"].ToString();
                    o.Paymode = dtbl.Tables[0].Rows[i]["PayMode"].ToString();
                    // Amount is turned into text and parsed back under the same current culture,
                    // so the decimal separator matches on both sides of the round trip.
                    o.Amount = Convert.ToDouble(dtbl.Tables[0].Rows[i]["Amount"].ToString());
                    objList.Add(o);
                }
                for (int i = 0; i < dtbl.Tables[1].Rows.Count; i++)
                {
                    oR = new BOIPDBillRefund();
                    oR.ID = Convert.ToInt32(dtbl.Tables[1].Rows[i]["RefundID"].ToString());
                    oR.Type = "Refund";
                    oR.RefNo = dtbl.Tables[1].Rows[i]["RefNo"].ToString();
                    oR.Dated = dtbl.Tables[1].Rows[i]["Dated"].ToString();
                    oR.Paymode = dtbl.Tables[1].Rows[i]["PayMode"].ToString();
                    oR.Amount = Convert.ToDouble(dtbl.Tables[1].Rows[i]["Amount"].ToString());
                    objListR.Add(oR);
                }
                objR.ReceiptList = objList;
                objR.RefundList = objListR;
                return objR;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(BOIPDBill oBObj)
        {
            ParameterList parameterList = new ParameterList();
            string key = "";

            try
            {


                key = "IPDBILL_InsertBill";
                parameterList.Add(new SQLParameter("@BillID", oBObj.BillID));
                // Index 0 is @BillID only because it is added first. The return statement below
                // reads the same index, so reordering these Adds would return the wrong
                // parameter's value.
                parameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                parameterList.Add(new SQLParameter("@BillTypeID", oBObj.BillTypeID));
                parameterList.Add(new SQLParameter("@BillNo", oBObj.BillNo));
                parameterList.Add(new SQLParameter("@BillKey", oBObj.BillKey));
                parameterList.Add(new SQLParameter("@EntryMode", oBObj.EntryMode));
                parameterList.Add(new SQLParameter("@DeptID", oBObj.DeptID));
                // ParseExact requires exactly two-digit day, two-digit month and four-digit year.
                // A value like "5/3/" plus a year throws FormatException here, before the database
                // is called, so nothing is written.
                parameterList.Add(new SQLParameter("@BillDate", DateTime.ParseExact(oBObj.BillDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                parameterList.Add(new SQLParameter("@BillTime", oBObj.BillTime));
                parameterList.Add(new SQLParameter("@RefID", oBObj.RefID));
                parameterList.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                parameterList.Add(new SQLParameter("@TotalAmount", oBObj.TotalAmount));
                parameterList.Add(new SQLParameter("@DisByID", oBObj.DisByID));
                parameterList.Add(new SQLParameter("@DisPer", oBObj.DisPer));
                parameterList.Add(new SQLParameter("@DisAmt", oBObj.DisAmt));
                parameterList.Add(new SQLParameter("@ExtraByID", oBObj.ExtraByID));
                parameterList.Add(new SQLParameter("@ExtraAmt", oBObj.ExtraAmt));
                parameterList.Add(new SQLParameter("@NetAmount", oBObj.NetAmount));
                parameterList.Add(new SQLParameter("@DiscountedAmt", oBObj.DiscountedAmt));
                parameterList.Add(new SQLParameter("@AdvAmount", oBObj.AdvAmount));
                parameterList.Add(new SQLParameter("@RefundedAmount", oBObj.RefundedAmount));
                parameterList.Add(new SQLParameter("@FinalAmount", oBObj.FinalAmount));
                parameterList.Add(new SQLParameter("@DOD", oBObj.DOD));
                parameterList.Add(new SQLParameter("@TOD", oBObj.TOD));
                parameterList.Add(new SQLParameter("@DischargeStatus", oBObj.DischargeStatus));
                parameterList.Add(new SQLParameter("@IsAcc", oBObj.IsAcc));
                parameterList.Add(new SQLParameter("@AccId", oBObj.AccID));
                parameterList.Add(new SQLParameter("@IsPost", oBObj.IsPost));
                parameterList.Add(new SQLParameter("@IsSentToDD", oBObj.IsSentToDD));
                parameterList.Add(new SQLParameter("@IsOpening", oBObj.IsOpening));
                parameterList.Add(new SQLParameter("@ShowReceipt", oBObj.ShowReceipt));
                parameterList.Add(new SQLParameter("@ApprovedAmt", oBObj.ApprovedAmt));
                parameterList.Add(new SQLParameter("@SessionID", oBObj.SessionID));
                parameterList.Add(new SQLParameter("@IsPrint", oBObj.IsPrint));
                parameterList.Add(new SQLParameter("@IsLock", oBObj.IsLock));
                parameterList.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
                // The result is whatever the helper left in ParameterValue for the InputOutput
                // parameter after execution, converted to int.
                return Convert.ToInt32(parameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Sends only the amount, discount, discharge-time, print and login fields together with
        /// BillID, so bill number, date, department, reference and panel cannot be changed through
        /// this method.
        /// </summary>
        public int Update(BOIPDBill oBObj)
        {
            ParameterList parameterList = new ParameterList();
            string key = "";
            try
            {
                key = "IPDBILL_UpdateBill";
                parameterList.Add(new SQLParameter("@BillID", oBObj.BillID));
                parameterList.Add(new SQLParameter("@BillTime", oBObj.BillTime));
                parameterList.Add(new SQLParameter("@TotalAmount", oBObj.TotalAmount));
                parameterList.Add(new SQLParameter("@DisByID", oBObj.DisByID));
                parameterList.Add(new SQLParameter("@DisPer", oBObj.DisPer));
                parameterList.Add(new SQLParameter("@DisAmt", oBObj.DisAmt));
                parameterList.Add(new SQLParameter("@ExtraByID", oBObj.ExtraByID));
                parameterList.Add(new SQLParameter("@ExtraAmt", oBObj.ExtraAmt));
                parameterList.Add(new SQLParameter("@NetAmount", oBObj.NetAmount));
                parameterList.Add(new SQLParameter("@DiscountedAmt", oBObj.DiscountedAmt));
                parameterList.Add(new SQLParameter("@AdvAmount", oBObj.AdvAmount));
                parameterList.Add(new SQLParameter("@RefundedAmount", oBObj.RefundedAmount));
                parameterList.Add(new SQLParameter("@FinalAmount", oBObj.FinalAmount));
                parameterList.Add(new SQLParameter("@TOD", oBObj.TOD));
                parameterList.Add(new SQLParameter("@DischargeStatus", oBObj.DischargeStatus));
                parameterList.Add(new SQLParameter("@IsPrint", oBObj.IsPrint));
                parameterList.Add(new SQLParameter("@LoginID", oBObj.LoginID));

                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
                // Returns the caller's BillID without checking rows affected, so an id that
                // matches no row still comes back as if the update succeeded.
                return oBObj.BillID;
            }
            catch (Exception)
            {
                throw;
            }

        }

         /// <summary>
         /// Lists bills whose dates fall between FromDate and ToDate for a session. Both bounds
         /// must be exact "dd/MM/yyyy" strings, and an invalid one throws FormatException before
         /// any query runs. Whether the range includes its ends is up to the query.
         /// </summary>
         public List<BOIPDBill> GetBillList(string FromDate, string ToDate, int SessionID)
         {
             string key = "";
             DataTableReader dr;
             List<BOIPDBill> objList = new List<BOIPDBill>();
             BOIPDBill o = null;
             try
             {
                 key = "IPDBILL_GetBillList";
                 ParameterList parameterList = new ParameterList();
                 parameterList.Add(new SQLParameter("@FromDate", DateTime.ParseExact(FromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                 parameterList.Add(new SQLParameter("@ToDate", DateTime.ParseExact(ToDate, "dd/MM/yyyy", CultureInfo.InvariantCulture)));
                 parameterList.Add(new SQLParameter("@SessionID", SessionID));
                 dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                 while (dr.Read())
                 {
                     o = new BOIPDBill();
                     o.BillID = Convert.ToInt32(dr["BillID"]);
                     o.BillNo = dr["BillNo"].ToString();
                     // The date is turned into text under the current culture, parsed back under
                     // the same culture, and then reformatted day-first, so the output pattern is
                     // fixed even though the stored type is not assumed.
                     o.BillDate = Convert.ToDateTime(dr["BillDate"].ToString()).ToString("dd/MM/yyyy");
                     // RefID is converted straight from the object, so a DBNull throws
                     // InvalidCastException and the whole list fails.
                     o.RefID = Convert.ToInt32(dr["RefID"]);
                     o.IPDNo = dr["IPDNo"].ToString();
                     o.Patient = dr["PatientName"].ToString();
                     o.AgeSex = dr["AgeSex"].ToString();
                     o.DoctorName = dr["DoctorName"].ToString();
                     o.Room = dr["Room"].ToString();
                     objList.Add(o);
                 }
                 dr.Close();

                 return objList;

             }
             catch (Exception)
             {
                 throw;
             }

         }
         /// <summary>
         /// Loads a full bill view from one dataset of at least three tables: table 0 is the bill
         /// header, table 1 the admission details, and table 2 the charge lines. Each part is
         /// filled only when its table has rows, and tables 0 and 1 contribute only their first
         /// row. Parts with no rows are left unassigned by this method.
         /// </summary>
         public BOIPDBillObject GetObject(int BillID, string IDName)
         {
             BOIPDBillObject objBillObject = new BOIPDBillObject();

             string key;
             DataSet ds;

             ParameterList parameterList = new ParameterList();
             BOPatientCharges oPCharge;
             try
             {
                 key = "IPDBILL_GetBillDetails";
                 parameterList.Add(new SQLParameter("@BillID", BillID));
                 parameterList.Add(new SQLParameter("@IDName", IDName));
                 ds = DatabaseHelper.ExecuteQuery.ExecuteDataSet(key, parameterList);
                 if (ds.Tables[0].Rows.Count > 0)
                 {
                     objBillObject.BOIPDBill = new BOIPDBill();
                     objBillObject.BOIPDBill.BillID = Convert.ToInt32(ds.Tables[0].Rows[0]["BillID"]);
                     objBillObject.BOIPDBill.BillTypeID = Convert.ToInt32(ds.Tables[0].Rows[0]["BillTypeID"]);
                     objBillObject.BOIPDBill.BillNo = ds.Tables[0].Rows[0]["BillNo"].ToString();
                     objBillObject.BOIPDBill.BillKey = Convert.ToInt32(ds.Tables[0].Rows[0]["BillKey"]);
                     objBillObject.BOIPDBill.EntryMode = ds.Tables[0].Rows[0]["EntryMode"].ToString();
                     objBillObject.BOIPDBill.DeptID = Convert.ToInt32(ds.Tables[0].Rows[0]["DeptID"]);
                     // A date that formats to the placeholder literal compared here comes back as
                     // an empty string, and any other date comes back as "dd/MM/yyyy". The column
                     // is converted twice, once to test and once to produce the result.
                     objBillObject.BOIPDBill.BillDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["BillDate"]).ToString("dd/MM/yyyy") == "01/01/1900" ? "" : Convert.ToDateTime(ds.Tables[0].Rows[0]["BillDate"]).ToString("dd/MM/yyyy");
                     objBillObject.BOIPDBill.BillTime = ds.Tables[0].Rows[0]["BillTime"].ToString();
                     objBillObject.BOIPDBill.RefID = Convert.ToInt32(ds.Tables[0].Rows[0]["RefID"]);
                     objBillObject.BOIPDBill.PanelID = Convert.ToInt32(ds.Tables[0].Rows[0]["PanelID"]);
                     objBillObject.BOIPDBill.TotalAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["TotalAmount"]);
                     objBillObject.BOIPDBill.DisByID = Convert.ToInt32(ds.Tables[0].Rows[0]["DisByID"]);
                     objBillObject.BOIPDBill.DisPer = Convert.ToDouble(ds.Tables[0].Rows[0]["DisPer"]);
                     objBillObject.BOIPDBill.DisAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DisAmt"]);
                     objBillObject.BOIPDBill.ExtraByID = Convert.ToInt32(ds.Tables[0].Rows[0]["ExtraByID"]);
                     objBillObject.BOIPDBill.ExtraAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["ExtraAmt"]);
                     objBillObject.BOIPDBill.NetAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["NetAmount"]);
                     objBillObject.BOIPDBill.DiscountedAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["DiscountedAmt"]);
                     objBillObject.BOIPDBill.AdvAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["AdvAmount"]);
                     objBillObject.BOIPDBill.RefundedAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["RefundedAmount"]);
                     objBillObject.BOIPDBill.FinalAmount = Convert.ToDouble(ds.Tables[0].Rows[0]["FinalAmount"]);
                     // DOD uses the same placeholder test as BillDate, so an empty DOD here means
                     // the stored date matched the placeholder.
                     objBillObject.BOIPDBill.DOD = Convert.ToDateTime(ds.Tables[0].Rows[0]["DOD"]).ToString("dd/MM/yyyy") == "01/01/1900" ? "" : Convert.ToDateTime(ds.Tables[0].Rows[0]["DOD"]).ToString("dd/MM/yyyy");
                     // TOD is kept only when DOD is non-empty, so a stored time with no real
                     // discharge date comes back as "".
                     objBillObject.BOIPDBill.TOD = objBillObject.BOIPDBill.DOD == "" ? "" : ds.Tables[0].Rows[0]["TOD"].ToString();
                     objBillObject.BOIPDBill.DischargeStatus = ds.Tables[0].Rows[0]["DischargeStatus"].ToString();
                     objBillObject.BOIPDBill.IsAcc = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsAcc"]);
                     objBillObject.BOIPDBill.AccID = Convert.ToInt32(ds.Tables[0].Rows[0]["AccID"]);
                     objBillObject.BOIPDBill.IsPost = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPost"]);
                     objBillObject.BOIPDBill.IsSentToDD = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsSentToDD"]);
                     objBillObject.BOIPDBill.IsOpening = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsOpening"]);
                     objBillObject.BOIPDBill.ShowReceipt = Convert.ToBoolean(ds.Tables[0].Rows[0]["ShowReceipt"]);
                     objBillObject.BOIPDBill.ApprovedAmt = Convert.ToDouble(ds.Tables[0].Rows[0]["ApprovedAmt"]);
                     objBillObject.BOIPDBill.SessionID = Convert.ToInt32(ds.Tables[0].Rows[0]["SessionID"]);
                     objBillObject.BOIPDBill.IsPrint = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsPrint"]);
                     objBillObject.BOIPDBill.IsLock = Convert.ToBoolean(ds.Tables[0].Rows[0]["IsLock"]);
                 }
                 if (ds.Tables[1].Rows.Count > 0)
                 {
                     objBillObject.BOIPD = new BOIPD();
                     objBillObject.BOIPD.IPDID = Convert.ToInt32(ds.Tables[1].Rows[0]["IPDID"]);
                     objBillObject.BOIPD.IPDNo = ds.Tables[1].Rows[0]["IPDNo"].ToString();
                     // IPDDate and IPDTime are taken as raw ToString text here, not reformatted,
                     // so their format can differ from the IPDDate that GetActiveIPDList returns.
                     objBillObject.BOIPD.IPDDate = ds.Tables[1].Rows[0]["IPDDate"].ToString();
                     objBillObject.BOIPD.IPDTime = ds.Tables[1].Rows[0]["IPDTime"].ToString();
                     objBillObject.BOIPD.PRN = ds.Tables[1].Rows[0]["PRN"].ToString();
                     objBillObject.BOIPD.Patient = ds.Tables[1].Rows[0]["PatientName"].ToString();
                     objBillObject.BOIPD.AgeSex = ds.Tables[1].Rows[0]["AgeSex"].ToString();
                     objBillObject.BOIPD.PatientType = ds.Tables[1].Rows[0]["PatientType"].ToString();
                     objBillObject.BOIPD.AdmitRoomNo = ds.Tables[1].Rows[0]["AdmitRoomNo"].ToString();
                     objBillObject.BOIPD.DoctorName = ds.Tables[1].Rows[0]["DoctorName"].ToString();
                     objBillObject.BOIPD.Panel = ds.Tables[1].Rows[0]["Panel"].ToString();
                     objBillObject.BOIPD.FileNumber = ds.Tables[1].Rows[0]["FileNumber"].ToString();
                     // BillTypeID and PanelID are read from the admission table as well as the
                     // header. These values may differ from the bill's own copies, and each object
                     // keeps its own.
                     objBillObject.BOIPD.BillTypeID = Convert.ToInt32(ds.Tables[1].Rows[0]["BillTypeID"]);
                     objBillObject.BOIPD.PanelID = Convert.ToInt32(ds.Tables[1].Rows[0]["PanelID"]);
                     objBillObject.BOIPD.WardID = Convert.ToInt32(ds.Tables[1].Rows[0]["WardID"]);
                 }
                 if (ds.Tables[2].Rows.Count > 0)
                 {
                     objBillObject.BOPatientChargesList = new BOPatientChargesList();
                     oPCharge = null;
                     // Each row of table 2 becomes one BOPatientCharges, added in the order the
                     // query returned them.
                     for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                     {
                         oPCharge = new BOPatientCharges();
                         oPCharge.PCID = Convert.ToInt32(ds.Tables[2].Rows[i]["PCID"]);
                         oPCharge.Head = ds.Tables[2].Rows[i]["Head"].ToString();
                         oPCharge.HeadDetail = ds.Tables[2].Rows[i]["HeadDetail"].ToString();
                         // "MMM" writes the abbreviated month name of the current culture, so this
                         // date text is not accepted by the "dd/MM/yyyy" ParseExact used when
                         // saving bills.
                         oPCharge.Dated = Convert.ToDateTime(ds.Tables[2].Rows[i]["Dated"]).ToString("dd/MMM/yyyy");
                         // "HH" is a 24-hour clock, so 14:30 and 02:30 stay distinct.
                         oPCharge.Timed = Convert.ToDateTime(ds.Tables[2].Rows[i]["Timed"]).ToString("HH:mm");
                         oPCharge.Rate = Convert.ToDouble(ds.Tables[2].Rows[i]["Rate"]);
                         // If Qty is stored as a fractional number, Convert.ToInt32 rounds to the
                         // nearest whole number with ties to even, so 2.5 becomes 2 and 3.5
                         // becomes 4.
                         oPCharge.Qty = Convert.ToInt32(ds.Tables[2].Rows[i]["Qty"]);
                         oPCharge.Amt = Convert.ToDouble(ds.Tables[2].Rows[i]["Amt"]);
                         oPCharge.DisAmt = Convert.ToDouble(ds.Tables[2].Rows[i]["DisAmt"]);
                         oPCharge.NetPay = Convert.ToDouble(ds.Tables[2].Rows[i]["NetPay"]);
                         oPCharge.IsActive = Convert.ToBoolean(ds.Tables[2].Rows[i]["IsActive"]);
                         // IsDeleted and IsActive rows are returned alongside live ones. Filtering
                         // by these flags or by ShowOnBill is left to the caller.
                         oPCharge.IsDeleted = Convert.ToBoolean(ds.Tables[2].Rows[i]["IsDeleted"]);
                         oPCharge.ShowOnBill = Convert.ToBoolean(ds.Tables[2].Rows[i]["ShowOnBill"]);
                         objBillObject.BOPatientChargesList.Add(oPCharge);
                     }
                 }
                 // The object is returned even when all three tables are empty, so callers must
                 // check each part for null rather than rely on an exception.
                 return objBillObject;
             }
             catch (Exception)
             {
                 throw;
             }
         }
         /// <summary>
         /// Cancels a bill by id with a remark and the id of the user cancelling it. Nothing is
         /// returned, so a failure shows only as an exception, and the query decides what happens
         /// for an id that does not exist.
         /// </summary>
         public void CancelBill(int BillID, string CancelRemark, int CancelByID)
         {
             string key = "";
             ParameterList parameterList = new ParameterList();
             try
             {
                 // Unlike the other keys, this one is wrapped in square brackets and is passed to
                 // the helper exactly as written.
                 key = "[IPDBILL_CancelBill]";
                 parameterList.Add(new SQLParameter("@BillID", BillID));
                 parameterList.Add(new SQLParameter("@CancelRemark", CancelRemark));
                 // The canceller's id is sent under the @LoginID name that the other writes use,
                 // not under a cancel-specific name.
                 parameterList.Add(new SQLParameter("@LoginID", CancelByID));
                 DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
             }
             catch (Exception)
             {
                 throw;
             }
         }
    }
   
}

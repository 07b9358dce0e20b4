/*
 * Reads and writes a patient's in-patient charge lines and room assignments by calling named
 * stored procedures through Database.DatabaseHelper.ExecuteQuery. Each read turns reader rows into
 * business objects, and each write sends an object's fields as parameters. Read methods turn dates
 * into "dd/MM/yyyy" strings and times into formatted strings, and Add parses the date string back
 * with the same pattern. Add, UpdateRoomDetails and UndoRoomDetails mark their first parameter
 * InputOutput and return what the procedure writes there. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using Masters.BusinessObjects;
using Database.Common;
using System.Data;
namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields; each method builds its own ParameterList and reader, so calls do not depend
    /// on one another.
    /// </summary>
    public class DLPatientCharges
    {
        /// <summary>
        /// Returns one object per row that IPDBILL_GetPatientChargesList yields for the admission
        /// id, in reader order. An id with no rows gives an empty list, not null.
        /// </summary>
        public List<BOPatientCharges> GetObjectList(int IPDID)
        {
            string strSQL = "";
            DataTableReader dbDataReader;
            List<BOPatientCharges> obList = new List<BOPatientCharges>();
            BOPatientCharges oOBJ = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "IPDBILL_GetPatientChargesList";
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                // A DBNull in any numeric, boolean or date column ends the loop with an exception.
                // Convert cannot turn DBNull into these types, and DBNull's ToString gives "",
                // which Convert.ToDateTime cannot parse.
                while (dbDataReader.Read())
                {
                    oOBJ = new BOPatientCharges();
                    oOBJ.PCID = Convert.ToInt32(dbDataReader["PCID"]);
                    oOBJ.Head = dbDataReader["Head"].ToString();
                    oOBJ.HeadDetail = dbDataReader["HeadDetail"].ToString();
                    // The text is parsed by Convert.ToDateTime under the current culture. Without
                    // an explicit culture, the '/' in the pattern is written as the current
                    // culture's date separator.
                    oOBJ.Dated = Convert.ToDateTime(dbDataReader["Dated"].ToString()).ToString("dd/MM/yyyy");
                    // "HH" is the 24-hour clock, so 14:30 and 02:30 come out distinct and callers
                    // can tell morning from afternoon.
                    oOBJ.Timed = Convert.ToDateTime(dbDataReader["Timed"].ToString()).ToString("HH:mm");
                    oOBJ.Rate = Convert.ToDouble(dbDataReader["Rate"]);
                    oOBJ.Qty = Convert.ToInt32(dbDataReader["Qty"]);
                    oOBJ.Amt = Convert.ToDouble(dbDataReader["Amt"]);
                    oOBJ.DisAmt = Convert.ToDouble(dbDataReader["DisAmt"]);
                    oOBJ.NetPay = Convert.ToDouble(dbDataReader["NetPay"]);
                    oOBJ.IsActive = Convert.ToBoolean(dbDataReader["IsActive"]);
                    oOBJ.IsDeleted = Convert.ToBoolean(dbDataReader["IsDeleted"]);
                    oOBJ.ShowOnBill = Convert.ToBoolean(dbDataReader["ShowOnBill"]);
                    obList.Add(oOBJ);
                }
                dbDataReader.Close();
                return obList;
            }
            catch (Exception)
            {
                // "throw;" rethrows the same exception with its stack trace, so callers in this
                // class see the database or conversion error unchanged.
                throw;
            }
        }
        /// <summary>
        /// Works like GetObjectList, but also passes ViewType through unchanged and reads only the
        /// head, amount and status columns. PCID, HeadID, Dated, Timed and ShowOnBill are not set
        /// on the returned objects.
        /// </summary>
        public List<BOPatientCharges> GetObjectListSummary(int IPDID, string ViewType)
        {
            string strSQL = "";
            DataTableReader dbDataReader;
            List<BOPatientCharges> obList = new List<BOPatientCharges>();
            BOPatientCharges oOBJ = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "IPDBILL_GetPatientChargesListSummary";
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                oParameterList.Add(new SQLParameter("@ViewType", ViewType));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOPatientCharges();
                    oOBJ.Head = dbDataReader["Head"].ToString();
                    oOBJ.HeadDetail = dbDataReader["HeadDetail"].ToString();
                    oOBJ.Rate = Convert.ToDouble(dbDataReader["Rate"]);
                    oOBJ.Qty = Convert.ToInt32(dbDataReader["Qty"]);
                    oOBJ.Amt = Convert.ToDouble(dbDataReader["Amt"]);
                    oOBJ.DisAmt = Convert.ToDouble(dbDataReader["DisAmt"]);
                    oOBJ.NetPay = Convert.ToDouble(dbDataReader["NetPay"]);
                    oOBJ.IsActive = Convert.ToBoolean(dbDataReader["IsActive"]);
                    oOBJ.IsDeleted = Convert.ToBoolean(dbDataReader["IsDeleted"]);
                    obList.Add(oOBJ);
                }
                dbDataReader.Close();
                return obList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Looks up one charge by PCID. The loop replaces oOBJ on each row, so with several rows
        /// the last one wins. With no row the method returns null, which callers must check.
        /// </summary>
        public BOPatientCharges GetObject(int PCID)
        {
            string strSQL = "";
            DataTableReader dbDataReader;
            BOPatientCharges oOBJ = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "IPDBILL_GetPatientChargesByID";
                oParameterList.Add(new SQLParameter("@PCID", PCID));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOPatientCharges();
                    oOBJ.PCID = Convert.ToInt32(dbDataReader["PCID"]);
                    oOBJ.HeadID = Convert.ToInt32(dbDataReader["HeadID"]);
                    oOBJ.Head = dbDataReader["Head"].ToString();
                    oOBJ.HeadDetailID = Convert.ToInt32(dbDataReader["HeadDetailID"]);
                    oOBJ.HeadDetail = dbDataReader["HeadDetail"].ToString();
                    oOBJ.HeadTable = dbDataReader["HeadTable"].ToString();
                    // Unlike the list methods, this formats with InvariantCulture, so '/' stays a
                    // literal slash. The string then matches the ParseExact pattern Add uses for
                    // @Dated.
                    oOBJ.Dated = Convert.ToDateTime(dbDataReader["Dated"].ToString()).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    oOBJ.Timed = Convert.ToDateTime(dbDataReader["Timed"].ToString()).ToString("HH:mm");
                    oOBJ.Rate = Convert.ToDouble(dbDataReader["Rate"]);
                    oOBJ.Qty = Convert.ToInt32(dbDataReader["Qty"]);
                    oOBJ.Amt = Convert.ToDouble(dbDataReader["Amt"]);
                    oOBJ.DisAmt = Convert.ToDouble(dbDataReader["DisAmt"]);
                    oOBJ.NetPay = Convert.ToDouble(dbDataReader["NetPay"]);
                    oOBJ.IsActive = Convert.ToBoolean(dbDataReader["IsActive"]);
                    oOBJ.IsDeleted = Convert.ToBoolean(dbDataReader["IsDeleted"]);
                    oOBJ.HeadCaption = dbDataReader["HeadCaption"].ToString();
                    oOBJ.HeadTable = dbDataReader["HeadTable"].ToString();
                    oOBJ.ShowOnBill = Convert.ToBoolean(dbDataReader["ShowOnBill"]);
                }
                dbDataReader.Close();
                return oOBJ;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(BOPatientCharges oBObj)
        {
            ParameterList oParameterList = new ParameterList();
            string strSQL = "";
            try
            {
                strSQL = "IPDBILL_InsertPatientCharges";
                oParameterList.Add(new SQLParameter("@PCID", oBObj.PCID));
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@HeadID", oBObj.HeadID));
                oParameterList.Add(new SQLParameter("@Head", oBObj.Head));
                oParameterList.Add(new SQLParameter("@HeadDetailID", oBObj.HeadDetailID));
                oParameterList.Add(new SQLParameter("@HeadDetail", oBObj.HeadDetail));
                oParameterList.Add(new SQLParameter("@HeadTable", oBObj.HeadTable));
                // Dated must be exactly "dd/MM/yyyy" with two-digit day and month; for example, a
                // day of 7 must be written "07". Any other shape throws FormatException before the
                // database is reached.
                oParameterList.Add(new SQLParameter("@Dated", DateTime.ParseExact(oBObj.Dated, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                // Timed is passed as the raw string, so a value read back through GetObject
                // arrives in the 24-hour "HH:mm" form.
                oParameterList.Add(new SQLParameter("@Timed", oBObj.Timed));
                oParameterList.Add(new SQLParameter("@IPDID", oBObj.IPDID));
                oParameterList.Add(new SQLParameter("@BillTypeID", oBObj.BillTypeID));
                oParameterList.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                oParameterList.Add(new SQLParameter("@Rate", oBObj.Rate));
                oParameterList.Add(new SQLParameter("@Qty", oBObj.Qty));
                oParameterList.Add(new SQLParameter("@Amt", oBObj.Amt));
                oParameterList.Add(new SQLParameter("@DisByID", oBObj.DisByID));
                oParameterList.Add(new SQLParameter("@DisPer", oBObj.DisPer));
                oParameterList.Add(new SQLParameter("@DisAmt", oBObj.DisAmt));
                oParameterList.Add(new SQLParameter("@NetPay", oBObj.NetPay));
                oParameterList.Add(new SQLParameter("@IsAcc", oBObj.IsAcc));
                oParameterList.Add(new SQLParameter("@AccID", oBObj.AccID));
                oParameterList.Add(new SQLParameter("@IsPost", oBObj.IsPost));
                oParameterList.Add(new SQLParameter("@IsPaymentDone", oBObj.IsPaymentDone));
                oParameterList.Add(new SQLParameter("@IsSentToDD", oBObj.IsSentToDD));
                oParameterList.Add(new SQLParameter("@ModeType", oBObj.ModeType));
                oParameterList.Add(new SQLParameter("@ShowOnBill", oBObj.ShowOnBill));
                oParameterList.Add(new SQLParameter("@IsActive", oBObj.IsActive));
                oParameterList.Add(new SQLParameter("@IsOpening", oBObj.IsOpening));
                oParameterList.Add(new SQLParameter("@AutoEntry", oBObj.AutoEntry));
                oParameterList.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oParameterList.Add(new SQLParameter("@BillID", oBObj.BillID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                // The value the procedure wrote back into @PCID becomes the new charge's id
                // returned to the caller.
                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends only the editable fields of an existing charge. Date, time, bill type, panel and
        /// the posting and payment flags are not part of this call, so changes to them on oBObj are
        /// not saved here.
        /// </summary>
        public int Update(BOPatientCharges oBObj)
        {
            ParameterList oParameterList = new ParameterList();
            string strSQL = "";
            try
            {
                strSQL = "IPDBILL_UpdatePatientCharges";
                oParameterList.Add(new SQLParameter("@PCID", oBObj.PCID));
                oParameterList.Add(new SQLParameter("@IPDID", oBObj.IPDID));
                oParameterList.Add(new SQLParameter("@HeadID", oBObj.HeadID));
                oParameterList.Add(new SQLParameter("@Head", oBObj.Head));
                oParameterList.Add(new SQLParameter("@HeadDetailID", oBObj.HeadDetailID));
                oParameterList.Add(new SQLParameter("@HeadDetail", oBObj.HeadDetail));
                oParameterList.Add(new SQLParameter("@HeadTable", oBObj.HeadTable));
                oParameterList.Add(new SQLParameter("@Rate", oBObj.Rate));
                oParameterList.Add(new SQLParameter("@Qty", oBObj.Qty));
                oParameterList.Add(new SQLParameter("@Amt", oBObj.Amt));
                oParameterList.Add(new SQLParameter("@DisByID", oBObj.DisByID));
                oParameterList.Add(new SQLParameter("@DisPer", oBObj.DisPer));
                oParameterList.Add(new SQLParameter("@DisAmt", oBObj.DisAmt));
                oParameterList.Add(new SQLParameter("@NetPay", oBObj.NetPay));
                oParameterList.Add(new SQLParameter("@ShowOnBill", oBObj.ShowOnBill));
                oParameterList.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                oParameterList.Add(new SQLParameter("@BillID", oBObj.BillID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                // The result is read from the first parameter, @PCID, which this method does not
                // mark InputOutput.
                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns true whenever ExecuteNonQuery completes. A failure shows up as the rethrown
        /// exception, never as false.
        /// </summary>
        public bool Delete(int PCID, int BillID, int IPDID, int LoginID)
        {
            string strSQL = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "IPDBILL_DeletePatientCharges";
                oParameterList.Add(new SQLParameter("@PCID", PCID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));
                oParameterList.Add(new SQLParameter("@BillID", BillID));
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads the admission's first and current room and the room head. As in GetObject, the
        /// last row wins and no row yields null. Ids are converted from their string form, so a
        /// DBNull id becomes "" and Convert.ToInt32 throws FormatException.
        /// </summary>
        public BOIPDRoomDetails GetRoomDetailsByIPDID(int IPDID)
        {
            string strSQL = "";
            DataTableReader dbDataReader;
            BOIPDRoomDetails oOBJ = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "IPDBILL_GetRoomDetailsByIPDID";
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOIPDRoomDetails();
                    oOBJ.AdmitRoomID = Convert.ToInt32(dbDataReader["AdmitRoomID"].ToString());
                    oOBJ.AdmitRoom = dbDataReader["AdmitRoom"].ToString();
                    oOBJ.AdmitRoomDate = Convert.ToDateTime(dbDataReader["AdmitRoomDate"].ToString()).ToString("dd/MM/yyyy");
                    oOBJ.AdmitRoomTime = Convert.ToDateTime(dbDataReader["AdmitRoomTime"].ToString()).ToString("HH:mm");
                    oOBJ.CurrentRoomID = Convert.ToInt32(dbDataReader["CurrentRoomID"].ToString());
                    oOBJ.CurrentRoom = dbDataReader["CurrentRoom"].ToString();
                    oOBJ.CurrentRoomDate = Convert.ToDateTime(dbDataReader["CurrentRoomDate"].ToString()).ToString("dd/MM/yyyy");
                    oOBJ.CurrentRoomTime = Convert.ToDateTime(dbDataReader["CurrentRoomTime"].ToString()).ToString("HH:mm");
                    oOBJ.AdmitRoom_Ward = dbDataReader["AdmitRoom_Ward"].ToString();
                    oOBJ.CurrentRoom_Ward = dbDataReader["CurrentRoom_Ward"].ToString();
                    oOBJ.HeadID = Convert.ToInt32(dbDataReader["HeadID"].ToString());
                    oOBJ.Head = dbDataReader["Head"].ToString();
                }
                dbDataReader.Close();
                return oOBJ;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the rooms the procedure returns for the session, admission and BindFor value,
        /// which are passed through without checks. No rows give an empty list.
        /// </summary>
        public List<BORoom> GetActiveAvailableRoomsByIPDID(int IPDID, string BindFor, int SessionID)
        {
            string strSQL = "";
            ParameterList oParameterList = new ParameterList();
            DataTableReader dbDataReader;
            List<BORoom> obList = new List<BORoom>();
            BORoom oOBJ = null;
            try
            {
                strSQL = "IPDBILL_GetActiveAvailableRoomsByIPDID";
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                oParameterList.Add(new SQLParameter("@BindFor", BindFor));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BORoom();
                    oOBJ.RoomId = Convert.ToInt32(dbDataReader["RoomId"]);
                    oOBJ.WardID = Convert.ToInt32(dbDataReader["WardID"]);
                    oOBJ.RoomNo = dbDataReader["RoomNo"].ToString();
                    oOBJ.Rate = Convert.ToDouble(dbDataReader["Rate"]);
                    // Builds the display text from the raw columns; for example, WardName
                    // "General", RoomNo "12" and Rate text "1500" give "General | 12 | 1500". The
                    // rate part comes from the column's own ToString, not from the converted
                    // double.
                    oOBJ.Room_Ward_Rate = dbDataReader["WardName"].ToString() + " | " + dbDataReader["RoomNo"].ToString() + " | " + dbDataReader["Rate"].ToString();
                    obList.Add(oOBJ);
                }
                return obList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int UpdateRoomDetails(BOIPDRoomDetails oBObj)
        {
            ParameterList oParameterList = new ParameterList();
            string strSQL = "";
            try
            {
                strSQL = "IPDBILL_UpdateIPDRooms";
                oParameterList.Add(new SQLParameter("@Result", 0));
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@IPDID", oBObj.IPDID));
                oParameterList.Add(new SQLParameter("@AdmitRoomID", oBObj.AdmitRoomID));
                oParameterList.Add(new SQLParameter("@AdmitRoom", oBObj.AdmitRoom));
                oParameterList.Add(new SQLParameter("@CurrentRoomID", oBObj.CurrentRoomID));
                oParameterList.Add(new SQLParameter("@CurrentRoom", oBObj.CurrentRoom));
                oParameterList.Add(new SQLParameter("@NewRoomID", oBObj.NewRoomID));
                oParameterList.Add(new SQLParameter("@NewRoomNo", oBObj.NewRoomNo));
                oParameterList.Add(new SQLParameter("@SaveFor", oBObj.SaveFor));
                oParameterList.Add(new SQLParameter("@HeadID", oBObj.HeadID));
                oParameterList.Add(new SQLParameter("@Head", oBObj.Head));
                oParameterList.Add(new SQLParameter("@BillTypeID", oBObj.BillTypeID));
                oParameterList.Add(new SQLParameter("@PanelID", oBObj.PanelID));
                oParameterList.Add(new SQLParameter("@Rate", oBObj.Rate));
                oParameterList.Add(new SQLParameter("@Qty", oBObj.Qty));
                oParameterList.Add(new SQLParameter("@Amt", oBObj.Amt));
                oParameterList.Add(new SQLParameter("@DisByID", oBObj.DisByID));
                oParameterList.Add(new SQLParameter("@DisPer", oBObj.DisPer));
                oParameterList.Add(new SQLParameter("@DisAmt", oBObj.DisAmt));
                oParameterList.Add(new SQLParameter("@NetPay", oBObj.NetPay));
                oParameterList.Add(new SQLParameter("@LoginID", oBObj.LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public string UndoRoomDetails(int IPDID, int HeadID, int LoginID)
        {
            ParameterList oParameterList = new ParameterList();
            string strSQL = "";
            try
            {
                strSQL = "IPDBILL_UndoRoom";
                oParameterList.Add(new SQLParameter("@Result", ""));
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                oParameterList.Add(new SQLParameter("@HeadID", HeadID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 50);
                return oParameterList[0].ParameterValue.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists the room charge lines of one admission for one head, reading HeadDetailID and
        /// HeadDetail into RoomID and RoomNo.
        /// </summary>
        public List<BOIPDRoomShifting> GetRoomChargesList(int IPDID, int HeadID)
        {
            string strSQL = "";
            ParameterList oParameterList = new ParameterList();
            DataTableReader dbDataReader;
            List<BOIPDRoomShifting> obList = new List<BOIPDRoomShifting>();
            BOIPDRoomShifting oOBJ = null;
            try
            {
                strSQL = "IPDBILL_GetIPDRoomList";
                oParameterList.Add(new SQLParameter("@IPDID", IPDID));
                oParameterList.Add(new SQLParameter("@HeadID", HeadID));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOIPDRoomShifting();
                    oOBJ.PCID = Convert.ToInt32(dbDataReader["PCID"]);
                    // Uses different display formats from the rest of the class, so these strings
                    // do not match the "dd/MM/yyyy" pattern Add parses. "dd/MMM/yyyy" gives an
                    // abbreviated month name. "hh:mm tt" gives a 12-hour time with the culture's
                    // AM/PM designator; for example, 14:30 becomes "02:30 PM" where that
                    // designator is PM. The column values are converted directly, not through
                    // ToString.
                    oOBJ.Dated = Convert.ToDateTime(dbDataReader["Dated"]).ToString("dd/MMM/yyyy");
                    oOBJ.Timed = Convert.ToDateTime(dbDataReader["Timed"]).ToString("hh:mm tt");
                    oOBJ.RoomID = Convert.ToInt32(dbDataReader["HeadDetailID"]);
                    oOBJ.RoomNo = dbDataReader["HeadDetail"].ToString();
                    obList.Add(oOBJ);
                }
                return obList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

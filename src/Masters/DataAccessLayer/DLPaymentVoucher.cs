/*
 * Loads doctors and payment vouchers, and inserts, updates and deletes vouchers, through usp_
 * stored procedures, mapping reader rows onto BODoctor and BOPaymentVoucher objects. Dates travel
 * as strings both ways, with no parsing or formatting in this class. Add and Update fill in a
 * default narration when the caller leaves it blank, writing it onto the passed object before it
 * is sent. Add returns the id the procedure writes into @VID, while Update returns the VID it was
 * given.
 */
using System;
using System.Data;
using Masters.BusinessObjects;
using Database.Common;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Has no fields; each method creates its own parameter list and reader.
    /// </summary>
    public class DLPaymentVoucher
    {
        /// <summary>
        /// Sends no parameters. DoctorCode is replaced by code and name joined with " - "; for
        /// example, code "D01" and name "X" give "D01 - X". DoctorName keeps the name alone.
        /// </summary>
        public BODoctorList GetActiveDoctorList()
        {
            String strSQL = "";
            DataTableReader dbDataReader;
            BODoctorList oOBJList = new BODoctorList();
            BODoctor oOBJ = null;
            try
            {
                strSQL = "usp_MASTERS_GetActiveDoctorList";
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL);
                while (dbDataReader.Read())
                {
                    oOBJ = new BODoctor();
                    oOBJ.ID = Convert.ToInt32(dbDataReader["ID"]);
                    oOBJ.DoctorCode = dbDataReader["DoctorCode"].ToString() + " - " + dbDataReader["DoctorName"].ToString();
                    oOBJ.DoctorName = dbDataReader["DoctorName"].ToString();
                    oOBJList.Add(oOBJ);
                }
                return oOBJList;
            }
            catch (Exception)
            {
                // "throw;" rethrows the original exception with its stack trace, so database and
                // conversion errors reach the caller unchanged.
                throw;
            }
        }
        /// <summary>
        /// Lists the session's vouchers for the Dated string, which is sent as text; how it is
        /// matched is up to the procedure. No rows give an empty list.
        /// </summary>
        public BOPaymentVoucherList GetObjectList(int SessionID, string Dated)
        {
            String strSQL = "";
            DataTableReader dbDataReader;
            ParameterList oParameterList = new ParameterList();
            BOPaymentVoucherList oOBJList = new BOPaymentVoucherList();
            BOPaymentVoucher oOBJ = null;
            try
            {
                strSQL = "usp_TRANSACTIONS_GetPaymemntVoucherList";
                oParameterList.Add(new SQLParameter("@SessionID", SessionID));
                oParameterList.Add(new SQLParameter("@Dated", Dated));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOPaymentVoucher();
                    oOBJ.VID = Convert.ToInt32(dbDataReader["VID"]);
                    oOBJ.VNo = Convert.ToInt32(dbDataReader["VNo"]);
                    oOBJ.Dated = dbDataReader["Dated"].ToString();
                    oOBJ.AccountFor = dbDataReader["AccountFor"].ToString();
                    oOBJ.AccountID = Convert.ToInt32(dbDataReader["AccountID"]);
                    oOBJ.PayType = dbDataReader["PayType"].ToString();
                    oOBJ.PayMode = dbDataReader["PayMode"].ToString();
                    oOBJ.Amount = Convert.ToDouble(dbDataReader["Amount"]);
                    oOBJ.Narration = dbDataReader["Narration"].ToString();
                    oOBJ.VType = dbDataReader["VType"].ToString();
                    // IsClear is read as a 16-bit integer, so a column value outside -32768..32767
                    // throws OverflowException.
                    oOBJ.IsClear = Convert.ToInt16(dbDataReader["IsClear"]);
                    oOBJ.ReceivedByID = Convert.ToInt32(dbDataReader["ReceivedByID"]);
                    oOBJ.AccountForName = dbDataReader["AccountForName"].ToString();
                    oOBJList.Add(oOBJ);
                }
                return oOBJList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Narration must be non-null, because Trim is called on it before the insert.
        /// </summary>
        public int Add(BOPaymentVoucher obOBJ)
        {
            ParameterList oParameterList = new ParameterList();
            String strSQL = "";
            try
            {
                strSQL = "usp_TRANSACTIONS_InsertPaymentVoucher";
                oParameterList.Add(new SQLParameter("@VID", obOBJ.VID));
                // @VID sits at index 0 and is InputOutput, and the value the procedure writes back
                // is what Add returns.
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@VNo", obOBJ.VNo));
                oParameterList.Add(new SQLParameter("@Dated", obOBJ.Dated));
                oParameterList.Add(new SQLParameter("@AccountFor", obOBJ.AccountFor));
                oParameterList.Add(new SQLParameter("@AccountID", obOBJ.AccountID));
                oParameterList.Add(new SQLParameter("@PayType", obOBJ.PayType));
                oParameterList.Add(new SQLParameter("@PayMode", obOBJ.PayMode));
                oParameterList.Add(new SQLParameter("@Amount", obOBJ.Amount));
                // A blank or whitespace-only narration becomes "VNo. " + VNo + " " + PayMode + "-"
                // + Amount; for example, VNo 17, PayMode "Cash" and Amount 2500 give "VNo. 17
                // Cash-2500". The value is stored on obOBJ, so the caller sees it too.
                if (obOBJ.Narration.Trim() == "")
                {
                    obOBJ.Narration = "VNo. " + obOBJ.VNo + " " + obOBJ.PayMode + "-" + obOBJ.Amount;
                }
                // The narration is sent trimmed, but a non-blank narration on obOBJ keeps any
                // surrounding spaces it already had.
                oParameterList.Add(new SQLParameter("@Narration", obOBJ.Narration.Trim()));
                oParameterList.Add(new SQLParameter("@SessionID", obOBJ.SessionID));
                oParameterList.Add(new SQLParameter("@VType", obOBJ.VType));
                oParameterList.Add(new SQLParameter("@IsClear", obOBJ.IsClear));
                oParameterList.Add(new SQLParameter("@ReceivedByID", obOBJ.ReceivedByID));
                oParameterList.Add(new SQLParameter("@LoginID", obOBJ.LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Unlike Add, VNo and SessionID are not sent, though VNo still feeds the default
        /// narration. Narration must be non-null here as well. The return value is obOBJ.VID as
        /// passed in, not anything read back from the database.
        /// </summary>
        public int Update(BOPaymentVoucher obOBJ)
        {
            ParameterList oParameterList = new ParameterList();
            String strSQL = "";
            try
            {
                strSQL = "usp_TRANSACTIONS_UpdatePaymentVoucher";
                oParameterList.Add(new SQLParameter("@VID", obOBJ.VID));
                oParameterList.Add(new SQLParameter("@Dated", obOBJ.Dated));
                oParameterList.Add(new SQLParameter("@AccountFor", obOBJ.AccountFor));
                oParameterList.Add(new SQLParameter("@AccountID", obOBJ.AccountID));
                oParameterList.Add(new SQLParameter("@PayType", obOBJ.PayType));
                oParameterList.Add(new SQLParameter("@PayMode", obOBJ.PayMode));
                oParameterList.Add(new SQLParameter("@Amount", obOBJ.Amount));
                if (obOBJ.Narration.Trim() == "")
                {
                    obOBJ.Narration = "VNo. " + obOBJ.VNo + " " + obOBJ.PayMode + "-" + obOBJ.Amount;
                }
                oParameterList.Add(new SQLParameter("@Narration", obOBJ.Narration.Trim()));
                oParameterList.Add(new SQLParameter("@VType", obOBJ.VType));
                oParameterList.Add(new SQLParameter("@IsClear", obOBJ.IsClear));
                oParameterList.Add(new SQLParameter("@ReceivedByID", obOBJ.ReceivedByID));
                oParameterList.Add(new SQLParameter("@LoginID", obOBJ.LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
                return Convert.ToInt32(obOBJ.VID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sends VID, VType and LoginID and returns nothing. A failure reaches the caller as the
        /// rethrown exception.
        /// </summary>
        public void Delete(int VID, string VType, int LoginID)
        {
            String strSQL = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "usp_TRANSACTIONS_DeletePaymentVoucher";
                oParameterList.Add(new SQLParameter("@VID", VID));
                oParameterList.Add(new SQLParameter("@VType", VType));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(strSQL, oParameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads one voucher by VID. With several rows the last one wins, and with none it returns
        /// null. Unlike GetObjectList, AccountForName is not read here.
        /// </summary>
        public BOPaymentVoucher GetObject(int VID)
        {
            String strSQL = "";
            DataTableReader dbDataReader;
            BOPaymentVoucher oOBJ = null;
            ParameterList oParameterList = new ParameterList();
            try
            {
                strSQL = "usp_MASTERS_GetPaymentVoucherByVID";
                oParameterList.Add(new SQLParameter("@VID", VID));
                dbDataReader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(strSQL, oParameterList);
                while (dbDataReader.Read())
                {
                    oOBJ = new BOPaymentVoucher();
                    oOBJ.VID = Convert.ToInt32(dbDataReader["VID"]);
                    oOBJ.VNo = Convert.ToInt32(dbDataReader["VNo"]);
                    oOBJ.Dated = dbDataReader["Dated"].ToString();
                    oOBJ.AccountFor = dbDataReader["AccountFor"].ToString();
                    oOBJ.AccountID = Convert.ToInt32(dbDataReader["AccountID"]);
                    oOBJ.PayType = dbDataReader["PayType"].ToString();
                    oOBJ.PayMode = dbDataReader["PayMode"].ToString();
                    oOBJ.Amount = Convert.ToDouble(dbDataReader["Amount"]);
                    oOBJ.Narration = dbDataReader["Narration"].ToString();
                    oOBJ.VType = dbDataReader["VType"].ToString();
                    oOBJ.IsClear = Convert.ToInt16(dbDataReader["IsClear"]);
                    oOBJ.ReceivedByID = Convert.ToInt32(dbDataReader["ReceivedByID"]);
                }
                return oOBJ;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

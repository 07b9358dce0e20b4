/*
 * Reads and writes daily cash-book vouchers through stored procedures. Reader rows become
 * BODailyVoucher objects, and objects become ParameterLists. Every method builds a procedure name
 * and parameters and hands both to DatabaseHelper.ExecuteQuery, which does the database work. The
 * two readers map the same thirteen columns in the same way, so a change to the voucher result
 * shape must be made in both. Add reads a value back through an input-output first parameter and
 * returns it, while Update and Delete only send values. Any exception reaches the caller
 * unchanged.
 */
#region Namespace Reffrences

using System;
using System.Data;
using System.Data.SqlTypes;
using Database.Common;
using Masters.BusinessObjects;
using Database;
#endregion

namespace Masters.DataAccessLayer
{
    public class DLDailyVoucher
    {
        /// <summary>
        /// Builds one BODailyVoucher per row of usp_CashBook_GetDailyVoucherList, in the order the
        /// procedure returns them. An empty result gives an empty list, not null.
        /// </summary>
        public BODailyVoucherList GetObjectList()
        {
            string query = "";
            DataTableReader dtr;
            BODailyVoucherList oList = new BODailyVoucherList();
            BODailyVoucher oBobj = null;
            try
            {
                query = "usp_CashBook_GetDailyVoucherList";
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query);
                while (dtr.Read())
                {
                    oBobj = new BODailyVoucher();
                    // Convert.ToInt32 on a DBNull column value throws InvalidCastException, so
                    // each numeric column here must come back non-null or the whole call fails.
                    oBobj.VoucherID = Convert.ToInt32 (dtr["VoucherID"]);
                    oBobj.VoucherNo = Convert.ToInt32(dtr["VoucherNo"]);
                    oBobj.CentreID = Convert.ToInt32(dtr["CentreID"]);
                    // The date is kept as text, not DateTime. For example, the fifth of March
                    // becomes "05/Mar/" followed by the four-digit year under an English culture.
                    // The MMM month name and the "/" separator both follow the current culture.
                    oBobj.VoucherDate = Convert.ToDateTime (dtr["VoucherDate"]).ToString("dd/MMM/yyyy");
                    oBobj.HeadGroupID = Convert.ToInt32(dtr["HeadGroupID"]);
                    oBobj.HeadID = Convert.ToInt32(dtr["HeadID"]);
                    oBobj.Amount =  Convert.ToDouble ( dtr["Amount"].ToString());
                    oBobj.Narration = dtr["Narration"].ToString();
                    oBobj.IsDeleted = Convert.ToInt32(dtr["IsDeleted"]);
                    oBobj.GroupName = dtr["GroupName"].ToString();
                    oBobj.HeadName = dtr["HeadName"].ToString();
                    oBobj.CentreName = dtr["CentreName"].ToString();
                    oBobj.CentreCode = dtr["CentreCode"].ToString();
                    oList.Add(oBobj);
                }
                dtr.Close();
                return oList;
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace, and this catch adds no
                // handling, so callers see the database or conversion exception directly.
                throw;
            }
        }

        /// <summary>
        /// Returns null when usp_CashBook_GetDailyVoucherByID yields no rows. The mapping matches
        /// GetObjectList column for column.
        /// </summary>
        public BODailyVoucher GetObject(int VoucherID)
        {
            string query = "";
            DataTableReader dtr;
            BODailyVoucher oVoucher = null;
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_CashBook_GetDailyVoucherByID";
                oParameters.Add(new SQLParameter("@VoucherID", VoucherID));
                dtr = DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                // Each row replaces oVoucher, so if more than one row comes back, the last one is
                // returned.
                while (dtr.Read())
                {
                    oVoucher = new BODailyVoucher();
                    oVoucher.VoucherID = Convert.ToInt32(dtr["VoucherID"]);
                    oVoucher.VoucherNo = Convert.ToInt32(dtr["VoucherNo"]);
                    oVoucher.CentreID = Convert.ToInt32(dtr["CentreID"]);
                    oVoucher.VoucherDate = Convert.ToDateTime(dtr["VoucherDate"]).ToString("dd/MMM/yyyy");
                    oVoucher.HeadGroupID = Convert.ToInt32(dtr["HeadGroupID"]);
                    oVoucher.HeadID = Convert.ToInt32(dtr["HeadID"]);
                    oVoucher.Amount = Convert.ToDouble(dtr["Amount"].ToString());
                    oVoucher.Narration = dtr["Narration"].ToString();
                    oVoucher.IsDeleted = Convert.ToInt32(dtr["IsDeleted"]);
                    oVoucher.GroupName = dtr["GroupName"].ToString();
                    oVoucher.HeadName = dtr["HeadName"].ToString();
                    oVoucher.CentreName = dtr["CentreName"].ToString();
                    oVoucher.CentreCode = dtr["CentreCode"].ToString();
                }
                dtr.Close();
                return oVoucher;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the voucher id and the acting login to usp_CashBook_DeleteDailyVoucher. Nothing is
        /// returned, and how the row is removed is left to the procedure.
        /// </summary>
        public void Delete(int VoucherID, int LoginID)
        {
            string query = "";
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_CashBook_DeleteDailyVoucher";
                oParameters.Add(new SQLParameter("@VoucherID", VoucherID));
                oParameters.Add(new SQLParameter("@LoginID", LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BODailyVoucher oBobj)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_CashBook_InsertDailyVoucher";
                oParameters.Add(new SQLParameter("@VoucherID", oBobj.VoucherID));
                // Index 0 is @VoucherID only because it is added first. Adding a parameter before
                // it would make both this direction change and the read-back below target the
                // wrong parameter.
                oParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameters.Add(new SQLParameter("@VoucherNo", oBobj.VoucherNo));
                oParameters.Add(new SQLParameter("@CentreID", oBobj.CentreID));
                oParameters.Add(new SQLParameter("@VoucherDate", oBobj.VoucherDate));
                oParameters.Add(new SQLParameter("@HeadGroupID", oBobj.HeadGroupID));
                oParameters.Add(new SQLParameter("@HeadID", oBobj.HeadID));
                oParameters.Add(new SQLParameter("@Amount", oBobj.Amount));
                oParameters.Add(new SQLParameter("@Narration", oBobj.Narration));
                oParameters.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                // Read only after ExecuteNonQuery has run, because that is when the procedure's
                // value for the input-output parameter is available.
                return Convert.ToInt32(oParameters[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the same nine parameters as Add to usp_CashBook_UpdateDailyVoucher, but all as
        /// plain inputs. It returns the caller's own VoucherID rather than anything read from the
        /// database.
        /// </summary>
        public int Update(BODailyVoucher oBobj)
        {
            ParameterList oParameters = new ParameterList();
            string query = "";
            try
            {
                query = "usp_CashBook_UpdateDailyVoucher";
                oParameters.Add(new SQLParameter("@VoucherID", oBobj.VoucherID));
                oParameters.Add(new SQLParameter("@VoucherNo", oBobj.VoucherNo));
                oParameters.Add(new SQLParameter("@CentreID", oBobj.CentreID));
                oParameters.Add(new SQLParameter("@VoucherDate", oBobj.VoucherDate));
                oParameters.Add(new SQLParameter("@HeadGroupID", oBobj.HeadGroupID));
                oParameters.Add(new SQLParameter("@HeadID", oBobj.HeadID));
                oParameters.Add(new SQLParameter("@Amount", oBobj.Amount));
                oParameters.Add(new SQLParameter("@Narration", oBobj.Narration));
                oParameters.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(query, oParameters);
                return Convert.ToInt32(oBobj.VoucherID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

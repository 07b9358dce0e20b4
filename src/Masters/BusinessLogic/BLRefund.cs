/*
 * Refund operations go through one DLRefund. It lists patients and refunds over a date range,
 * reads a patient or a refund, adds a refund and cancels one. SaveData has no update branch, so
 * every save adds a row, and cancellation is the only other write. Catches rethrow the original
 * exception.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLRefund
    {
        DLRefund oDLRefund = new DLRefund();

        /// <summary>
        /// The entry mode and the date strings are forwarded unparsed.
        /// </summary>
        public BORefundList GetPatientList(string EntryMode, string FDate, string TDate)
        {
            try
            {
                return oDLRefund.GetPatientList(EntryMode, FDate, TDate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same range query with a department id added to the filter.
        /// </summary>
        public BORefundList GetRefundList(string EntryMode, string FDate, string TDate, int DeptID)
        {
            try
            {
                return oDLRefund.GetRefundList(EntryMode, FDate, TDate, DeptID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BORefund GetPatient(string EntryMode, int RegID)
        {
            try
            {
                return oDLRefund.GetPatient(EntryMode, RegID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        public int SaveData(BORefund oBORefund)
        {
            try
            {
                 // Always inserts, whatever RefundID the object holds.
                 return oDLRefund.Add(oBORefund);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BORefund GetRefundById(string EntryMode, int RefundID)
        {
            try
            {
                return oDLRefund.GetRefundById(EntryMode, RefundID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes no entry mode, unlike the read methods. The remark and login go to the data layer
        /// with the refund id.
        /// </summary>
        public void CancelRefund(int RefundID, string CancelRemark, int LoginID)
        {
            try
            {
                oDLRefund.CancelRefund(RefundID, CancelRemark, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

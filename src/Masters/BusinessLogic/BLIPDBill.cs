/*
 * Forwards bill work for IPD records to one DLIPDBill instance. This covers listing active IPDs
 * for a session, reading detail and amount tables for an IPDID, fetching refund and receipt data,
 * saving, listing bills by date range, fetching a bill and cancelling one. Two lookups return raw
 * DataTables rather than business objects, so the data layer fixes their column layout. Exceptions
 * are rethrown with a bare throw.
 */
using System;
using System.Collections.Generic;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;

namespace Masters.BusinessLogic
{
    public class BLIPDBill
    {
        /// <summary>
        /// One DLIPDBill per BLIPDBill instance, shared by every method.
        /// </summary>
        private DLIPDBill oDLObj = new DLIPDBill();

        public List<BOIPD> GetActiveIPDList(int SessionID)
        {
            try
            {
                return oDLObj.GetActiveIPDList(SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method and GetAmountDetailsByID take the same IPDID and each return a DataTable
        /// straight from DLIPDBill.
        /// </summary>
        public DataTable GetIPDDetailsByID(int IPDID)
        {
            try
            {
                return oDLObj.GetIPDDetailsByID(IPDID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DataTable GetAmountDetailsByID(int IPDID)
        {
            try
            {
                return oDLObj.GetAmountDetailsByID(IPDID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOIPDBill_Receipt_Refund GetRefundReceiptListByID(int IPDID)
        {
            try
            {
                return oDLObj.GetRefundReceiptListByID(IPDID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOIPDBill oBObj)
        {
            try
            {
                // BillID 0 creates the bill through Add; any other BillID updates it.
                if (oBObj.BillID == 0)
                {
                    return oDLObj.Add(oBObj);
                }
                else
                {
                    return oDLObj.Update(oBObj);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        public List<BOIPDBill> GetBillList(string FromDate, string ToDate, int SessionID)
        {
            try
            {
                return oDLObj.GetBillList(FromDate, ToDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// IDName is passed through together with BillID; how it selects the lookup is decided in
        /// DLIPDBill.GetObject.
        /// </summary>
        public BOIPDBillObject GetObject(int BillID, string IDName)
        {
            try
            {
                return oDLObj.GetObject(BillID, IDName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards the bill ID, remark and the cancelling user's ID, and returns nothing.
        /// </summary>
        public void CancelBill(int BillID, string CancelRemark, int CancelByID) {
            try
            {
                oDLObj.CancelBill(BillID, CancelRemark, CancelByID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

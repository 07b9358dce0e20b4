/*
 * Receipt operations pass through to one DLReceipt, and most calls carry an EntryMode string that
 * is forwarded unchanged. There is no update path: SaveData always adds, and the only other write
 * here is CancelReceipt. Receipt numbers, slip numbers, patient details and department lists are
 * all read from the data layer. Each catch rethrows the original exception.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLReceipt
    {
        DLReceipt oDLReceipt = new DLReceipt();

        public BOReceiptList GetDepartmentList(string EntryMode)
        {
            try
            {
                return oDLReceipt.GetDepartmentList(EntryMode);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a receipt object for the given bill type, session and date string. How the
        /// number and key are formed is left to the data layer.
        /// </summary>
        public BOReceipt GetReceiptNo_Key(int BillTypeID, int SessionID, string RDate, string EntryMode)
        {
            try
            {
                return oDLReceipt.GetReceiptNo_Key(BillTypeID, SessionID, RDate, EntryMode);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// DeptID is a string here, and it is forwarded without conversion.
        /// </summary>
        public BOReceiptList GetObjectList(string EntryMode, string FDate, string TDate, string openfor,string DeptID)
        {
            try
            {
                return oDLReceipt.GetObjectList(EntryMode, FDate, TDate, openfor,DeptID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOReceipt GetPatient(string EntryMode, int RegID)
        {
            try
            {
                return oDLReceipt.GetPatient(EntryMode, RegID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOReceipt GetReceipt(string EntryMode, int ReceiptID)
        {
            try
            {
                return oDLReceipt.GetReceipt(EntryMode, ReceiptID);
            }
            catch (Exception)
            {
                throw;
            }
        }



        /// <summary>
        /// EntryMode is an int here, unlike the string EntryMode in the other methods, and it is
        /// passed through as an int.
        /// </summary>
        public int GetSlipNo(int EntryMode, int RegID, int SessionID)
        {
            try
            {
                return oDLReceipt.GetSlipNo(EntryMode, RegID, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOReceipt oBOReceipt)
        {
            try
            {
                // Always inserts, so a receipt object with an existing id still goes to Add.
                return oDLReceipt.Add(oBOReceipt);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// RegID and the cancel remark are forwarded with the receipt id. Nothing is returned, so
        /// failure shows only as an exception.
        /// </summary>
        public void CancelReceipt(int ReceiptID, int RegID, string CancelRemark, int LoginID,string EntryMode)
        {
            try
            {
                oDLReceipt.CancelReceipt(ReceiptID, RegID, CancelRemark, LoginID,EntryMode);
            }
            catch (Exception)
            {
                throw;
            }



        }
    }
}

/*
 * Forwards medicine billing work to one DLMedicineBilling instance. This covers saving a billing
 * registration, reading receipt-number data, fetching a billing record, finding a billing ID by
 * registration number or barcode, cancelling, listing by date range, and two lookups for tests and
 * OPD records. Each call sits in a try block whose catch rethrows with a bare throw. SaveData's
 * routing test checks for a positive ID instead of comparing with 0.
 */
using System;
using System.Collections.Generic;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;
namespace Masters.BusinessLogic
{
    public class BLMedicineBilling
    {
        private DLMedicineBilling oDLObj = new DLMedicineBilling();

        public int SaveData(BOMedicineBillingRegistration oBObj)
        {
            try
            {
                // A MedicineID above 0 updates, while 0 or any negative value goes to Add. For
                // example, MedicineID 7 calls Update and MedicineID 0 calls Add. A null
                // MedicineBilling part throws NullReferenceException here.
                if (oBObj.MedicineBilling.MedicineID > 0)
                {
                    return oDLObj.Update(oBObj);
                }
                else
                {
                    return oDLObj.Add(oBObj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same signature as the receipt-number lookups in BLIPD and BLOPD, but served by
        /// DLMedicineBilling.
        /// </summary>
        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            try
            {
                return oDLObj.GetReceiptNo_Key(BillTypeID, SessionID, RDate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOMedicineBillingRegistration GetMedicineBillingObject(int MedicineID)
        {
            try
            {
                return oDLObj.GetMedicineBillingObject(MedicineID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// RegNo is a long and the date is a string; both are forwarded with SessionID, and the int
        /// result comes straight from the data layer.
        /// </summary>
        public int GetMedicineBillingIDByRegNo(long RegNo, string MedicineBillingDate, int SessionID)
        {
            try
            {
                return oDLObj.GetMedicineBillingIDByRegNo(RegNo, MedicineBillingDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as GetMedicineBillingIDByRegNo but keyed by Barcode.
        /// </summary>
        public int GetMedicineBillingIDByBarcode(long Barcode, string MedicineBillingDate, int SessionID)
        {
            try
            {
                return oDLObj.GetMedicineBillingIDByBarcode(Barcode, MedicineBillingDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CancelMedicineBilling(int MedicineBillingID, string CancelRemark, int CancelByID)
        {
            try
            {
                oDLObj.CancelMedicineBilling(MedicineBillingID, CancelRemark, CancelByID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Date strings are forwarded without parsing.
        /// </summary>
        public List<BOMedicineBilling> GetObjectList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetObjectList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the data layer's DataTable for the given department and bill type without
        /// filtering it here.
        /// </summary>
        public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
        {
            try
            {
               return oDLObj.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns BOOPD records, not medicine billing objects, for the date range and session.
        /// </summary>
        public List<BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
        {
            try
            {

                return oDLObj.GetOPDList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

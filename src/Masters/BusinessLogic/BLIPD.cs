/*
 * Gives callers a business-layer entry point for IPD work. They can save a BOIPDRegistration, list
 * IPD records by date range and session, fetch a patient or a registration, read receipt-number
 * data, cancel a record, update TPA data and look up a receipt ID. Every method delegates to one
 * DLIPD instance and rethrows any exception unchanged. SaveData reads the nested IPD object, so a
 * registration must carry one.
 */
using System;
using System.Collections.Generic;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;
namespace Masters.BusinessLogic
{
    public class BLIPD
    {
        private DLIPD oDLObj = new DLIPD();

        public int SaveData(BOIPDRegistration oBOobj)
        {
            try
            {
                // The ID is read from the nested IPD part, so a null oBOobj or a null oBOobj.IPD
                // throws NullReferenceException before the data layer is called. IPDID 0 adds and
                // any other value updates.
                if(oBOobj.IPD.IPDID == 0)
                {
                    return oDLObj.Add(oBOobj);
                }
                else
                {
                    return oDLObj.Update(oBOobj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// FDate and TDate are strings passed through without parsing; their expected format is
        /// whatever DLIPD.GetPList accepts.
        /// </summary>
        public List<BOIPD> GetPList(string FDate,string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetPList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOIPD GetPatientByPID(int PID)
        {
            try
            {
                return oDLObj.GetPatientByPID(PID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the DataTable from the data layer as is; BillTypeID, SessionID and RDate are not
        /// checked here.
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

        /// <summary>
        /// Takes the same date-range and session arguments as GetPList but calls the data layer's
        /// GetObjectList; both return a List of BOIPD.
        /// </summary>
        public List<BOIPD> GetObjectList(string FDate, string TDate, int SessionID)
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

        public BOIPDRegistration GetObject(int ID)
        {
            try
            {
                return oDLObj.GetObject(ID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards the IPD ID, remark and login ID unchanged to DLIPD.CancelIPD and returns
        /// nothing, so a failure reaches the caller only as an exception.
        /// </summary>
        public void CancelIPD(int IPDID, string CancelRemark, int LoginID)
        {
            try
            {
                oDLObj.CancelIPD(IPDID, CancelRemark, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void UpdateTPA(BOIPD oBOobj)
        {
            try
            {
                oDLObj.UpdateTPA(oBOobj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the int from DLIPD.GetIPDReceiptID for the given ID without checking it.
        /// </summary>
        public int GetIPDReceiptID(int ID)
        {
            try
            {
                return oDLObj.GetIPDReceiptID(ID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

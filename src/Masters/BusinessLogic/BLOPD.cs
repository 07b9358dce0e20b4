/*
 * Gathers OPD registration and visit operations behind one DLOPD instance. Callers can save a
 * BOOPDRegistration, list records or patient numbers by date range and session, and fetch, delete
 * or cancel a record. They can also ask visit questions such as visit counts, validity dates, the
 * highest doctor counter, or a patient number from a UHID or mobile number. Each method calls the
 * data layer once and rethrows any exception unchanged, so the only rule this class adds is the
 * insert-or-update choice in SaveData.
 */
using System;
using System.Collections.Generic;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System.Data;
namespace Masters.BusinessLogic
{
    public class BLOPD
    {
        /// <summary>
        /// Created with the instance and shared by every method below.
        /// </summary>
        private DLOPD oDLObj = new DLOPD();

        public int SaveData(BOOPDRegistration oBOobj)
        {
            try
            {
                // The ID is read from the nested OPD part. OPDID 0 adds and anything else updates,
                // and a null OPD throws NullReferenceException before the data layer is called.
                if(oBOobj.OPD.OPDID == 0)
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
        /// The date strings and SessionID are handed on without checks.
        /// </summary>
        public List<BOOPD> GetObjectList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetObjectList (FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes the same date and session arguments as GetObjectList and forwards them to
        /// DLOPD.GetPNoList.
        /// </summary>
        public List<BOOPD> GetPNoList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetPNoList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOOPDRegistration GetObject(int ID)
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
        /// Returns the data layer's DataTable unchanged for the bill type, session and date.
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
        /// Both Delete and CancelOPD exist; this one takes only the ID and login ID, with no
        /// remark.
        /// </summary>
        public void Delete(int OPDID, int LoginID)
        {
            try
            {
                oDLObj.Delete(OPDID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// PNo is an int and OPDDate is a string, and both are forwarded unchanged.
        /// </summary>
        public BOOPDVisit GetVisitDetails(int PNo, string OPDDate)
        {
            try
            {
                return oDLObj.GetVisitDetails(PNo, OPDDate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the remark along with the ID and login ID, unlike Delete.
        /// </summary>
        public void CancelOPD(int OPDID, string CancelRemark, int LoginID) 
        {
            try
            {
                oDLObj.CancelOPD(OPDID, CancelRemark, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the int from DLOPD.GetDrVisit for the given ID.
        /// </summary>
        public int GetDrVisit(int ID)
        {
            try
            {
                return oDLObj.GetDrVisit(ID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes a patient number and SessionID and returns the data layer's int.
        /// </summary>
        public int GetPtVisit(int pNo, int SessionID)
        {
            try
            {
                return oDLObj.GetPtVisit(pNo, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This method and GetPatientValidTill take the same arguments and return the same type,
        /// but call different data-layer methods.
        /// </summary>
        public BOOPDPtVisit CheckPatientVisit(int pNo, string OPDDate, int SessionID)
        {
            try
            {
                return oDLObj.CheckPatientVisit(pNo, OPDDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOOPDPtVisit GetPatientValidTill(int pNo, string OPDDate, int SessionID)
        {
            try
            {
                return oDLObj.GetPatientValidTill(pNo, OPDDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

         /// <summary>
         /// Returns a string rather than a DateTime, so any parsing is left to the caller.
         /// </summary>
         public string GetPtValidDate(int id)
        {
            try
            {
                return oDLObj.GetPtValidDate(id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the int from DLOPD.GetMaxDrCounter for the ID, date and session.
        /// </summary>
        public int GetMaxDrCounter(int ID, string OPDDate, int SessionID)
        {
            try
            {
                return oDLObj.GetMaxDrCounter(ID, OPDDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// UHID is a long, while the patient number returned is an int.
        /// </summary>
        public int GetPNoByUHID(long UHID, string OPDDate, int SessionID)
        {
            try
            {
                return oDLObj.GetPNoByUHID(UHID, OPDDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes only the mobile string, with no date or session filter, and returns a List of
        /// BOOPD.
        /// </summary>
        public List<BOOPD> GetPNoListByMobile(string Mobile)
        {
            try
            {
                return oDLObj.GetPNoListByMobile(Mobile);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the same date and session arguments as GetPNoList and forwards them to
        /// DLOPD.GetUHIDListByDate.
        /// </summary>
        public List<BOOPD> GetUHIDListByDate(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetUHIDListByDate(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

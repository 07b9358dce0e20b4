/*
 * Patient reads, deletes and saves pass through to one DLPatient created with this object. The two
 * GetObjectList overloads differ only in whether a date range and session are passed on. SaveData
 * inserts when PID is 0 and updates otherwise, and every catch rethrows the original exception.
 */
using System;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLPatient
    {
        DLPatient oDLObj = new DLPatient();

        /// <summary>
        /// FDate and TDate are forwarded as given, with no parsing or checking here.
        /// </summary>
        public BOPatientList GetObjectList(string FDate, string TDate, int SessionID)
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

        public BOPatientList GetObjectList()
        {
            try
            {
                return oDLObj.GetObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOPatient GetObject(int PatientID)
        {
            try
            {
                return oDLObj.GetObject(PatientID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, so a caller learns of failure only from an exception raised by the data
        /// layer.
        /// </summary>
        public void Delete(int PatientID, int LoginID)
        {

            try
            {
                oDLObj.Delete(PatientID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOPatient oBOPatient)
        {
            try
            {
                // PID 0 selects Add, while 15 or -1 both select Update.
                if (oBOPatient.PID == 0)
                    return oDLObj.Add(oBOPatient);
                else
                    return oDLObj.Update(oBOPatient);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

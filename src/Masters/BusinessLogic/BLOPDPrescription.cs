/*
 * Forwards OPD prescription work to one DLOPDPrescription instance. This covers saving and
 * fetching prescriptions, looking up a patient by PID, listing prescriptions for a patient or a
 * date range, listing OPD patients from a search string, listing tests, and deleting. Every call
 * is wrapped in a try block whose catch rethrows unchanged. SaveData decides between insert and
 * update from the prescription ID.
 */
using System;
using System.Collections.Generic;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLOPDPrescription
    {
        private DLOPDPrescription oDLObj = new DLOPDPrescription();

        public int SaveData(BOOPDPrescription oBObj)
        {
            try
            {
                // ID 0 calls Add; any other ID calls Update.
                if (oBObj.ID == 0)
                {
                    return oDLObj.Add(oBObj);
                }
                else
                {
                    return oDLObj.Update(oBObj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOOPDPrescriptionPatient GetPatientByPID(int PID)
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

        public BOOPDPrescription GetObject(int ID)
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
        /// IsALL is passed through with PID; the data layer decides which prescriptions it
        /// includes.
        /// </summary>
        public List<BOOPDPrescription> GetPresListByPID(int PID, bool IsALL)
        {
            try
            {
                return oDLObj.GetPresListByPID(PID, IsALL);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// SearchBy is a single string handed on as is.
        /// </summary>
        public List<BOOPDPrescriptionPatient> GetOPDList(string SearchBy)
        {
            try
            {
                return oDLObj.GetOPDList(SearchBy);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<BOOPDPresTestList> GetTestList()
        {
            try
            {
                return oDLObj.GetTestList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike most date-range lists here, this one takes no SessionID.
        /// </summary>
        public List<BOOPDPrescription> GetOPDPresList(string FDate, string TDate)
        {
            try
            {
                return oDLObj.GetOPDPresList(FDate, TDate);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the bool from DLOPDPrescription.Delete unchanged.
        /// </summary>
        public bool Delete(int ID, int LoginID)
        {
            try
            {
                return oDLObj.Delete(ID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

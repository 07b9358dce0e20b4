/*
 * Reporting doctors are listed (all or active only), fetched, saved and deleted through one
 * DLReportingDoctor. SaveData inserts when ReportingDoctorID is 0 and updates otherwise. Delete
 * takes only the id and no login id. Catches rethrow unchanged.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLReportingDoctor
    {
        Masters.DataAccessLayer.DLReportingDoctor oDLObj = new DLReportingDoctor();

        /// <summary>
        /// A separate call from GetObjectList; the active-only filtering happens in the data layer.
        /// </summary>
        public BOReportingDoctorList GetActiveObjectList()
        {
            try
            {
                return oDLObj.GetActiveObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOReportingDoctorList GetObjectList()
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

        public BOReportingDoctor GetObject(int ReportingDoctorID)
        {
            try
            {
                return oDLObj.GetObject(ReportingDoctorID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOReportingDoctor oBObj)
        {
            try
            {
                // An id of 0 goes to Add, and any other id, such as 5, goes to Update.
                if (oBObj.ReportingDoctorID == 0)
                    return oDLObj.Add(oBObj);
                else
                    return oDLObj.Update(oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, and only the id is forwarded.
        /// </summary>
        public void Delete(int ReportingDoctorID)
        {
            try
            {
                oDLObj.Delete(ReportingDoctorID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

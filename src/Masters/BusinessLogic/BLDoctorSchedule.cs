/*
 * Forwards doctor schedule operations to a private data-layer object. It reads a schedule by ID,
 * saves, deletes by doctor with the acting login, and fetches a doctor's shift list, IPD list and
 * share details. Each of those three per-doctor reads is a separate data-layer call.
 */
namespace Masters.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLDoctorSchedule
    {

        #region Constructor

        public BLDoctorSchedule()
        {
            //Constructor
        }

        #endregion

        /// <summary>
        /// Private, unlike the fields in the other business classes here, but likewise created once
        /// per instance.
        /// </summary>
        private dls.DLDoctorSchedule oDLObj = new dls.DLDoctorSchedule();

        public bos.BODoctorSchedule GetObject(int ID)
        {
            try
            {
                return oDLObj.GetObject(ID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BODoctorSchedule oBODoctorSchedule)
        {
            try
            {
                // Always calls Update, whatever the schedule's ID; this class has no path to Add.
                return oDLObj.Update(oBODoctorSchedule);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<bos.BODoctorShift> GetShiftDetailsByDoctorId(int DoctorId)
        {
            try
            {
                return oDLObj.GetShiftDetailsByDoctorId(DoctorId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<bos.BODoctorIPD> GetIPDDetailsByDoctorId(int DoctorId)
        {
            try
            {
                return oDLObj.GetIPDDetailsByDoctorId(DoctorId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a single share object rather than a list, unlike the shift and IPD methods.
        /// </summary>
        public bos.BODoctorShare GetShareDetailsByDoctorId(int DoctorId)
        {
            try
            {
                return oDLObj.GetShareDetailsByDoctorId(DoctorId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int DoctorId, int LoginID)
        {
            try
            {
                oDLObj.Delete(DoctorId, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}

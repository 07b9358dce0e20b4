/*
 * Handles a doctor's category entries as a batch through a data-layer object: listing by type and
 * doctor, saving a whole list for one doctor, deleting by doctor ID, and reading one entry by
 * doctor and compliment ID.
 */
namespace Masters.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;

    public class BLDoctorCategory
    {
        dls.DLDoctorCategory oDLObj = new dls.DLDoctorCategory();

        #region Constructor
        public BLDoctorCategory()
        {
            //Constructor
        }
        #endregion

        /// <summary>
        /// Delegates to the data layer's GetComplimentList, passing Type and DoctorID unchanged.
        /// </summary>
        public List<bos.BODoctorCategory> GetObjectList(string Type, int DoctorID)
        {
            try
            {
                return oDLObj.GetComplimentList(Type, DoctorID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(List<bos.BODoctorCategory> oBObjList, int DoctorID, int LoginID)
        {
            try
            {
                // Sends the full list with the doctor and login IDs in one call; no
                // insert-or-update choice is made here.
                return oDLObj.Add(oBObjList, DoctorID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int DoctorID)
        {
            try
            {
                oDLObj.Delete(DoctorID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODoctorCategory GetObject(int DoctorID, int ComplimentID)
        {
            try
            {
                return oDLObj.GetObject(DoctorID, ComplimentID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

/*
 * Forwards doctor master operations to a data-layer object: saving, reading and deleting by ID,
 * and listing with an optional All flag. The data-layer field sits after the constructor in the
 * text, but as a field initialiser it is created before the constructor body runs.
 */
namespace Masters.BusinessLogic
{
    using System;
   
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLDoctor
    {
        #region Constructor
        public BLDoctor()
        {
            //Constructor
        }
        #endregion

        dls.DLDoctor oDLDoctor = new dls.DLDoctor();

        public int SaveData(bos.BODoctor oBODoctor)
        {
            try
            {
                // The ID property decides the path: 0 inserts via Add and anything else updates,
                // so 14 updates doctor 14. A null doctor throws before any call.
                if (oBODoctor.ID == 0)
                {
                    return oDLDoctor.Add(oBODoctor);
                }
                else
                {
                    return oDLDoctor.Update(oBODoctor);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODoctor GetObject(int DoctorID)
        {
            try
            {
                return oDLDoctor.GetObject(DoctorID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int DoctorID, int LoginID)
        {
            try
            {
                oDLDoctor.Delete(DoctorID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODoctorList GetObjectList(int All = 0)
        {
            try
            {
                return oDLDoctor.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

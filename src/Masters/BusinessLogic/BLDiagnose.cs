/*
 * Forwards diagnosis records to a data-layer object: list all, read one by ID, delete with the
 * acting login's ID, and save, where the ID picks insert or update.
 */
namespace Masters.BusinessLogic
{
    using System;
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;

    public class BLDiagnose
    {
        /// <summary>
        /// Created per instance and shared by all four methods.
        /// </summary>
        dls.DLDiagnose oDLObj = new dls.DLDiagnose();

        #region Constructor
        public BLDiagnose()
        {
            //Constructor
        }
        #endregion

        public bos.BODiagnoseList GetObjectList()
        {
            try
            {
                return oDLObj.GetObjectList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODiagnose GetObject(int DiagnoseId)
        {
            try
            {
                return oDLObj.GetObject(DiagnoseId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int DiagnoseId, int LoginID)
        {
            try
            {
                oDLObj.Delete(DiagnoseId, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BODiagnose oBODiagnose)
        {
            try
            {
                // DiagnoseId 0 calls Add; any other value, negative included, calls Update, so 6
                // updates record 6. A null argument throws before the data layer is reached.
                if (oBODiagnose.DiagnoseId == 0)
                {
                    return oDLObj.Add(oBODiagnose);
                }
                else
                {
                    return oDLObj.Update(oBODiagnose);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

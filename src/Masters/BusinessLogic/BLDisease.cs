/*
 * Reads disease lists from a data-layer object, either all entries or only active ones. There are
 * no write methods, and each call returns the data layer's list unchanged.
 */
namespace Masters.BusinessLogic
{
    using System;
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;
    
    public class BLDisease
    {
        dls.DLDisease oDLObj = new dls.DLDisease();

        #region Constructor
        public BLDisease()
        {
            //Constructor
        }
        #endregion

        public bos.BODiseaseList GetObjectList()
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

        /// <summary>
        /// Which entries count as active is decided by the data layer.
        /// </summary>
        public bos.BODiseaseList GetActiveObjectList()
        {
            try
            {
                return oDLObj.GetActiveObjectList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

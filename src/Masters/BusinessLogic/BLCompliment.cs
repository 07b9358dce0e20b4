/*
 * Forwards compliment master operations to a data-layer object: listing with an optional All flag,
 * reading and deleting by ID, and saving. Unlike the other delete methods here, Delete hands the
 * data layer's bool back to the caller.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;
    
    public class BLCompliment
    {
        /// <summary>
        /// Created with each instance and shared by every method.
        /// </summary>
        dls.DLCompliment oDLCompliment = new dls.DLCompliment();

        #region  Constructor

        public BLCompliment()
        {
            //Constructor
        }

        #endregion

        public bos.BOComplimentList GetObjectList(int All = 0)
        {
            try
            {
                return oDLCompliment.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCompliment GetObject(int ComplimentID)
        {
            try
            {
                return oDLCompliment.GetObject(ComplimentID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes back the bool from the data layer unchanged; what true and false signal is
        /// decided there.
        /// </summary>
        public bool Delete(int ComplimentID, int LoginID)
        {
            try
            {
                return oDLCompliment.Delete(ComplimentID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BOCompliment oBOCompliment)
        {
            try
            {
                // ComplimentID 0 inserts via Add; any other value updates, so 4 updates compliment
                // 4. A null argument throws first.
                if (oBOCompliment.ComplimentID == 0)
                {
                    return oDLCompliment.Add(oBOCompliment);
                }
                else
                {
                    return oDLCompliment.Update(oBOCompliment);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}

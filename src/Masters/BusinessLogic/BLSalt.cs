/*
 * Salt records are listed, fetched, saved and deleted through one DLSalt. SaveSalt sends a SaltID
 * of 0 to the data layer's SaveSalt and any other id to UpdateSalt. Delete returns the data
 * layer's bool, and catches rethrow unchanged.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;

namespace Masters.BusinessLogic
{
    public class BLSalt
    {
        DLSalt oDLSA = new DLSalt();
        /// <summary>
        /// All defaults to 0 and is forwarded as given.
        /// </summary>
        public BOSaltList GetObjectList(int All = 0)
        {
            try
            {
                return oDLSA.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOSalt GetObject(int SaltID)
        {
            try
            {
                return oDLSA.GetObject(SaltID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveSalt(BOSalt oBOobj)
        {
            try
            {
                // SaltID 0 inserts, while 4 or -1 both update.
                if (oBOobj.SaltID == 0)

                    return oDLSA.SaveSalt(oBOobj);

                else

                    return oDLSA.UpdateSalt(oBOobj);
            }
            catch (Exception)
            {
                throw;
            }
        }


        public bool Delete(int SaltID, int LoginID)
        {
            try
            {
                return oDLSA.Delete(SaltID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

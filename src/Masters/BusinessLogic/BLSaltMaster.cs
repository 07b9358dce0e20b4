/*
 * Same shape as BLSalt but over BOSaltMaster and DLSaltMaster: list, fetch, save and delete, with
 * SaveSalt inserting when SaltID is 0 and updating otherwise. The two classes hold separate
 * data-layer objects and share no state. Catches rethrow unchanged.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;

namespace Masters.BusinessLogic
{
    public class BLSaltMaster
    {
        DLSaltMaster oDLSA = new DLSaltMaster();
        public BOSaltMasterList GetObjectList(int All = 0)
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

        public BOSaltMaster GetObject(int SaltID)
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

        public int SaveSalt(BOSaltMaster oBOobj)
        {
            try
            {
                // SaltID 0 goes to SaveSalt, and any nonzero id goes to UpdateSalt.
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
        /// <summary>
        /// Returns the data layer's bool unchanged.
        /// </summary>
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

/*
 * Forwards HSN master saves, single fetches, deletes and list queries to one DLHSNMaster created
 * with the instance. Each call sits in a try block that rethrows with a bare throw. SaveData
 * recognises a new record by an HSNID of 0.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLHSNMaster
    {
        DLHSNMaster oDLHSN = new DLHSNMaster();

        public int SaveData(BOHSNMaster oBOHSNMaster)
        {
            try
            {
                // HSNID 0 inserts through Add; any nonzero HSNID, even a negative one, updates
                // through Update.
                if (oBOHSNMaster.HSNID == 0)
                {
                    return oDLHSN.Add(oBOHSNMaster);
                }
                else
                {
                    return oDLHSN.Update(oBOHSNMaster);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOHSNMaster GetObject(int HSNID)
        {
            try
            {
                return oDLHSN.GetObject(HSNID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int HSNID, int LoginID)
        {
            try
            {
                oDLHSN.Delete(HSNID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// All defaults to 0 and is handed on unchanged to DLHSNMaster.GetObjectList.
        /// </summary>
        public BOHSNMasterList GetObjectList(int All = 0)
        {
            try
            {
                return oDLHSN.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

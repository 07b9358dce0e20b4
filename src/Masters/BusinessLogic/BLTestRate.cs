/*
 * Forwards test rate lists to one DLTestRate owned by the instance and rethrows any exception
 * unchanged. GetSaveList, SaveData and Delete all take the same mName and mID pair and pass it to
 * the data layer untouched.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public  class BLTestRate
    {
        DLTestRate oDLTestRate = new DLTestRate(); 

        public BLTestRate()
        {
        }

        public BOTestRateList GetObjectList()
        {
            try
            {
                return oDLTestRate.GetObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOTestRateList GetSaveList(string mName, int mID)
        {
            try
            {
                return oDLTestRate.GetSaveList(mName, mID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The whole list goes to a single Save call along with LoginID. There is no Add or Update
        /// split here, unlike the other SaveData methods in this layer.
        /// </summary>
        public int SaveData(BOTestRateList oBOTestRate, string mName, int mID, int LoginID)
        {
            try
            {
                return oDLTestRate.Save(oBOTestRate,mName, mID,LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(string mName, int mID)
        {
            try
            {
                oDLTestRate.Delete(mName,mID);
            }
            catch (Exception)
            {
                throw;
            }
        }

  
    }
}

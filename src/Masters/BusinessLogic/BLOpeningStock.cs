/*
 * Forwards opening stock list, fetch, save and delete calls to one DLOpeningstock instance and
 * rethrows any exception unchanged. SaveData updates only when OpeningID is positive.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLOpeningStock
    {
        private DLOpeningstock oDLObj = new DLOpeningstock();
        /// <summary>
        /// All defaults to 0 and is forwarded unchanged.
        /// </summary>
        public BOOpeningStockList GetObjectList(int All = 0)
        {
            try
            {
                return oDLObj.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOOpeningStock GetObject(int OpeningID)
        {
            try
            {
                return oDLObj.GetObject(OpeningID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int SaveData(BOOpeningStock oBObj)
        {
            try
            {
                // An OpeningID above 0 calls Update, while 0 or a negative value calls Add. For
                // example, OpeningID 12 updates and OpeningID 0 adds.
                if(oBObj.OpeningID > 0)
                {
                    return oDLObj.Update(oBObj);
                }
                else
                {
                    return oDLObj.Add(oBObj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Forwards the ID and login ID to DLOpeningstock.Delete and returns nothing.
        /// </summary>
        public void Delete(int ItemID, int LoginID)
        {
            try
            {
                oDLObj.Delete(ItemID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

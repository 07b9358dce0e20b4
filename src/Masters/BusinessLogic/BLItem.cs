/*
 * Wraps item master operations around one DLItem instance: two list queries, fetch, save and
 * delete. GetItemList returns a DataTable while GetObjectList returns a BOItemList, and both take
 * the same optional All argument. Exceptions pass through unchanged.
 */
using System;
using System.Data;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
namespace Masters.BusinessLogic
{
    public class BLItem
    {
        DLItem oDLItem = new DLItem();

        /// <summary>
        /// All defaults to 0 and is forwarded as is, the same as in GetObjectList.
        /// </summary>
        public DataTable GetItemList(int All = 0)
        {
            try
            {
                return oDLItem.GetItemList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOItemList GetObjectList(int All = 0)
        {
            try
            {
                return oDLItem.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOItem GetObject(int ItemID)
        {
            try
            {
                return oDLItem.GetObject(ItemID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOItem oBOItemMaster)
        {
            try
            {
                // ItemID 0 means a new item and calls Add; any other ItemID calls Update.
                if(oBOItemMaster.ItemID==0)
                {
                    return oDLItem.Add(oBOItemMaster);
                }
                else
                {
                    return oDLItem.Update(oBOItemMaster);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int ItemID, int LoginID)
        {
            try
            {
                oDLItem.Delete(ItemID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

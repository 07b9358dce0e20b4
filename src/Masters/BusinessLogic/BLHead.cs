/*
 * Passes head list, fetch, delete and save calls to one DLHead instance and lets exceptions pass
 * through its bare rethrows. The list is always requested for a given GroupID, and SaveData
 * chooses insert or update from HeadID.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLHead
    {
        DLHead oDLObj = new DLHead();
        /// <summary>
        /// GroupID is required here, unlike the optional filters on other list methods, and is
        /// forwarded as is.
        /// </summary>
        public BOHeadList GetObjectList(int GroupID)
        {
            try
            {
                return oDLObj.GetObjectList(GroupID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOHead GetObject(int HeadID)
        {
            try
            {
                return oDLObj.GetObject(HeadID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int HeadID, int LoginID)
        {
            try
            {
                oDLObj.Delete(HeadID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOHead oBObj)
        {
            try
            {
                // HeadID 0 goes to Add and returns its result; any other HeadID goes to Update.
                if (oBObj.HeadID == 0)
                {
                    return oDLObj.Add(oBObj);
                }
                else
                {
                    return oDLObj.Update(oBObj);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

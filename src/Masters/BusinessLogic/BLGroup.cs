/*
 * Passes group list, fetch, delete and save operations through one DLGroup instance, rethrowing
 * any exception unchanged. Unlike most Delete wrappers here, Delete returns the data layer's
 * string to the caller.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
namespace Masters.BusinessLogic
{
    public class BLGroup
    {
        DLGroup oDLObj = new DLGroup();

        public BOGroupList GetObjectList()
        {
            try
            {
                return oDLObj.GetObjectList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOGroup GetObject(int GroupID)
        {
            try
            {
                return oDLObj.GetObject(GroupID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The returned string comes straight from DLGroup.Delete; this method does not interpret
        /// it.
        /// </summary>
        public string Delete(int GroupID, int LoginID)
        {
            try
            {
                return oDLObj.Delete(GroupID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOGroup oBObj)
        {
            try
            {
                // GroupID 0 means a new group and goes to Add; any other value goes to Update.
                if (oBObj.GroupID == 0)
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

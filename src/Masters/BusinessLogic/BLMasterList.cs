/*
 * Serves master lists and their detail rows through one DLMasterList instance. GetMasterList
 * returns the lists, and GetMasterDetail returns the detail rows of one list by MasterListingID.
 * GetObject, SaveData and Delete work on single detail rows by MasterDetailID. Exceptions are
 * rethrown unchanged.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLMasterList
    {
        /// <summary>
        /// One data-layer object per instance, used by every method.
        /// </summary>
        DLMasterList oDLMaster = new DLMasterList();

        public BOMasterList GetMasterList()
        {
            try
            {
                return oDLMaster.GetMasterList();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Calls DLMasterList.GetMasterDetailList, whose name differs from this wrapper's name.
        /// </summary>
        public BOMasterDetailList GetMasterDetail(int MasterListingID)
        {
            try
            {
                return oDLMaster.GetMasterDetailList(MasterListingID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Takes a MasterDetailID, not a MasterListingID, so it removes a single detail row.
        /// </summary>
        public void Delete(int MasterDetailID, int LoginID)
        {
            try
            {
                oDLMaster.Delete(MasterDetailID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
       

        public int SaveData(BOMasterDetail oBOMasterDetail)
        {
            try
            {
                // MasterDetailID 0 adds a new detail row; any other value updates the existing
                // one.
                if (oBOMasterDetail.MasterDetailID == 0)
                {
                    return oDLMaster.Add(oBOMasterDetail);
                }
                else
                {
                    return  oDLMaster.Update(oBOMasterDetail);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOMasterDetail GetObject(int MasterDetailID)
        {
            try
            {
                return oDLMaster.GetObject(MasterDetailID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    
    }
}

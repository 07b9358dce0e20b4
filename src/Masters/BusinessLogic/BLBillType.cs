/*
 * Forwards bill type master operations to a data-layer object and adds one rule of its own:
 * SaveData chooses between insert and update by the record's ID. Lists can be fetched in full or
 * by form name. Rethrown exceptions reach the caller with their original stack trace.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLBillType
    {
        dls.DLBillType oDLBillType = new dls.DLBillType();

        #region Constructor

        public BLBillType()
        {
            //Constructor
        }
        #endregion

        #region BillType.MST

        /// <summary>
        /// All defaults to 0 and is passed through as given; its meaning is decided by the data
        /// layer.
        /// </summary>
        public bos.BOBillTypeList GetObjectList(int All = 0)
        {
            try
            {
                return oDLBillType.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        
        public bos.BOBillType GetObject(int BillTypeId)
        {
            try
            {
                return oDLBillType.GetObject(BillTypeId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int BillTypeId, int LoginID)
        {
            try
            {
                oDLBillType.Delete(BillTypeId, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BOBillType oBOBillType)
        {
            try
            {
                // An ID of 0 marks a new record and goes to Add; any other value, negative
                // included, goes to Update, so 7 updates record 7. A null argument throws before
                // the data layer is reached.
                if (oBOBillType.BillTypeId == 0)
                {
                    return oDLBillType.Add(oBOBillType);
                }
                else
                {
                    return oDLBillType.Update(oBOBillType);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion 

        public bos.BOBillTypeList GetBillTypeListByFormName(string FormName)
        {
            try
            {
                return oDLBillType.GetBillTypeListByFormName(FormName);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

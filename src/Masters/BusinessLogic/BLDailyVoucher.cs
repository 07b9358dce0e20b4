/*
 * Forwards daily voucher operations to a data-layer object: listing all vouchers, reading and
 * deleting one by ID, and saving, where the ID decides between insert and update.
 */
namespace Masters.BusinessLogic
{
    using System;
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;

    public class BLDailyVoucher
    {
        /// <summary>
        /// Created with each instance and used by every method.
        /// </summary>
        dls.DLDailyVoucher oDLObj = new dls.DLDailyVoucher();

        #region Constructor
        public BLDailyVoucher()
        {
            //Constructor
        }
        #endregion

        public bos.BODailyVoucherList GetObjectList()
        {
            try
            {
                return oDLObj.GetObjectList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODailyVoucher GetObject(int VoucherID)
        {
            try
            {
                return oDLObj.GetObject(VoucherID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int VoucherID, int LoginID)
        {
            try
            {
                oDLObj.Delete(VoucherID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BODailyVoucher oBObj)
        {
            try
            {
                // VoucherID 0 inserts through Add; any non-zero value, negative too, goes to
                // Update, so 21 updates voucher 21. A null voucher throws before any database
                // call.
                if (oBObj.VoucherID == 0)
                {
                    return oDLObj.Add(oBObj);
                }
                else
                {
                    return oDLObj.Update(oBObj);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

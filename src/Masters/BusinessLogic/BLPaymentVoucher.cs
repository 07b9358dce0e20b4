/*
 * Payment voucher operations pass through to one DLPaymentVoucher, which also supplies the active
 * doctor list. SaveData adds when VID is 0 and updates otherwise. Delete forwards the voucher type
 * along with the id. Catches rethrow unchanged.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;

namespace Masters.BusinessLogic
{
    public class BLPaymentVoucher
    {
        DLPaymentVoucher oDLObj = new DLPaymentVoucher();

        public BODoctorList GetActiveDoctorList()
        {
            try
            {
                return oDLObj.GetActiveDoctorList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Dated is a string passed through unparsed, and filtering by date and session happens in
        /// the data layer.
        /// </summary>
        public BOPaymentVoucherList GetObjectList(int SessionID, string Dated)
        {
            try
            {
                return oDLObj.GetObjectList(SessionID, Dated);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOPaymentVoucher GetObject(int VID)
        {
            try
            {
                return oDLObj.GetObject(VID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOPaymentVoucher oBObj)
        {
            try
            {
                // VID 0 marks a new voucher for Add, and any other id goes to Update.
                if (oBObj.VID == 0)
                    return oDLObj.Add(oBObj);
                else
                    return oDLObj.Update(oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// VType is forwarded with the id. Nothing is returned, so failures show only as
        /// exceptions.
        /// </summary>
        public void Delete(int VID, string VType, int LoginID)
        {
            try
            {
                oDLObj.Delete(VID, VType, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

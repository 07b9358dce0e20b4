/*
 * SMS setup records pass through one DLSMSSetup. The operations are list, fetch, delete and save,
 * an existence check on type and recipient, a default-sender check and a read of the default.
 * SaveData adds when SMSSetupID is 0 and updates otherwise. Nothing here calls CheckIsExist before
 * saving, so a caller that wants that check must make it first. Catches rethrow unchanged.
 */
using System;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLSMSSetup
    {
        DLSMSSetup oDLObj = new DLSMSSetup();

        public BOSMSSetupList GetObjectList()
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
        public BOSMSSetup GetObject(int SMSSetupID)
        {
            try
            {
                return oDLObj.GetObject(SMSSetupID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int SMSSetupID, int LoginID)
        {

            try
            {
                oDLObj.Delete(SMSSetupID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOSMSSetup oBOSMSSetup)
        {
            try
            {
                // An id of 0 inserts, and any other id, such as 8, updates.
                if (oBOSMSSetup.SMSSetupID == 0)
                    return oDLObj.Add(oBOSMSSetup);
                else
                    return oDLObj.Update(oBOSMSSetup);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the data layer's bool for the given id, SMSType and SMSTo.
        /// </summary>
        public bool CheckIsExist(int SMSSetupID, string SMSType, string SMSTo)
        {
            try
            {
                return oDLObj.CheckIsExist(SMSSetupID, SMSType, SMSTo);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// To Check whether the any sender id is default
        /// </summary>
        /// <param name="SMSSetupID"></param>
        /// <returns></returns>
        public int CheckDefaultSenderId(int SMSSetupID)
        {
            try
            {
                // The int comes from the data layer unchanged.
                return oDLObj.CheckDefaultSenderId(SMSSetupID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// A read only; the data layer decides which record counts as the default.
        /// </summary>
        public BOSMSSetup GetDefaultSMS()
        {
            try
            {
                return oDLObj.GetDefaultSMS();
            }
            catch (Exception)
            {
                throw;
            }
        }


    }
}

/*
 * SMS settings are listed, fetched, deleted and saved through one DLSMSSetting, which also reports
 * which setting is the default. SaveData adds when SMSSettingID is 0 and updates otherwise.
 * CheckDefaultSenderId and GetDefaultSMS only read, and their rules live in the data layer. All
 * catches rethrow unchanged.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;

namespace Masters.BusinessLogic
{
    public class BLSMSSetting
    {
        DLSMSSetting oDLObj = new DLSMSSetting();

        public BOSMSSettingList GetObjectList()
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
        public BOSMSSetting GetObject(int SMSSettingID)
        {
            try
            {
                return oDLObj.GetObject(SMSSettingID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int SMSSettingID, int LoginID)
        {

            try
            {
                oDLObj.Delete(SMSSettingID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOSMSSetting oBOSMSSetting)
        {
            try
            {
                // SMSSettingID 0 inserts, while an id such as 3 updates the stored setting.
                if (oBOSMSSetting.SMSSettingID == 0)
                    return oDLObj.Add(oBOSMSSetting);
                else
                    return oDLObj.Update(oBOSMSSetting);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// To Check whether the any sender id is default
        /// </summary>
        /// <param name="SMSSettingID"></param>
        /// <returns></returns>
        public int CheckDefaultSenderId(int SMSSettingID)
        {
            try
            {
                // The int returned comes straight from the data layer, and this layer does not
                // interpret it.
                return oDLObj.CheckDefaultSenderId(SMSSettingID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns whichever setting the data layer treats as the default.
        /// </summary>
        public BOSMSSetting GetDefaultSMS()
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

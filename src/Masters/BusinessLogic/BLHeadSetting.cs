/*
 * Forwards head-setting operations to one DLHeadSetting object held for the life of the instance.
 * There are two list methods, both returning a BOHeadSettingList: GetObjectList takes an optional
 * All flag, while GetHeadList takes no arguments. Delete hands back the data layer's bool, and
 * SaveData inserts or updates by HeadSettingID.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLHeadSetting
    {
        DLHeadSetting oDLHeadSetting = new DLHeadSetting();

        public BOHeadSettingList GetObjectList(int All = 0)
        {
            try
            {
                return oDLHeadSetting.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOHeadSettingList GetHeadList()
        {
            try
            {
                return oDLHeadSetting.GetHeadList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOHeadSetting GetObject(int HeadSettingID)
        {
            try
            {
                return oDLHeadSetting.GetObject(HeadSettingID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The bool comes unchanged from DLHeadSetting.Delete. This method does not throw on a
        /// false result, so callers need to check it.
        /// </summary>
        public bool Delete(int HeadSettingID, int LoginID)
        {
            try
            {
                return oDLHeadSetting.Delete(HeadSettingID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOHeadSetting oBOHeadSetting)
        {
            try
            {
                // HeadSettingID 0 calls Add; any other value calls Update.
                if(oBOHeadSetting.HeadSettingID == 0)
                {
                    return oDLHeadSetting.Add(oBOHeadSetting);
                }
                else
                {
                    return oDLHeadSetting.Update(oBOHeadSetting);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

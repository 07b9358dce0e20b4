/*
 * Settings are read and updated through one DLSettings: a forms list, the settings for one form
 * and the full settings list. SaveData always calls Update, so this layer never inserts a setting.
 * Catches rethrow unchanged.
 */
using System;
using System.Collections.Generic;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLSettings
    {
        DLSettings oDLObj = new DLSettings();

        public List<BOForm> GetFormsList()
        {
            try
            {
                return oDLObj.GetFormsList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ShowAll is an int forwarded with the form id, and the data layer decides its effect.
        /// </summary>
        public List<BOSettings> GetSettingListByID(int FormID, int ShowAll)
        {
            try
            {
                return oDLObj.GetSettingListByID(FormID,ShowAll);
            }
            catch (Exception)
            {
                throw;
            }

        }
        public int SaveData(BOSettings oBObj)
        {

            try
            {
                // There is no id check, so every save is an update.
                return oDLObj.Update(oBObj);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public BOSettingList GetSettingList()
        {
            try
            {
                return oDLObj.GetSettingList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

/*
 * Passes panel list, fetch, delete and save requests straight to one data-layer object, and
 * SaveData chooses insert or update from the panel's id. Every catch uses a bare throw, so the
 * data layer's exception reaches the caller unchanged, with its stack trace intact.
 */
using Masters.BusinessObjects;
using Masters.DataAccessLayer;
using System;
using System.Data.SqlClient;

namespace Masters.BusinessLogic
{
    public class BLPanel
    {

        /// <summary>
        /// Each BLPanel instance creates this object, and all of its methods use it.
        /// </summary>
        Masters.DataAccessLayer.DLPanel oDLObj = new DLPanel();


        public BOPanelList GetObjectList(int All = 0)
        {
            try
            {
                return oDLObj.GetObjectList(All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOPanel GetObject(int PanelId)
        {
            try
            {
                return oDLObj.GetObject(PanelId);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public bool Delete(int PanelId, int LoginID)
        {
            try
            {
                return oDLObj.Delete(PanelId, LoginID);
            
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int SaveData(BOPanel oBOPanel)
        {
            try
            {
                // A PanelId of 0 goes to Add. Any other value goes to Update, so 7 updates and so
                // does -1.
                if (oBOPanel.PanelId == 0)
                    return oDLObj.Add(oBOPanel);
                else
                    return oDLObj.Update(oBOPanel);
            }

            catch (Exception)
            {
                throw;
            }

        }
    }
}

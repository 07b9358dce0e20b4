/*
 * Passes a filter string to the data layer and returns the DataTable it gives back. Each instance
 * owns one data-layer object, created along with the instance.
 */
namespace Masters.BusinessLogic
{
    using System;
    using System.Data;
    using drs = Masters.DataAccessLayer;
    using ds = Masters.BusinessObjects;

    public class BLAdminWorkload
    {
        drs.DLAdminWorkload oDLObj = new drs.DLAdminWorkload();

        #region Constructor
        public BLAdminWorkload()
        {
            //Constructor
        }
        #endregion

        public DataTable GetObjectList(string whr)
        {
            try
            {
                return oDLObj.GetObjectList(whr);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

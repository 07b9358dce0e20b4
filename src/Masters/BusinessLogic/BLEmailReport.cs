/*
 * Returns email report entries from a data-layer object for the filter string whr, which is passed
 * through unchanged. Exceptions are rethrown with their original stack trace.
 */
namespace Masters.BusinessLogic
{
    using System;
    using System.Collections.Generic;    
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;

    public class BLEmailReport
    {
        dls.DLEmailReport oDLObj = new dls.DLEmailReport();

        #region Constructor
        public BLEmailReport()
        {
            //Constructor
        }
        #endregion

        public List<bos.BOEmailReport> GetObjectList(string whr)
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

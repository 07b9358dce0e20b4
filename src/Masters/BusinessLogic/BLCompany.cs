/*
 * Returns the company list from a data-layer object, passing All (default 0) through. The field
 * declared after the constructor is still initialised before the constructor body runs.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLCompany
    {
        #region Constructor

        public BLCompany()
        {
            //Constructor
        }
        #endregion

        dls.DLCompany oDLCO = new dls.DLCompany();

        public bos.BOCompanyList GetObjectList(int All = 0)
        {
            try
            {
                return oDLCO.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

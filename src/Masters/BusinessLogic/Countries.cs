/*
 * Returns the country list from the data layer's Countries class, reached through the dls alias
 * since both classes share a name. It has no write methods.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;
    
    public class Countries
    {
        dls.Countries oDLCountries = new dls.Countries();

        #region Constructor

        public Countries()
        {
            //Constructor
        }

        #endregion

        public bos.CountryList GetCountryList()
        {
            try
            {
                return oDLCountries.GetCountryList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }


    }
}

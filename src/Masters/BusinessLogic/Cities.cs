/*
 * Forwards city master operations to the data layer's Cities class, which shares this class's name
 * and is reached through the dls alias. It lists all cities or those of one state, saves, and
 * deletes with the acting login.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;
    
    public class Cities
    {
        dls.Cities oDLCities = new dls.Cities();

        #region Constructor

        public Cities()
        {
            //Constructor
        }

        #endregion

        public bos.CityList GetCityList()
        {
            try
            {
                return oDLCities.GetCityList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// All defaults to 0 and is passed on with the state ID unchanged.
        /// </summary>
        public bos.CityList GetCityListByStateID(int stateID, int All = 0)
        {
            try
            {
                return oDLCities.GetCityListByStateID(stateID, All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int Save(bos.City Obj)
        {
            try
            {
                // CityID 0 inserts via Add; any other value updates, so 2 updates city 2. This
                // method is named Save, not SaveData.
                if (Obj.CityID == 0)
                {
                    return oDLCities.Add(Obj);
                }
                else
                {
                    return oDLCities.Update(Obj);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int CityID, int LoginID)
        {
            try
            {
                oDLCities.Delete(CityID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

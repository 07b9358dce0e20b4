/*
 * Gives the business layer access to countries, states, cities and locations. Country, state and
 * city lists come from new Countries, States or Cities objects created on each call. Location
 * queries and changes go through one Masters.DataAccessLayer.Locations instance held for the life
 * of this object. Exceptions from either source are rethrown unchanged.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class Locations
    {
        /// <summary>
        /// Written with the full namespace because this class is also named Locations, and inside
        /// this namespace the short name would refer to this class.
        /// </summary>
        Masters.DataAccessLayer.Locations oDLLocations = new Masters.DataAccessLayer.Locations();

        public CountryList GetCountryList()
        {
            // The helper is created before the try block, so an exception from its constructor
            // skips the catch; with a bare rethrow the caller sees the same exception either way.
            Countries c = null;
            c = new Countries();
            try
            {
                return c.GetCountryList();  
            }
            catch (Exception)
            {
                throw;
            }
        }

        public StateList GetStateList()
        {
            States c = null;
            c = new States();
            try
            {
                return c.GetStateList();    
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CityList GetCityList()
        {
            Cities c = null;
            c = new Cities();
            try
            {
                return c.GetCityList();    
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// countryID is a byte and is forwarded unchanged.
        /// </summary>
        public StateList GetStateListByCountryID(byte countryID)
        {
            States c = null;
            c = new States();
            try
            {
                return c.GetStateListByCountryID(countryID);    
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes a fixed 0 as the second argument, the same call BLOwner.GetCityListByStateID
        /// makes.
        /// </summary>
        public CityList GetCityListByStateID(short stateID)
        {
            Cities c = null;
            c = new Cities();
            try
            {
                return c.GetCityListByStateID(stateID,0);    
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Goes through the shared location data object rather than a new helper.
        /// </summary>
        public LocationList GetLocationList()
        {
            try
            {
                return oDLLocations.GetLocationList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// cinemaID is a short and is forwarded as is to GetLocationListByCinemaID.
        /// </summary>
        public LocationList GetLocationListByCinemaID(short cinemaID)
        {
            try
            {
                return oDLLocations.GetLocationListByCinemaID(cinemaID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a single Location for the given ID from the data layer.
        /// </summary>
        public Location GetLocationDetails(short locationID)
        {
            try
            {
                return oDLLocations.GetLocationDetails(locationID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards the location ID and login ID and returns nothing.
        /// </summary>
        public void DeleteLocation(short locationID, int loginID)
        {
            try
            {
                oDLLocations.DeleteLocation(locationID, loginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SaveLocation(Location location)
        {
            try
            {
                // LocationID 0 adds and any other value updates. Neither call's result is
                // returned, so callers get no new ID back from this method.
                if (location.LocationID == 0)
                {
                    oDLLocations.AddLocation(location);
                }
                else
                {
                    oDLLocations.UpdateLocation(location);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

    }

}

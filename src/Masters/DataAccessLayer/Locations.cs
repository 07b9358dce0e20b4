/*
 * Reads and maintains location master rows through usp_MASTERS_* procedures, each run by
 * DatabaseHelper.ExecuteQuery with rethrown exceptions. The list and detail reads resolve city,
 * state and country names by calling Cities, States and Countries for each row, so every row costs
 * three further lookups. GetLocationListByCinemaID likewise calls GetLocationName once per row.
 * Writes return nothing, and the class keeps no state between calls.
 */
using Masters.BusinessObjects;
using System;
using Database.DatabaseHelper;
using Database.Common;
using System.Data;

namespace Masters.DataAccessLayer
{
    public class Locations
    {
        public Locations() { }

        /// <summary>
        /// Returns every row of usp_MASTERS_GetLocationList, or an empty list when there are none.
        /// IDs are narrowed with checked conversions: LocationID and StateID to Int16 and CountryID
        /// to Byte, so for example a CountryID of 300 throws OverflowException.
        /// </summary>
        public LocationList GetLocationList()
        {
            string key = "";
            DataTableReader dr;
            LocationList objList = new LocationList();
            Location o = null;
            try
            {
                key = "usp_MASTERS_GetLocationList";

                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key);
                while (dr.Read())
                {
                    o = new Location();
                    o.LocationID = Convert.ToInt16(dr["LocationID"]);
                    o.LocationName = dr["LocationName"].ToString();
                    // LoginID is filled from the CreatedBy column, not from a login column.
                    o.LoginID = Convert.ToInt32(dr["CreatedBy"]);
                    o.CityID = Convert.ToInt32(dr["CityID"]);
                    // Names come from separate lookups rather than from this result set, so a list
                    // of n rows runs 3n extra calls.
                    Cities objT = new Cities();
                   o.CityName=objT.GetCityName(Convert.ToInt32(dr["CityID"]));
                    o.StateID = Convert.ToInt16(dr["StateID"]);
                    States objST = new States();
                    o.StateName = objST.GetStateNameByStateID(Convert.ToInt16(dr["StateID"]));
                    o.CountryID = Convert.ToByte(dr["CountryID"]);
                    Countries objC = new Countries();
                    o.CountryName = objC.GetCountryNameByCountryID(Convert.ToByte(dr["CountryID"]));
                    objList.Add(o);
                }
                return objList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when the procedure yields no row. If it yields several rows, the last one
        /// read wins because each row overwrites o.
        /// </summary>
        public Location GetLocationDetails(Int16 locationID)
        {
            string key = "";
            DataTableReader dr;
            ParameterList parameterList = new ParameterList();
            Location o = null;
            try
            {
                key = "usp_MASTERS_GetLocationByID";
                parameterList.Add(new SQLParameter("@LocationID", locationID));
                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                while (dr.Read())
                {
                    o = new Location();
                    o.LocationID = Convert.ToInt16(dr["LocationID"]);
                    o.LocationName = dr["LocationName"].ToString();
                    o.LoginID = Convert.ToInt32(dr["CreatedBy"]);
                    o.CityID = Convert.ToInt32(dr["CityID"]);
                    Cities objT = new Cities();
                    o.CityName = objT.GetCityName(Convert.ToInt32(dr["CityID"]));
                    o.StateID = Convert.ToInt16(dr["StateID"]);
                    States objST = new States();
                    o.StateName = objST.GetStateNameByStateID(Convert.ToInt16(dr["StateID"]));
                    o.CountryID = Convert.ToByte(dr["CountryID"]);
                    Countries objC = new Countries();
                    o.CountryName = objC.GetCountryNameByCountryID(Convert.ToByte(dr["CountryID"]));
                }
                return o;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Returns 0 when no row matches, and the CityID of the last row when several match.
        /// </summary>
        public int GetCityID(Int16 locationID)
        {
            string key = "";
            int result = 0;
            DataTableReader dr;
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "usp_MASTERS_GetCityIDByLocationID";
                parameterList.Add(new SQLParameter("@LocationID", locationID));
                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                while (dr.Read())
                {
                    result = Convert.ToInt32(dr["CityID"]);
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string when no row matches, and the last row's name when several match.
        /// </summary>
        public string GetLocationName(Int16 locationID)
        {
            string key = "";
            string result = "";
            DataTableReader dr;
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "usp_MASTERS_GetLocationNameByLocationID";
                parameterList.Add(new SQLParameter("@LocationID", locationID));
                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                while (dr.Read())
                {
                    result = dr["LocationName"].ToString();
                }
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Inserts a location and does not read back a new LocationID, so callers must reload to
        /// learn it.
        /// </summary>
        public void AddLocation(Location location)
        {
            string key = "";
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "usp_MASTERS_InsertLocation";
                parameterList.Add(new SQLParameter("@LocationName", location.LocationName));
                parameterList.Add(new SQLParameter("@CityID", location.CityID));
                parameterList.Add(new SQLParameter("@StateID", location.StateID));
                parameterList.Add(new SQLParameter("@CountryID", location.CountryID));
                parameterList.Add(new SQLParameter("@LoginID", location.LoginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes a location by ID and sends loginID along with it.
        /// </summary>
        public void DeleteLocation(Int16 locationID, Int32 loginID)
        {
            string key = "";
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "usp_MASTERS_DeleteLocation";
                parameterList.Add(new SQLParameter("@LocationID", locationID));
                parameterList.Add(new SQLParameter("@loginID", loginID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the row identified by location.LocationID with the name, city, state, country
        /// and login values from the same object.
        /// </summary>
        public void UpdateLocation(Location location)
        {
            string key = "";
            ParameterList parameterList = new ParameterList();
            try
            {
                key = "usp_MASTERS_UpdateLocation";
                parameterList.Add(new SQLParameter("@LocationName", location.LocationName));
                parameterList.Add(new SQLParameter("@CityID", location.CityID));
                parameterList.Add(new SQLParameter("@StateID", location.StateID));
                parameterList.Add(new SQLParameter("@CountryID", location.CountryID));
                parameterList.Add(new SQLParameter("@LoginID", location.LoginID));
                parameterList.Add(new SQLParameter("@LocationID", location.LocationID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(key, parameterList, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }
      
        /// <summary>
        /// Fills only LocationID and LocationName, and the other Location members keep their
        /// defaults. Each name costs a separate GetLocationName query, which returns an empty
        /// string for an ID with no matching row.
        /// </summary>
        public LocationList GetLocationListByCinemaID(Int16 cinemaID)
        {
            string key = "";
            DataTableReader dr;
            ParameterList parameterList = new ParameterList();
            LocationList objList = new LocationList();
            Location o = null;
            try
            {
                key = "usp_MASTERS_GetLocationListByCinemaID";
                parameterList.Add(new SQLParameter("@CinemaID", cinemaID));

                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(key, parameterList);
                while (dr.Read())
                {
                    o = new Location();
                    o.LocationID = Convert.ToInt16(dr["LocationID"]);
                    o.LocationName = GetLocationName(Convert.ToInt16(dr["LocationID"]));
                    objList.Add(o);
                }
                return objList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

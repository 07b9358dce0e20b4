/*
 * Location carries a place name with its city, state and country ids and names, and LocationList
 * is a plain list of them. Its byte CountryID matches Country.CountryID, while LocationID and
 * StateID are short and so top out at 32767.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class Location
    {
        public Location() { }
        public short LocationID { get; set; }
        public string LocationName { get; set; }
        public int CityID { get; set; }
        public string CityName { get; set; }
        public short StateID { get; set; }
        public string StateName { get; set; }
        public byte CountryID { get; set; }
        public string CountryName { get; set; }
        public int LoginID { get; set; }
    }

    public class LocationList : List<Location>
    {
        public LocationList()
        { }
    }
}

/*
 * A city with its state's ID and display name and an int lock flag. These classes are named City
 * and CityList, without the BO prefix.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
    public class City {
        public City() { }
        public int CityID { get; set; }
        public string CityName { get; set; }
        public int StateID { get; set; }
        public string State { get; set; }
        public int IsLock { get; set; }
    }
    public class CityList : List<City> {
        public CityList() {
        }
    }
}

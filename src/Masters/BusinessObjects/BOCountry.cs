/*
 * Country pairs a byte id, so values range from 0 to 255, with a name; CountryList is a plain
 * List<Country>.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class Country
    {
        public Country() { }
        public byte CountryID { get; set; }
        public string CountryName { get; set; }
    }

    public class CountryList : List<Country>
    {
        public CountryList()
        { }
    }
}

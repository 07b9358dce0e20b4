/*
 * Reads country records through two stored procedures. One builds a CountryList of Country objects
 * from every row, and the other looks up a single country's name by ID. Both run one procedure per
 * call with a fresh parameter list and rethrow failures unchanged.
 */
using System;
using Database;
using Database.Common;
using System.Data;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    public class Countries
    {
        public Countries()
        {
        }

        public Masters.BusinessObjects.CountryList GetCountryList()
        {
            string qryPro = "";
            System.Data.DataTableReader dtrCountry;
            Masters.BusinessObjects.CountryList oCountryList = new Masters.BusinessObjects.CountryList();
            Masters.BusinessObjects.Country oCountry = null;

            try
            {
                qryPro = "usp_MASTERS_GetCountryList";
                dtrCountry = ExecuteQuery.ExecuteReader(qryPro);
                while (dtrCountry.Read())
                {
                    oCountry = new Masters.BusinessObjects.Country();

                    // Convert.ToByte limits IDs to 0–255. A stored ID of 300, for example, raises
                    // an OverflowException and aborts the whole list.
                    oCountry.CountryID = Convert.ToByte(dtrCountry["CountryID"]);
                    oCountry.CountryName = dtrCountry["CountryName"].ToString();

                    oCountryList.Add(oCountry);
                }
                return oCountryList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }

        }
        /// <summary>
        /// Returns an empty string when no row matches. If several rows match, the last row's name
        /// is returned, since each Read overwrites CountryName.
        /// </summary>
        public string GetCountryNameByCountryID(byte countryID)
        {
            string qryPro = "";
            string CountryName = "";
            System.Data.DataTableReader dtrCountry;
            ParameterList parameterList = new ParameterList();
            try
            {
                qryPro = "usp_MASTERS_GetCountryNameByCountryID";
                parameterList.Add(new SQLParameter("@CountryID", countryID));


                dtrCountry = ExecuteQuery.ExecuteReader(qryPro, parameterList);
                while (dtrCountry.Read())
                {
                    CountryName = dtrCountry["CountryName"].ToString();
                }
                return CountryName;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }
    
    }
}

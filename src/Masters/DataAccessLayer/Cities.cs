/*
 * Reads and writes city records through stored procedures, turning each result row into a City
 * object inside a CityList and sending City properties as named parameters for insert and update.
 * Every method builds its own ParameterList, runs one procedure through ExecuteQuery, and rethrows
 * any failure unchanged, so calls share no state. Add is the only method that reads a value back:
 * the new city's ID, returned through an input-output parameter.
 */
using System;
using Database;
using Database.Common;
using System.Data;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    public class Cities
    {
        public Cities()
        {
        }

        /// <summary>
        /// Returns an empty list, not null, when the procedure yields no rows, because the list is
        /// created before the query runs.
        /// </summary>
        public Masters.BusinessObjects.CityList GetCityList()
        {
            string qryPro = "";
            System.Data.DataTableReader dtrCity;
            Masters.BusinessObjects.CityList oCityList = new Masters.BusinessObjects.CityList();
            Masters.BusinessObjects.City oCity = null;

            try
            {
                qryPro = "usp_MASTERS_GetCityList";
                dtrCity = ExecuteQuery.ExecuteReader(qryPro);
                while (dtrCity.Read())
                {
                    oCity = new Masters.BusinessObjects.City();

                    // CityID is converted from the raw value and raises an InvalidCastException if
                    // it is null; IsLock goes through its text first, so a null becomes an empty
                    // string and Convert.ToInt32 throws a FormatException.
                    oCity.CityID = Convert.ToInt32(dtrCity["CityID"]);
                    oCity.CityName = dtrCity["CityName"].ToString();
                    oCity.IsLock = Convert.ToInt32(dtrCity["IsLock"].ToString());
                    oCityList.Add(oCity);
                }
                return oCityList;
            }
            catch (Exception)
            {
                // A bare throw passes the original exception and its stack trace up to the caller.
                throw;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Both arguments go to the procedure as named parameters, and a caller that omits All
        /// sends 0. Rows map to City objects the same way as in GetCityList.
        /// </summary>
        public Masters.BusinessObjects.CityList GetCityListByStateID(int stateID, int All = 0)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrCity;
            ParameterList parameterList = new ParameterList();
            Masters.BusinessObjects.CityList oCityList = new Masters.BusinessObjects.CityList();
            Masters.BusinessObjects.City oCity = null;

            try
            {
                qryPro = "usp_MASTERS_GetCityByStateID";
                parameterList.Add(new SQLParameter("@StateID", stateID));
                parameterList.Add(new SQLParameter("@All", All));

                dtrCity = ExecuteQuery.ExecuteReader(qryPro, parameterList);
                while (dtrCity.Read())
                {
                    oCity = new Masters.BusinessObjects.City();

                    oCity.CityID = Convert.ToInt32(dtrCity["CityID"]);
                    oCity.CityName = dtrCity["CityName"].ToString();
                    oCity.IsLock = Convert.ToInt32(dtrCity["IsLock"].ToString());
                    oCityList.Add(oCity);
                }
                return oCityList;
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
        /// Each Read overwrites CityName, so the last row wins, and an empty string comes back when
        /// no row matches.
        /// </summary>
        public string GetCityName(int cityID)
        {
            string qryPro = "";
            string CityName = "";
            System.Data.DataTableReader dtrCity;
            ParameterList parameterList = new ParameterList();
            try
            {
                qryPro = "usp_MASTERS_GetCityNameByCityID";
                parameterList.Add(new SQLParameter("@CityID", cityID));


                dtrCity = ExecuteQuery.ExecuteReader(qryPro, parameterList);
                while (dtrCity.Read())
                {
                    CityName = dtrCity["CityName"].ToString();
                }
                return CityName;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        public Int32 Add(Masters.BusinessObjects.City Obj)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_InsertCity";

                oParameterList.Add(new SQLParameter("@CityID", Obj.CityID));
                // Index 0 means @CityID only because it was added first; adding another parameter
                // ahead of it would mark, and later read back, the wrong one.
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@CityName", Obj.CityName));
                oParameterList.Add(new SQLParameter("@StateID", Obj.StateID));
                oParameterList.Add(new SQLParameter("@IsLock", Obj.IsLock));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                // The result is whatever the procedure leaves in @CityID. For example, sending 0
                // and having the procedure set 42 returns 42.
                return Convert.ToInt32(oParameterList[0].ParameterValue);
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
        /// Returns the CityID it was given rather than anything read from the database.
        /// </summary>
        public Int32 Update(Masters.BusinessObjects.City Obj)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_UpdateCity";

                oParameterList.Add(new SQLParameter("@CityID", Obj.CityID));
                oParameterList.Add(new SQLParameter("@CityName", Obj.CityName));
                oParameterList.Add(new SQLParameter("@StateID", Obj.StateID));
                oParameterList.Add(new SQLParameter("@IsLock", Obj.IsLock));


                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                return Obj.CityID;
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
        /// Nothing is returned, so the caller learns of a failure only through an exception.
        /// </summary>
        public void Delete(Int32 CityID, Int32 LoginID)
        {
            string qryPro = "";
            ParameterList oParameterList = new ParameterList();
            try
            {
                qryPro = "usp_MASTERS_DeleteCity";

                oParameterList.Add(new SQLParameter("@CityID", CityID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);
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

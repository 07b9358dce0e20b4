/*
 * Reads state lookups through three stored procedures: all states, the states of one country, and
 * the name of one state. Each method opens a reader, copies the StateID and StateName columns, and
 * rethrows any exception unchanged. Nothing is held between calls, so the methods are independent
 * of one another.
 */
using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields; each call builds its own list and reader.
    /// </summary>
    public class States
    {
        //***************************************************************************
        // Method Name      : GetStateList
        // Purpose          : Function to fetch all the states
        // Arguments        : None
        // Return Value     : Returns State collection
        // Functions Called : None 
        //***************************************************************************
        public Masters.BusinessObjects.StateList GetStateList()
        {
            // An empty result gives an empty StateList rather than null.
            string spName = "";
            DataTableReader Dr;
            StateList oBList = new StateList();
            State objState = null;

            try
            {
                spName = "usp_MASTERS_GetStateList";

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName);
                while (Dr.Read())
                {
                    objState = new State();
                    // StateID is narrowed to Int16, so an ID above 32767 makes Convert throw
                    // OverflowException.
                    objState.StateID = Convert.ToInt16(Dr["StateID"]);
                    objState.StateName = Dr["StateName"].ToString();

                    oBList.Add(objState);
                }

                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }
        //***************************************************************************
        // Method Name      : GetStateListByCountryID
        // Purpose          : Function to fetch all the states based on country iD
        // Arguments        : Country ID
        // Return Value     : Returns State collection
        // Functions Called : None 
        //***************************************************************************
        public Masters.BusinessObjects.StateList GetStateListByCountryID(Byte countryID)
        {
            // countryID is a Byte, so only IDs from 0 to 255 can be requested; the list is empty
            // when the procedure returns no states for that country.
            string spName = "";
            DataTableReader Dr;
            ParameterList al = new ParameterList();
            StateList oBList = new StateList();
            State objState = null;

            try
            {
                spName = "usp_MASTERS_GetStateByCountryID";

                al.Add(new SQLParameter("@CountryID", countryID));

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, al);
                while (Dr.Read())
                {
                    objState = new State();
                    // StateID is narrowed to Int16 here too, so it has the same 32767 limit as in
                    // GetStateList.
                    objState.StateID = Convert.ToInt16(Dr["StateID"]);
                    objState.StateName = Dr["StateName"].ToString();

                    oBList.Add(objState);
                }

                return oBList;
            }
            catch (Exception)
            {
                throw;
            }
        }


        //***************************************************************************
        // Method Name      : GetStateNameByStateID
        // Purpose          : Function to fetch state name
        // Arguments        : State ID
        // Return Value     : StateName
        // Functions Called : None 
        //***************************************************************************
        public string GetStateNameByStateID(Int16 stateID)
        {
            // stateName is returned as it stands when no row comes back; if several rows come
            // back, the last name read is returned.
            string spName = "";
            string stateName = "";
            DataTableReader Dr;

            ParameterList arlstParams = new ParameterList();

            try
            {
                spName = "usp_MASTERS_GetStateNameByStateID";

                // Int16 is sent, so the state ID has the same range as the StateID values read by
                // the list methods.
                arlstParams.Add(new SQLParameter("@StateID", stateID));  // Input

                // Execute for results.
                Dr = ExecuteQuery.ExecuteReader(spName, arlstParams);
                while (Dr.Read())
                {
                    stateName = Dr["StateName"].ToString();
                }

                return stateName;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

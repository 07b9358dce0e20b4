/*
 * Handles the single owner record through one DLOwner instance. It also offers state and city
 * lists by creating new States and Cities objects on each call. There is no add path, because
 * SaveData always calls Update. MakeNewFY returns the data layer's string.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLOwner
    {
        DLOwner oDLOwner = new DLOwner();

        public StateList GetStateList()
        {
            try
            {
                return new States().GetStateList();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Passes stateID to Cities.GetCityListByStateID with a fixed second argument of 0.
        /// </summary>
        public CityList GetCityListByStateID(short stateID)
        {
            try
            {
                return new Cities().GetCityListByStateID(stateID, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes no ID, so it reads whichever single owner record the data layer returns.
        /// </summary>
        public BOOwner GetObject() 
        {
            try
            {
                return oDLOwner.GetObject();
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Always updates, whatever the object's contents, and returns the data layer's int.
        /// </summary>
        public int SaveData(BOOwner oBOOwner)
        {
            try
            {
                return  oDLOwner.Update(oBOOwner);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string MakeNewFY()
        {
            try
            {
                return oDLOwner.MakeNewFY();
            }
            catch (Exception)
            {
                throw;
            }
        }
    
    }
}

/*
 * Reads state lists through a data-layer class also named States, either every state or the states
 * for one country id.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
   public class States
    {
       /// <summary>
       /// The full namespace is needed because, inside this namespace, the bare name States
       /// resolves to this class rather than the data-layer one.
       /// </summary>
       Masters.DataAccessLayer.States oDLStates = new Masters.DataAccessLayer.States();

       public StateList GetStateList()
       {
           try
           {
               return oDLStates.GetStateList();
           }
           catch (Exception)
           {
               throw;
           }

       }
       /// <summary>
       /// countryID is a byte, so ids above 255 cannot be passed.
       /// </summary>
       public StateList GetStateListByCountryID(byte countryID)
       {
           try
           {
               return oDLStates.GetStateListByCountryID(countryID);
           }
           catch (Exception)
           {
               throw;
           }
       }
    }
}

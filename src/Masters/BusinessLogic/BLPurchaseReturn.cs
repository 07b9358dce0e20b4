/*
 * Purchase returns are saved, listed by date range and session, and fetched by id through one
 * DLPurchaseReturn. SaveData adds when PRID is 0 and updates otherwise, and catches rethrow
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLPurchaseReturn
    {
        DLPurchaseReturn DLobj = new DLPurchaseReturn();
        public int SaveData(BOPurchaseReturn objBO)
        {
            try
            {
                // PRID 0 inserts a new return, and any nonzero PRID updates.
                if (objBO.PRID == 0)
                    return DLobj.Add(objBO);
                else
                    return DLobj.Update(objBO);

            }
            catch (Exception)
            {

                throw;
            }
        }
        

        public List<BOPurchaseReturn> GetObjectList(String FDate, String TDate, int SessionID)
        {
            try
            {
                return DLobj.GetObjectList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        

        /// <summary>
        /// Reads one purchase return by PRID through the return data layer's GetObjectPurchaseByID.
        /// </summary>
        public BOPurchaseReturn GetObjectPurchaseByID(int PRID)
        {
            try
            {
                return DLobj.GetObjectPurchaseByID(PRID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

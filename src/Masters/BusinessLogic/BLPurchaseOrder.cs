/*
 * Purchase orders are saved, listed, fetched and deleted through one DLPurchaseOrder kept by the
 * instance. SaveData tests for a positive POID rather than for zero, so zero and negative ids both
 * insert. Delete returns the data layer's string as it is, and all catches rethrow unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLPurchaseOrder
    {

        DLPurchaseOrder oDLObj = new DLPurchaseOrder();

        public int SaveData(BOPurchaseOrder oBObj)
        {
            try
            {
                // POID 12 updates, while 0 or -3 both go to Add.
                if (oBObj.POID > 0)
                    return oDLObj.Update(oBObj);
                else
                    return oDLObj.Add(oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }


        public List<BOPurchaseOrder> GetObjectList(String FDate, String TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetObjectList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOPurchaseOrder GetPurchaseObject(int POID)
        {
            try
            {
                return oDLObj.GetPurchaseObject(POID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Forwards login with the order id and returns the data layer's string unchanged.
        /// </summary>
        public string DeletePurchaseOrder(int POID, int login)
        {
            try
            {
                return oDLObj.DeletePurchaseOrder(POID,login);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

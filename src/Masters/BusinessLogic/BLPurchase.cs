/*
 * Purchases are saved, listed by date range and session, and fetched through one DLPurchase held
 * by the instance. SaveData inserts when purchaseID is 0 and updates otherwise.
 * GetObjectPurchaseByID uses a type string to pick between two data-layer reads, and
 * GetPurchaseObject fetches by POID. Exceptions are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLPurchase
    {
        /// <summary>
        /// Every method of this instance uses this one object.
        /// </summary>
        DLPurchase DLobj = new DLPurchase();
        public int SaveData(BOPurchase objBO)
        {
            try
            {
                // purchaseID 0 means insert, and any other value, including a negative one, means
                // update.
                if (objBO.purchaseID == 0)
                    return DLobj.Add(objBO);
                else
                    return DLobj.Update(objBO);

            }
            catch (Exception)
            {

                throw;
            }
        }


        public List<BOPurchase> GetObjectList(String FDate, String TDate, int SessionID)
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

        public BOPurchase GetObjectPurchaseByID(int PurchaseID, string type)
        {
            try
            {
                // An empty type string routes to the purchase-return read, and any other value,
                // such as "P", routes to the purchase read. A null type is not equal to "", so it
                // also takes the purchase read.
                if (type == "")
                    return DLobj.GetObjectPurchaseReturnByID(PurchaseID);
                else
                    return DLobj.GetObjectPurchaseByID(PurchaseID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public BOPurchase GetPurchaseObject(int POID)
        {
            try
            {
                return DLobj.GetPurchaseObject(POID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }

}

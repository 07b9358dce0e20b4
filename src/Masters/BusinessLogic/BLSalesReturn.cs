/*
 * Sales returns are saved, listed and fetched through one DLSalesReturn, which also supplies item
 * and batch lookups as DataTables. SaveData adds when SRID is 0 and updates otherwise. The other
 * methods forward their arguments and rethrow any exception unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLSalesReturn
    {
        DLSalesReturn DLobj = new DLSalesReturn();
        public int SaveData(BOSalesReturn objBO)
        {
            try
            {
                // SRID 0 inserts a return, and any other value updates.
                if (objBO.SRID == 0)
                    return DLobj.Add(objBO);
                else
                    return DLobj.Update(objBO);

            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// As in BLSales, CompanyID is passed to the data layer before All, reversing this method's
        /// parameter order.
        /// </summary>
        public DataTable GetItemList(int All, int CompanyID)
        {
            try
            {
                return DLobj.GetItemList(CompanyID, All);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<BOSalesReturn> GetObjectList(String FDate, String TDate, int SessionID)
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
        public DataTable GetBatchList(int ItemID, string Batch)
        {
            try
            {
                return DLobj.GetBatchList(ItemID, Batch);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The parameter is named SalesID, but it goes to DLSalesReturn, so the object returned is
        /// a BOSalesReturn.
        /// </summary>
        public BOSalesReturn GetObjectSalesByID(int SalesID)
        {
            try
            {
                return DLobj.GetObjectSalesByID(SalesID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// The POID is forwarded unchanged to DLSalesReturn.GetSalesObject.
        /// </summary>
        public BOSalesReturn GetSalesObject(int POID)
        {
            try
            {
                return DLobj.GetSalesObject(POID);
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

/*
 * Sales entries are saved, listed and fetched through one DLSales. It also supplies item and batch
 * lookups as DataTables, and OPD prescription lists and objects. SaveData adds when SalesID is 0
 * and updates otherwise. Apart from that branch, every method only forwards its arguments, and
 * each catch rethrows the original exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLSales
    {
        DLSales DLobj = new DLSales();
        public int SaveData(BOSales objBO)
        {
            try
            {
                // SalesID 0 inserts, and any other value updates.
                if (objBO.SalesID == 0)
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
        /// The data layer receives CompanyID first and All second, the reverse of this method's own
        /// parameter order, so callers pass All first here.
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

        public List<BOSales> GetObjectList(String FDate, String TDate, int SessionID)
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
        /// Returns a DataTable whose columns are set by the data layer.
        /// </summary>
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

        public BOSales GetObjectSalesByID(int SalesID)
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
        /// Takes an id named POID and returns a BOSales from DLSales.GetSalesObject.
        /// </summary>
        public BOSales GetSalesObject(int POID)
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

        /// <summary>
        /// Returns BOOPDPrescription rows for the date range and session, not sales rows.
        /// </summary>
        public List<BOOPDPrescription> GetOPDList(String FDate, String TDate, int SessionID)
        {
            try
            {
                return DLobj.GetOPDList(FDate, TDate, SessionID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns a BOSales from DLSales.GetPresObject for the given id.
        /// </summary>
        public BOSales GetPresObject(int POID)
        {
            try
            {
                return DLobj.GetPresObject(POID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}

/*
 * Forwards barcode master operations to a data-layer object: centre and user lookup lists, the
 * full barcode list, single records by ID, deletion, saving, and two integer queries, one by
 * centre and one for the maximum ID. Each method makes one data-layer call and returns its result
 * unchanged. Exceptions are rethrown with a bare throw, so callers see the original stack trace.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLBarcode
    {
        /// <summary>
        /// Created with each instance, before the constructor body runs, and shared by all its
        /// methods, so one instance reuses one data-layer object.
        /// </summary>
        dls.DLBarcode oDLBarcode = new dls.DLBarcode();
        #region Constructor

        public BLBarcode()
        {
            //Constructor
        }

        #endregion

        #region Barcode.mst
        public bos.BOCentreList GetBarcodeCentreList()
        {
            try
            {
                return oDLBarcode.GetBarcodeCentreList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOUsersList GetBarcodeUserList()
        {
            try
            {
                return oDLBarcode.GetBarcodeUserList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOBarcodeList GetObjectList()
        {
            try
            {
                return oDLBarcode.GetObjectList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOBarcode GetObject(int BarcodeMasterID)
        {
            try
            {
                return oDLBarcode.GetObject(BarcodeMasterID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int BarcodeId)
        {
            try
            {
                oDLBarcode.Delete(BarcodeId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Always calls Add; unlike the other SaveData methods here, there is no ID check that
        /// would route to an update.
        /// </summary>
        public int SaveData(bos.BOBarcode oBOBarcode)
        {
            try
            {
                return oDLBarcode.Add(oBOBarcode);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int GetBRNoByCentreId(int CentreId)
        {
            try
            {
                return oDLBarcode.GetBRNoByCentreId(CentreId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int GetMaxBarcodeId()
        {
            try
            {
                return oDLBarcode.GetMaxBarcodeId();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}

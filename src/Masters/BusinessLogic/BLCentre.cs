/*
 * Forwards centre master operations to a data-layer object: the full and active centre lists,
 * centres with bookings in a date range and session, active bill types, single-record reads,
 * deletion by ID with the acting login, and saving. SaveData decides between insert and update
 * from the centre's ID. Every other method returns the data layer's result as is.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;

    public class BLCentre
    {
        /// <summary>
        /// Shared by all methods of one instance and created when the instance is constructed.
        /// </summary>
        dls.DLCentre oDLCentre = new dls.DLCentre();

        #region Constructor

        public BLCentre()
        {
        }

        #endregion

        #region Centre.MST

        public bos.BOBillTypeList GetActiveBillTypeList()
        {
            try
            {
                return oDLCentre.GetActiveBillTypeList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCentreList GetObjectList()
        {
            try
            {
                return oDLCentre.GetObjectList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCentre GetObject(int CentreID)
        {
            try
            {
                return oDLCentre.GetObject(CentreID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int CentreID, int LoginID)
        {
            try
            {
                oDLCentre.Delete(CentreID, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BOCentre oBOCentre)
        {
            try
            {
                // A CentreID of 0 inserts a new centre; any other value updates, so 5 updates
                // centre 5 and -1 also goes to Update. A null centre throws before the data layer
                // is called.
                if (oBOCentre.CentreID == 0)
                {
                    return oDLCentre.Add(oBOCentre);
                }
                else
                {
                    return oDLCentre.Update(oBOCentre);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCentreList GetActiveCentreList()
        {
            try
            {
                return oDLCentre.GetActiveCentreList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public bos.BOCentreList GetBookingwiseCentreList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLCentre.GetBookingwiseCentreList(FDate, TDate, SessionID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}

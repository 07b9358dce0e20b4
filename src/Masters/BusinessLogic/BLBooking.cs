/*
 * Forwards booking operations to a data-layer object: saving a booking registration, reading one
 * back, and finding a booking ID by registration number or barcode within a date and session. It
 * also cancels bookings and lists bookings, OPD entries and tests for a date range or a department
 * and bill type. SaveData is the only method with logic of its own, choosing insert or update from
 * the nested booking's ID. Dates arrive as strings except in GetReceiptNo_Key, which takes a
 * DateTime, and all are passed on unchanged.
 */
namespace Masters.BusinessLogic
{
    using System;
    using System.Data;
    using dls = Masters.DataAccessLayer;
    using bos = Masters.BusinessObjects;
    using System.Collections.Generic;

    public class BLBooking
    {
        /// <summary>
        /// One data-layer object per instance, created before the constructor runs and used by
        /// every method.
        /// </summary>
        dls.DLBooking oDLObj = new dls.DLBooking();

        public int SaveData(bos.BOBookingRegistration oBObj)
        {
            try
            {
                // Only a positive ID counts as existing, so 12 updates booking 12, while 0 or -3
                // both insert. The check reads oBObj.Booking, so a registration whose Booking is
                // null throws NullReferenceException before any database call.
                if (oBObj.Booking.BookingID > 0)
                {
                    return oDLObj.Update(oBObj);
                }
                else { return oDLObj.Add(oBObj); }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public DataTable GetReceiptNo_Key(int BillTypeID, int SessionID, DateTime RDate)
        {
            try
            {
                return oDLObj.GetReceiptNo_Key(BillTypeID, SessionID, RDate);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOBookingRegistration GetBookingObject(int BookingID)
        {
            try
            {
                return oDLObj.GetBookingObject(BookingID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int GetBookingIDByRegNo(long RegNo, string bookingDate, int SessionID)
        {
            try
            {
                return oDLObj.GetBookingIDByRegNo(RegNo, bookingDate, SessionID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int GetBookingIDByBarcode(long Barcode, string bookingDate, int SessionID)
        {
            try
            {
                return oDLObj.GetBookingIDByBarcode(Barcode, bookingDate, SessionID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the remark and the cancelling user's ID through unchanged. It returns nothing, so
        /// success shows only as the absence of an exception.
        /// </summary>
        public void CancelBooking(int BookingID, string CancelRemark, int CancelByID)
        {
            try
            {
                oDLObj.CancelBooking(BookingID, CancelRemark, CancelByID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<bos.BOBooking> GetObjectList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetObjectList(FDate, TDate, SessionID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public DataTable GetTestListByDeptID_BillTypeID(int DeptID, int BillTypeID)
        {
            try
            {
                return oDLObj.GetTestListByDeptID_BillTypeID(DeptID, BillTypeID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public List<bos.BOOPD> GetOPDList(string FDate, string TDate, int SessionID)
        {
            try
            {
                return oDLObj.GetOPDList(FDate, TDate, SessionID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

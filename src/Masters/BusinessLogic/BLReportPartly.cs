/*
 * Reads a list for a date string and a single booking by id through one DLReportPartly, with no
 * writes. Exceptions are rethrown unchanged.
 */
using System;
using Masters.BusinessObjects;
using Masters.DataAccessLayer;

namespace Masters.BusinessLogic
{
    public class BLReportPartly
    {

        DLReportPartly oDLObj = new DLReportPartly();

        public BOReportPartlyList GetObjectList(string Date)
        {
            try
            {
                return oDLObj.GetObjectList(Date);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// IsProfileBreak is forwarded unchanged with the booking id.
        /// </summary>
        public BOReportPartlyBooking GetObject(int BookingID,int IsProfileBreak)
        {
            try
            {
                return oDLObj.GetObject(BookingID,IsProfileBreak);
            }
            catch (Exception)
            {
                throw;
            }
        }

     
    }
}

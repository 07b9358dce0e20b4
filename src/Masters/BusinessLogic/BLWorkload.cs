/*
 * Forwards to one DLWorkload. GetObjectList passes a date range and a whr string and returns a
 * DataTable, and ValidateBooking passes the booking and the validating user and returns the data
 * layer's string. Both rethrow any exception unchanged.
 */
using System;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;
using System.Data;

namespace Masters.BusinessLogic
{
   public class BLWorkload
   {

       DLWorkload oDLObj = new DLWorkload();

       public DataTable GetObjectList(string FromDate, string ToDate, string whr) {
           try {
               return oDLObj.GetObjectList(FromDate, ToDate, whr);
           }
           catch (Exception) {
               throw;
           }
       }

       public string ValidateBooking(int BookingID, int ValidateById) {
           try {
               return oDLObj.ValidateBooking(BookingID, ValidateById);
           }
           catch (Exception) {
               throw;
           }
       }
   }
}

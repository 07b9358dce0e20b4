/*
 * Bundles a patient, a booking, its test items and a receipt with session, login and form IDs.
 * BookingItem is a List<BOBookingItem> that stays null until it is set.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOBookingRegistration{
       public BOPatient Patient { get; set; }
       public BOBooking Booking { get; set; }
       public List<BOBookingItem> BookingItem { get; set; }
       public BOReceipt Receipt { get; set; }
       public int SessionID { get; set; }
       public int LoginID { get; set; }
       public int FormID { get; set; }
       public bool InsertUpdateReceipt { get; set; }
       public int ReceiptCount { get; set; }       
       public bool CanModify { get; set; }
   }
}

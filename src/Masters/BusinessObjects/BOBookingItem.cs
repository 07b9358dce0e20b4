/*
 * One test line on a booking, with the test's codes, rate, department, outsource lab and delivery
 * date. BOBookingItemList is a plain list of these lines.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
  public  class BOBookingItem {
      /// <summary>
      /// TestCode and TestName start as empty strings, so a new item never has them null.
      /// TestInitial and DeliveryDate start null.
      /// </summary>
      public BOBookingItem() {

          this.TestCode = "";
          this.TestName = "";
      }
      
      public int BookingID { get; set; }
      public int BItemOrder { get; set; }
      public int TestID { get; set; }

      public string TestInitial { get; set; }
      public string TestCode { get; set; }
      public string TestName { get; set; }
      public double TestRate { get; set; }

      public string DeliveryDate { get; set; }
      public int OutsourceLabID { get; set; }
      public int DeptID { get; set; }
      public int DeptSNo { get; set; }
      public int LoginID { get; set; }        
  }
   
    public class BOBookingItemList : List<BOBookingItem>
    {
        public BOBookingItemList()
        {
        }
    }
}

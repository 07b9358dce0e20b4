/*
 * Holds a bill type's numbering settings. A group of fields prefixed B and a parallel group
 * prefixed R each hold a prefix, a suffix flag, a counter and a format, alongside lock, delete and
 * audit fields. BOBillTypeList is a plain list of them.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;


namespace Masters.BusinessObjects {
  public class BOBillType {
      public BOBillType() { }
      
      public int BillTypeId { get; set; }
      public string BillName { get; set; }
      public string BPrefix { get; set; }
      public bool IsBSuffix { get; set; }
      /// <summary>
      /// BCounter and RCounter are plain ints with no bounds checks here, and BCounterType has no R
      /// counterpart.
      /// </summary>
      public int BCounter { get; set; }
      public string BFormat { get; set; }
      public string BCounterType { get; set; }

      public string RPrefix { get; set; }
      public bool IsRSuffix { get; set; }
      public int RCounter { get; set; }
      public string RFormat { get; set; }
      public int SessionID { get; set; }
      public bool IsLock { get; set; }
      public bool IsDeleted { get; set; }
      public int LoginID { get; set; }
      public DateTime CreatedAt { get; set; }
      public int CreatedBy { get; set; }
      public DateTime ModifiedAt { get; set; }
      public int ModifiedBy { get; set; }
      public bool CanModify { get; set; }

      
  }


    public class BOBillTypeList : List<BOBillType> {
        public BOBillTypeList() {
        }
    }
}

/*
 * Holds one HSN master row, with BOHSNMasterList as a plain list of them. SGST, CGST and IGST are
 * decimal, so their values are stored in base ten without binary rounding. The class does not add
 * or compare them. BOItem refers to a row through its int HSNID.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOHSNMaster
    {
        public int HSNID { get; set; }
        public string HSN { get; set; }
        public string SName { get; set; }
        public decimal SGST { get; set; }
        public decimal CGST { get; set; }
        public decimal IGST { get; set; }
        public string HSNType { get; set; }
        public int IsLock { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public string upsize_ts { get; set; }
        public bool CanModify { get; set; }
        public BOHSNMaster()
        { }
    }
    public class BOHSNMasterList : List<BOHSNMaster>
    {
        public BOHSNMasterList()
        { }
    }
}

/*
 * Holds one voucher entry as settable properties, with BODailyVoucherList as a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODailyVoucher
    {
        public int VoucherID { get; set; }
        public int VoucherNo { get; set; }
        public int CentreID { get; set; }
        /// <summary>
        /// The date is kept as text; the class applies no format or parsing to it.
        /// </summary>
        public string VoucherDate { get; set; }
        public int HeadGroupID { get; set; }
        public int HeadID { get; set; }
        public double Amount { get; set; }
        public string Narration { get; set; }
        public int LoginID { get; set; }
        public int IsDeleted { get; set; }
        /// <summary>
        /// Name and code fields sit beside the matching ids, and nothing in the class keeps the two
        /// in step.
        /// </summary>
        public string GroupName { get; set; }
        public string HeadName { get; set; }
        public string CentreName { get; set; }
        public string CentreCode { get; set; }
        public BODailyVoucher()
        { }

    }
    public class BODailyVoucherList : List<BODailyVoucher>
    {
        public BODailyVoucherList()
        { }
    }
}

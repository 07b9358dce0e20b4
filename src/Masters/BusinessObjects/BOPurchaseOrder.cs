/*
 * Defines a purchase order record and a list type for it; both hold plain data with no behaviour
 * or validation.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPurchaseOrder
    {
        public int POID { get; set; }
        public int CompanyID { get; set; }
        public string OrderNo { get; set; }
        public int OrderKey { get; set; }
        /// <summary>
        /// The date is kept as a string, so no format is checked here.
        /// </summary>
        public string PODate { get; set; }
        public int LedgerId { get; set; }
        public int SessionID { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }


        /// <summary>
        /// Item has no initializer and is null until assigned, so adding to it first throws a
        /// NullReferenceException.
        /// </summary>
        public List<BOItem> Item { get; set; }
        public string Company { get; set; }
        public string Vendor { get; set; }

        public bool CanModify { get; set; }
    }
    public class BOPurchaseOrderList : List<BOPurchaseOrder>
    {
    }
}

/*
 * Describes a purchase return: header fields, decimal amount totals, and three nested lists of
 * stock-in lines, vendors and companies. The class only stores values and computes none of the
 * totals, and the list type beneath it adds nothing to List<T>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPurchaseReturn
    {        
        /// <summary>
        /// All three lists start null because none has an initializer.
        /// </summary>
        public List<BOStockIN> PurchaseItemList { get; set; }
        public List<BOVendor> Vendor { get; set; }
        public List<BOCompany> Company { get; set; }
        public int PRID { get; set; }
        public int purchaseID { get; set; }
        /// <summary>
        /// Dates here are strings, so parsing and format checks happen outside this class.
        /// </summary>
        public string PRDate { get; set; }
        public string Remark { get; set; }
        public string InvoiceDate { get; set; }
        public int VoucherKey { get; set; }
        public string VoucherNo { get; set; }
        public string BillNo { get; set; }
        public int LedgerID { get; set; }
        public int StateID { get; set; }
        /// <summary>
        /// Each total is stored on its own; nothing here keeps SubTotal, DisAmt, GST, Freight,
        /// AdjAmt and NetAmount consistent with each other.
        /// </summary>
        public decimal SubTotal { get; set; }
        public decimal Disper { get; set; }
        public decimal DisAmt { get; set; }
        public decimal GST { get; set; }
        public decimal Freight { get; set; }
        public decimal Total { get; set; }
        public decimal AdjAmt { get; set; }
        public int AdjType { get; set; }
        public decimal NetAmount { get; set; }        
        public int CompanyID { get; set; }
        public int SessionID { get; set; }
        /// <summary>
        /// IsLock and IsDeleted are ints rather than bools, so any integer value can be stored in
        /// them.
        /// </summary>
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }
        public string CName { get; set; }
        public string VendorName { get; set; }
    }

    public class BOPurchaseReturnList : List<BOPurchaseReturn>
    {
    }
}

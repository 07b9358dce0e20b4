/*
 * Purchase voucher with a list of stocked items, vendor and company lists, dates, voucher and bill
 * numbers, and ledger and state IDs. It also holds money fields, adjustment data, company,
 * session, lock, delete and login IDs, and CName and VendorName for display. Money is decimal
 * here, unlike the double amounts on the billing objects.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
   public class BOPurchase
    {
        public List<BOStockIN> PurchaseItemList { get; set; }
        public List<BOVendor> Vendor { get; set; }
        public List<BOCompany> Company { get; set; }

        public int purchaseID { get; set; }
        public string purchaseDate { get; set; }
        
        public string InvoiceDate { get; set; }
        public int VoucherKey { get; set; }
        public string VoucherNo { get; set; }
        public string BillNo { get; set; }
        public int LedgerID { get; set; }
        public int StateID { get; set; }
        public decimal SubTotal { get; set; }
        public decimal Disper { get; set; }
        public decimal DisAmt { get; set; }
        public decimal GST { get; set; }
        public decimal Freight { get; set; }
        /// <summary>
        /// SubTotal, GST, Freight, Total, AdjAmt and NetAmount are all stored, and none is computed
        /// from the others here.
        /// </summary>
        public decimal Total { get; set; }
        public decimal AdjAmt { get; set; }
        public int AdjType { get; set; }
        public decimal NetAmount { get; set; }
        public int CompanyID { get; set; }
        public int SessionID { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }

        public string CName { get; set; }
        public string VendorName { get; set; }
    }

    public class BOPurchaseList : List<BOPurchase>
    {

    }
}

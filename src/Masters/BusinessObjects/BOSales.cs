/*
 * Describes a sale: its stock-out lines, vendor and company lists, voucher and ledger fields, UHID
 * and doctor id, and decimal totals. The class stores these values only, and BOSalesList adds
 * nothing to List<BOSales>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSales
    {
        /// <summary>
        /// All three lists begin null, since none is initialized.
        /// </summary>
        public List<BOStockOut> SalesItemList { get; set; }
        public List<BOVendor> Vendor { get; set; }
        public List<BOCompany> Company { get; set; }
        public int SalesID { get; set; }

        public string SalesDate { get; set; }
        public string InvoiceDate { get; set; }
        public string Remark { get; set; }
        public int VoucherKey { get; set; }

        public int DoctorID { get; set; }
        public string VoucherNo { get; set; }
        public string Detail { get; set; }
        public int LedgerID { get; set; }
        public int StateID { get; set; }
        public string UHID { get; set; }
        /// <summary>
        /// Totals are plain decimals; this class does not sum the line totals in SalesItemList into
        /// SubTotal.
        /// </summary>
        public decimal SubTotal { get; set; }
        public decimal DisPer { get; set; }
        public decimal DisAmt { get; set; }
        public decimal GST { get; set; }
        public decimal Freight { get; set; }
        public decimal Total { get; set; }
        public decimal AdjAmt { get; set; }
        /// <summary>
        /// AdjType is an int kept beside AdjAmt; this class gives its values no meaning.
        /// </summary>
        public int AdjType { get; set; }
        public decimal NetAmount { get; set; }
        public int CompanyID { get; set; }
        public int SessionID { get; set; }
        public int IsLock { get; set; }
        public int LoginID { get; set; }
    }
    public class BOSalesList : List<BOSales>
    {
    }
}

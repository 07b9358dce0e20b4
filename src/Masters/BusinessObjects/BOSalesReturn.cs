/*
 * Describes a sales return, pairing its own id and date with the original sale's id, number and
 * invoice date, plus stock-in lines and decimal totals. It stores values only, and
 * BOSalesReturnList is a bare list of it.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSalesReturn
    {
        /// <summary>
        /// Return lines use BOStockIN while BOSales lines use BOStockOut, so lines taken from a
        /// sale into a return must be copied field by field between the two types.
        /// </summary>
        public List<BOStockIN> SalesItemList { get; set; }
        public List<BOVendor> Vendor { get; set; }
        public List<BOCompany> Company { get; set; }
        public int SRID { get; set; }
        public string SRDate { get; set; }
        
        public int SalesID { get; set; }
        public string InvoiceDate { get; set; }
        public string SalesNo { get; set; }
        public int VoucherKey { get; set; }
        public string VoucherNo { get; set; }
        public string Detail { get; set; }
        public int LedgerID { get; set; }
        public int StateID { get; set; }
        public decimal SubTotal { get; set; }
        public decimal DisPer { get; set; }
        public decimal DisAmt { get; set; }
        public decimal GST { get; set; }
        public decimal Freight { get; set; }
        public decimal Total { get; set; }
        public decimal AdjAmt { get; set; }
        public int AdjType { get; set; }
        public decimal NetAmount { get; set; }
        public int CompanyID { get; set; }
        public int SessionID { get; set; }
        public int LoginID { get; set; }        
        /// <summary>
        /// Unlike BOPurchaseReturn, this class has no IsDeleted field.
        /// </summary>
        public int IsLock { get; set; }
    }
    public class BOSalesReturnList : List<BOSalesReturn>
    {
    }
}

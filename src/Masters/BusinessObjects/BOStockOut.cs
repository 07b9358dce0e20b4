/*
 * Describes one stock-out line with the same item, batch, quantity, rate and tax fields as
 * BOStockIN, plus CompanyID and SessionID and without ApplyBatch. BOStockOutList adds nothing to
 * List<BOStockOut>.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOStockOut
    {
        public int StockOutID { get; set; }
        public int TransID { get; set; }
        public string TransType { get; set; }
        public int ItemID { get; set; }
        public string Batch { get; set; }
        public string ExpDate { get; set; }
        public string MfgDate { get; set; }
        public int Qty { get; set; }
        public int Deal { get; set; }
        public int Free { get; set; }
        /// <summary>
        /// NetQty, Amount, the tax amounts and Total are stored as given; none of them is derived
        /// here.
        /// </summary>
        public int NetQty { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
        public decimal SGST { get; set; }
        public decimal CGST { get; set; }
        public decimal IGST { get; set; }
        public decimal SGSTAmt { get; set; }
        public decimal CGSTAmt { get; set; }
        public decimal IGSTAmt { get; set; }
        public decimal Total { get; set; }
        public int IsTax { get; set; }
        public string TaxType { get; set; }
        /// <summary>
        /// BOStockIN has neither of these two fields, so copying a stock-out line into a stock-in
        /// line drops them.
        /// </summary>
        public int CompanyID { get; set; }
        public int SessionID { get; set; }
        public int HSNID { get; set; }
        public string HSN { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int Index { get; set; }
    }

    public class BOStockOutList : List<BOStockOut>
    {
    }
}

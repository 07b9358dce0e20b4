/*
 * Describes one stock-in line: item, batch, dates held as strings, quantities as ints, rate and
 * amounts as decimals, per-tax rates and amounts, and item code and name. It performs no
 * arithmetic, and BOStockINList is a plain list.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOStockIN
    {
        public int StockInID { get; set; }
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
        /// NetQty is stored, not computed; nothing here derives it from Qty, Deal and Free.
        /// </summary>
        public int NetQty { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// Each tax rate and its amount are separate fields, so SGSTAmt is not recomputed when SGST
        /// or Amount changes, and likewise for CGST and IGST.
        /// </summary>
        public decimal SGST { get; set; }
        public decimal CGST { get; set; }
        public decimal IGST { get; set; }
        public decimal SGSTAmt { get; set; }
        public decimal CGSTAmt { get; set; }
        public decimal IGSTAmt { get; set; }
        public decimal Total { get; set; }
        public int IsTax { get; set; }
        public string TaxType { get; set; }
        public int HSNID { get; set; }
        public string HSN { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        
        /// <summary>
        /// Index and ApplyBatch sit apart from the line data; this class assigns neither.
        /// </summary>
        public int Index { get; set; }
        public string ApplyBatch { get; set; }
    }

    public class BOStockINList : List<BOStockIN>
    {
    }
}

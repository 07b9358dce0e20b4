/*
 * Holds one item record as settable properties, with BOItemList as a plain List<BOItem>. MRP,
 * PRate, SRate, TotalQty and TotalAmount are decimal, while qty is an int and so holds whole
 * numbers only.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOItem
    {
        public int ItemID { get; set; }
        public String ItemCode { get; set; }
        public String ItemName { get; set; }
        public String PrintName { get; set; }
        public int LedgerID { get; set; }
        public int ItemCompanyID { get; set; }
        public String Packing { get; set; }
        public String Conversions { get; set; }
        public String BoxQty { get; set; }
        public String Tax { get; set; }
        public int HSNID { get; set; }
        public Decimal GST { get; set; }
        public int TypeID { get; set; }
        public String Location { get; set; }
        /// <summary>
        /// Flag-like fields such as IsDecimal, Negative, Narcotic and ApplyBatch are text, so the
        /// caller decides which strings mean yes or no.
        /// </summary>
        public String IsDecimal { get; set; }
        public String Negative { get; set; }
        public String Unit { get; set; }
        public int Deal { get; set; }
        public int Free { get; set; }
        public int MinStock { get; set; }
        public int SaltID { get; set; }
        public String Narcotic { get; set; }
        public String ScheduleH1 { get; set; }
        public string ScheduleH { get; set; }
        public Decimal MRP { get; set; }
        public Decimal PRate { get; set; }
        public Decimal SRate { get; set; }
        public String ApplyBatch { get; set; }
        public int MinExp { get; set; }
        public int IsLock { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
        public Decimal TotalQty { get; set; }
        public Decimal TotalAmount { get; set; }
        /// <summary>
        /// The dates are held as text, with no parsing.
        /// </summary>
        public String mfgDate { get; set; }
        public String expDate { get; set; }
        public int qty { get; set; }
        /// <summary>
        /// A plain int set by the caller; the class never fills it in.
        /// </summary>
        public int Index { get; set; }
        public BOItem()
        { }
    }
    public class BOItemList : List<BOItem>
    {
        public BOItemList()
        { }
    }
}

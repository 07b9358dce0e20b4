/*
 * Opening stock entry with a stock list, a single stock record, an item list, and item, company,
 * date, session and login fields. BOOpeningStockList is a plain list of them.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOpeningStock
    {
        public int OpeningID { get; set; }

        public List<BOStockIN> StockIn { get; set; }
        public BOStockIN Stock { get; set; }
        public List<BOItem> Item { get; set; }
        public string Dated { get; set; }
        public int ItemID { get; set; }
        public string ItemName { get; set; }
        public string Size { get; set; }
        public int CompanyID { get; set; }
        public string Company { get; set; }
        public int SessionID { get; set; }
        /// <summary>
        /// Typed int here, not bool, so callers compare it against numbers.
        /// </summary>
        public int IsLock { get; set; }
        public int LoginID { get; set; }
    }

    public class BOOpeningStockList : List<BOOpeningStock>
    {

    }
}

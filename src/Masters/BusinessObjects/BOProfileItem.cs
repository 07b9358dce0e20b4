/*
 * One test inside a profile, with profile and test IDs, an order value, and text lists of test IDs
 * and names.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
	public class BOProfileItem
	{
        /// <summary>
        /// Sets all four strings to empty so none is null after construction.
        /// </summary>
        public BOProfileItem()
        {
            TestCode = "";
            TestName = "";
            TestList = "";
            TestIDList = "";
        }
        public int ProfileID { get; set; }
        public int ProfileTestID { get; set; }
        public int ProfileItemOrder { get; set; }
        public string TestIDList { get; set; }       
        public string TestList { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
	}

    public class BOProfileItemList : List<BOProfileItem>
    {
    }
}

/*
 * BOMaster pairs a MasterListingID with a Field text, and BOMasterList is a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOMaster
    {
        public int MasterListingID { get; set; }
        public string Field { get; set; }
        public BOMaster()
        { }
    }
    public class BOMasterList : List<BOMaster>
    {
        public BOMasterList()
        { }
    }
}

/*
 * BOHead places a head under a group through GroupID and holds its own HeadID and name; BOHeadList
 * is a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOHead
    {
        public int GroupID { get; set; }
        public int HeadID { get; set; }
        public string HeadName { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }
        public BOHead()
        { }
    }
    public class BOHeadList : List<BOHead>
    {
        public BOHeadList()
        { }
    }
}

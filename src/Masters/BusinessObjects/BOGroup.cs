/*
 * BOGroup holds a GroupID and a name with int lock and delete flags; BOHead refers to a group by
 * the same int GroupID.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOGroup
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }
        public BOGroup()
        { }
    }
    public class BOGroupList : List<BOGroup>
    {
        public BOGroupList()
        { }
    }
}

/*
 * BOMainHead pairs an int HeadId with a name; BODepartment points to one through MainHeadId.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOMainHead
    {
        public int HeadId { get; set; }
        public string HeadName { get; set; }
        public BOMainHead()
        { }
    }
    public class BOMainHeadList : List<BOMainHead>
    {
        public BOMainHeadList()
        { }
    }
}

/*
 * BOCustom pairs an int id with a name, and BOCustomList is a plain List<BOCustom> with no added
 * members.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOCustom
    {
        public int CustomId { get; set; }
        public string CustomName { get; set; }
        public BOCustom()
        { }
    }
    public class BOCustomList : List<BOCustom>
    {
        public BOCustomList()
        { }
    }
}

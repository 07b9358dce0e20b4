/*
 * BOHelpKey pairs an int HKId with HKName, and BOHelpKeyList is a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOHelpKey
    {
        public int HKId { get; set; }
        public string HKName { get; set; }
        public BOHelpKey()
        { }
    }
    public class BOHelpKeyList : List<BOHelpKey>
    {
        public BOHelpKeyList()
        { }
    }
}

/*
 * BODocType pairs an int id with a name, and BODocTypeList is a plain List<BODocType>.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODocType
    {
        public BODocType()
        { }
        public int DocTypeId { get; set; }
        public string DocTypeName { get; set; }
    }
    public class BODocTypeList : List<BODocType>
    {
        public BODocTypeList()
        { }
    }
}

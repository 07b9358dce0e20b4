/*
 * BODisease holds an id, a name and two bool flags that default to false; BODiseaseList is a plain
 * list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODisease
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public BODisease()
        { }
    }
    public class BODiseaseList : List<BODisease>
    {
        public BODiseaseList()
        { }
    }
}

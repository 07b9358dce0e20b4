/*
 * Holds two small lookup types, BOItemCompany and BOItemType, plus a plain list type for each.
 * Each has an int id, a name text, bool lock and delete flags and a LoginID. BOItem refers to them
 * through ItemCompanyID and TypeID.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOItemCompany
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public BOItemCompany()
        { }
    }
    public class BOItemType
    {
        public int ID { get; set; }
        public string Type { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public BOItemType()
        { }
    }
    public class BOItemCompanyList : List<BOItemCompany>
    {
        public BOItemCompanyList()
        { }
    }
    public class BOItemTypeList : List<BOItemType>
    {
        public BOItemTypeList()
        { }
    }
}

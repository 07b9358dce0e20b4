/*
 * Test group record with ordering, department, type and result-type fields, bool lock flags and
 * DateTime audit fields, plus a bare list type.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOTestGroup
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int GroupSNo { get; set; }
        public int DeptID { get; set; }
        public string GroupType { get; set; }
        /// <summary>
        /// SampleRequired is an int, not a bool, so values other than zero and one can be stored.
        /// </summary>
        public int SampleRequired { get; set; }
        public string ResultType { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The audit ids here are named CreatedBy and ModifiedBy, whereas BOTest uses CreatedById
        /// and ModifiedById, so mapping code cannot share names between the two.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int LoginID { get; set; }
        public Boolean CanModify { get; set; }
    }

    public class BOTestGroupList : List<BOTestGroup>
    {
    }
}

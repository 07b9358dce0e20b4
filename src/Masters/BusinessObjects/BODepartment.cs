/*
 * Holds one department record as settable properties, with BODepartmentList as a plain
 * List<BODepartment>. Id fields such as MainHeadId and CustomId are ints, matching
 * BOMainHead.HeadId and BOCustom.CustomId, so values from those lists can be assigned directly.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODepartment
    {
        public int DeptId { get; set; }
        public int DeptSNo { get; set; }
        public string DeptCode { get; set; }
        public string DeptName { get; set; }
        public int MainHeadId { get; set; }
        public int AccountId { get; set; }
        public int BillTypeId { get; set; }
        /// <summary>
        /// The counter and text fields are only stored; the class builds no number from
        /// StartCounter, Prefix or Suffix.
        /// </summary>
        public int StartCounter { get; set; }
        public string CounterType { get; set; }
        public string CounterShift { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int CustomId { get; set; }
        public string DeptType { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        /// <summary>
        /// Unset DateTime values stay at DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public BODepartment()
        { }
    }
    public class BODepartmentList : List<BODepartment>
    {
        public BODepartmentList()
        { }
    }
}

/*
 * Holds one employee record as settable properties, with BOEmployeeList as a plain
 * List<BOEmployee>.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOEmployee
    {
        public BOEmployee()
        { }
        public int EmpId { get; set; }
        public string EmpName { get; set; }
        public string EmpCode { get; set; }
        public int EmpTypeId { get; set; }
        public int DeptId { get; set; }
        public string Initial { get; set; }
        public string Sex { get; set; }
        public string Designation { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Text, not a number; the class does no arithmetic on it.
        /// </summary>
        public string Charge { get; set; }
        public int AreaId { get; set; }
        /// <summary>
        /// Birth and joining dates are text, while CreatedAt and ModifiedAt below are DateTime
        /// values that default to DateTime.MinValue.
        /// </summary>
        public string DOB { get; set; }
        public string DOJ { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        /// <summary>
        /// A plain flag set by the caller; nothing in the class reads it.
        /// </summary>
        public bool CanModify { get; set; }
    }
    public class BOEmployeeList : List<BOEmployee>
    {
        public BOEmployeeList()
        { }
    }
}

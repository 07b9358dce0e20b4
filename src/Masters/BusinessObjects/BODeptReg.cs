/*
 * BODeptReg links a department id and a booking id to a DeptRegNo, with its date held as text;
 * BODeptRegList is a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODeptReg
    {
        public int ID { get; set; }
        public string Dated { get; set; }
        public int DeptID { get; set; }
        public int BookingID { get; set; }
        public int DeptRegNo { get; set; }
        public BODeptReg()
        { }
    }
    public class BODeptRegList : List<BODeptReg>
    {
        public BODeptRegList()
        { }
    }
}

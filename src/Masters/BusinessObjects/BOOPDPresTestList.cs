/*
 * A single test entry with test ID, code and name and its department ID and name.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDPresTestList
    {
        public int TestID { get; set; }
        public int DeptID { get; set; }
        public string DeptName { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
    }
}

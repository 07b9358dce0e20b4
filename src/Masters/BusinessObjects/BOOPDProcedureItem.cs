/*
 * Holds one item row of an OPD procedure, tied to its header through OPDProcedureID, with test
 * fields, rate, quantity and amount.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDProcedureItem
    {

        public BOOPDProcedureItem()
        {
            // Only TestCode and TestName start as empty strings; TestInitial and DeliveryDate stay
            // null until set.
            TestCode = ""; TestName = "";
        }
        public int OPDProcedureID { set; get; }
        public int PItemOrder { set; get; }
        public int TestID { set; get; }
        public string TestInitial { set; get; }
        public string TestCode { set; get; }
        public string TestName { set; get; }
        public double TestRate { set; get; }
        public int Qty { set; get; }
        /// <summary>
        /// TestAmount is stored as given; nothing here derives it from TestRate and Qty.
        /// </summary>
        public double TestAmount { set; get; }
        public string DeliveryDate { set; get; }
        public int OutsourceLabID { set; get; }
        public int DeptID { set; get; }
        public int DeptSNo { set; get; }
        public int LoginID { set; get; }
    }
}

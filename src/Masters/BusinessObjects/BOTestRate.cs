/*
 * Holds a test's serial number, code, name, rate, net rate and PISN, with a bare list type for
 * rows.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOTestRate
    {
        /// <summary>
        /// Strings start as empty text, so TestCode, TestName and PISN read as "" rather than null
        /// on a new row; LoginID is not set and keeps its zero default.
        /// </summary>
        public BOTestRate()
        {

            SNo = 0;
            TestID = 0;
            TestCode = "";
            TestName = "";
            Rate = 0;
            NetRate = 0;
            PISN = "";
        }

        public int SNo { get; set; }
        public int TestID { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
        public double Rate { get; set; }
        public double NetRate { get; set; }
        public int  LoginID { get; set; }
        public string PISN { get; set; }
    }

    public class BOTestRateList : List<BOTestRate>
    {
    }
}

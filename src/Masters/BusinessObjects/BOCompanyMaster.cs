/*
 * Holds a company's numbering settings. Four parallel groups prefixed P, PR, S and SR each hold a
 * prefix, suffix, counter, counter start, format and custom value. BOCompanyMasterList is a plain
 * list of them.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOCompanyMaster {
       public BOCompanyMaster() { }
       public int CompanyID { get; set; }
        public string CompanyType { get; set; }
        public string PPrefix { get; set; }
        public string PSuffix { get; set; }
        /// <summary>
        /// Every counter and counter start in all four groups is a string, so any conversion to a
        /// number is left to the code that reads it.
        /// </summary>
        public string PCounter { get; set; }
        public string PCounterStart { get; set; }
        public string PFormat { get; set; }
        public string PCustom { get; set; }

        public string PRPrefix { get; set; }
        public string PRSuffix { get; set; }
        public string PRCounter { get; set; }
        public string PRCounterStart { get; set; }
        public string PRFormat { get; set; }
        public string PRCustom { get; set; }

        public string SPrefix { get; set; }
        public string SSuffix { get; set; }
        public string SCounter { get; set; }
        public string SCounterStart { get; set; }
        public string SFormat { get; set; }
        public string SCustom { get; set; }

        public string SRPrefix { get; set; }
        public string SRSuffix { get; set; }
        public string SRCounter { get; set; }
        public string SRCounterStart { get; set; }
        public string SRFormat { get; set; }
        public string SRCustom { get; set; }
       
        /// <summary>
        /// IsLock is a short and CanModify is a bool. The two are separate fields, and nothing here
        /// links them.
        /// </summary>
        public short IsLock { get; set; }
        public int LoginId { get; set; }
        public bool CanModify { get; set; }
    }
   public class BOCompanyMasterList : List<BOCompanyMaster> {
       public BOCompanyMasterList() {}
   }
}

/*
 * Holds one diagnose record as settable properties, with BODiagnoseList as a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODiagnose
    {
        public int DiagnoseId { get; set; }
        public string DiagnoseCode { get; set; }
        public string DiagnoseName { get; set; }
        public string GroupName { get; set; }
        public string Detail { get; set; }
        /// <summary>
        /// IsLock and IsDeleted are ints here, unlike the bool flags in BODisease, so the caller
        /// picks the numbers.
        /// </summary>
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }
        public BODiagnose()
        { }
    }
    public class BODiagnoseList : List<BODiagnose>
     {
         public BODiagnoseList()
         { }
     }
}

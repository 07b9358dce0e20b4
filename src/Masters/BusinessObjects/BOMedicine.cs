/*
 * Describes a medicine by code, names, salt, type, dosage, days and company, plus SaltName and
 * CName text. BOMedicineList is a plain list of them.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOMedicine
    {
        public int MedID { get;set; }
        public string MedCode { get; set; }
        public string MedName { get; set; }
        public string GenricName { get; set; }
        public int SaltID { get; set; }
        public string MedType { get; set; }
        public string Dosage { get; set; }
        public string DosageRemark { get; set; }
        public int Days { get; set; }
        public int CompanyID { get; set; }
        public bool IsExternal { get; set; }
        public bool IsLock { get; set; }
        public int LoginID { get;set; }
        /// <summary>
        /// These name fields sit beside the numeric SaltID and CompanyID, and nothing here keeps
        /// each pair consistent.
        /// </summary>
        public string SaltName { get; set; }
        public string CName { get; set; }
    }

    public class BOMedicineList : List<BOMedicine>
    {

    }
}

/*
 * Fuller salt record with text fields such as indication, dosage, side effects and precautions,
 * and flags for lock, deletion and modification. It shares the SaltID name with BOSalt, but the
 * two types are unrelated in code.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSaltMaster
    {
        public int SaltID { get; set; }
        public string Salt { get; set; }
        public string Indication { get; set; }
        public string Dosage { get; set; }
        public string SideEffects { get; set; }
        public string Precautions { get; set; }
        public string Drug { get; set; }
        /// <summary>
        /// These three are strings, not bools, so their accepted values are not fixed here.
        /// </summary>
        public string ScheduleH { get; set; }
        public string ScheduleH1 { get; set; }
        public string Narcotic { get; set; }
        public string Remark { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
    }

    public class BOSaltMasterList : List<BOSaltMaster>
    {
    }
}

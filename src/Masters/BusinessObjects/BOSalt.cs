/*
 * Minimal salt record with bool lock and delete flags and a LoginID, plus a bare list type.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSalt
    {
        public int SaltID { get; set; }
        public string SaltName { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
    }

    public class BOSaltList : List<BOSalt>
    {
    }
}

/*
 * Role record with lock and deletion flags held as ints, plus a bare list type for it.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BORole
    {
        public int RoleID { get; set; }
        public string Role { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }

    }

    public class BORoleList : List<BORole>
    {
    }
}

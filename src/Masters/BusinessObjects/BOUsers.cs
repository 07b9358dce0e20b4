/*
 * User account record with login name, password, contact details, role id, and lock and delete
 * fields, plus a bare list type.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOUsers
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public int RoleID { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// IsLock is Boolean while IsDeleted is an int, so each needs its own mapping.
        /// </summary>
        public Boolean IsLock { get; set; }
        public int IsLockByID { get; set; }
        public int IsDeleted { get; set; }
        public int LoginID { get; set; }

        /// <summary>
        /// Role carries a name beside RoleID; nothing here keeps the two consistent.
        /// </summary>
        public string Role { get; set; }
    }

    public class BOUsersList : List<BOUsers>
    {
    }
    
}

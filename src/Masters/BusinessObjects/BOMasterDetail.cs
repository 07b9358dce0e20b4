/*
 * One value row under a master listing, with a lock flag, a soft-delete flag, audit fields and
 * CanModify. BOMasterDetailList adds nothing to List<BOMasterDetail>.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOMasterDetail
    {
        public int MasterDetailID { get; set; }
        public int MasterListingID { get; set; }
        public string FieldValue { get; set; }
        public bool IsLock { get; set; }
        public int LoginID { get; set; }
        /// <summary>
        /// DateTime fields default to DateTime.MinValue when not set.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public bool IsDeleted { get; set; }


        public bool CanModify { get; set; }

    }

    public class BOMasterDetailList : List<BOMasterDetail>
    {
    }
}

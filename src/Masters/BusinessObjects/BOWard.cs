/*
 * Describes one ward with its charges, checkout time, hour-basis and ICU flags, lock and delete
 * flags, and creation and modification stamps. It also carries its rooms and its ward charges as
 * nested lists.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOWard
    {
        public int WardID { set; get; }
        public string WardName { set; get; }
        public double Charges { set; get; }
        public string CheckoutTime { set; get; }
        public bool HourBasis { set; get; }
        public bool ICURoom { set; get; }
        public bool IsLock { set; get; }
        public bool IsDeleted { set; get; }
        public DateTime CreatedAt { set; get; }
        public int CreatedBy { set; get; }
        public DateTime ModifiedAt { set; get; }
        public int ModifiedBy { set; get; }

        /// <summary>
        /// This class never creates either list, so both stay null until a caller assigns them.
        /// </summary>
        public List<BORoom> WardRoomList { set; get; }
        public List<BOWardCharges> WardChargesList { set; get; }
        public int LoginID { set; get; }
    }
}

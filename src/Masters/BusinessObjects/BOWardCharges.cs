/*
 * Links one charge amount to a ward through WardID and to HeadSettingID, with Head and ChargeName
 * text and a lock flag.
 */
namespace Masters.BusinessObjects
{
    public class BOWardCharges
    {
        public int WardChargeId { set; get; }
        public int HeadSettingID { set; get; }
        public int WardID { set; get; }
        public double ChargeAmount { set; get; }
        public bool IsLock { set; get; }
        public string Head { set; get; }
        public string ChargeName { set; get; }
    }
}

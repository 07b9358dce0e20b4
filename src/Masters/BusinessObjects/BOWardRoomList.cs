namespace Masters.BusinessObjects
{
    /// <summary>
    /// Holds a single flat row that merges ward fields with one room's fields plus Patient and
    /// Title text; despite its name it is not a collection. WRate is a string while Rate and
    /// Charges are double.
    /// </summary>
    public class BOWardRoomList
    {
        public int WardID { set; get; }
        public string WardName { set; get; }
        public double Charges { set; get; }
        public string CheckoutTime { set; get; }
        public string WRate { set; get; }
        public bool HourBasis { set; get; }
        public bool ICURoom { set; get; }
        public int RoomId { set; get; }
        public string RoomNo { set; get; }
        public double Rate { set; get; }
        public string Patient { set; get; }
        public string Title { set; get; }
    }
}

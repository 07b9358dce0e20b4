/*
 * Describes one room tied to a ward by WardID, with a rate, a lock flag, and the text fields
 * Room_Ward_Rate and WardName.
 */
namespace Masters.BusinessObjects
{
    public class BORoom
    {
        public int RoomId { set; get; }
        public int WardID { set; get; }
        public string RoomNo { set; get; }
        public double Rate { set; get; }
        public bool IsLock { set; get; }

        public string Room_Ward_Rate { set; get; }

        public string WardName { set; get; }
    }
}

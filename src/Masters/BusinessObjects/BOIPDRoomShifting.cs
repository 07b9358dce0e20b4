/*
 * One room-shift entry with a charge record ID, date and time strings, and a room number and room
 * ID.
 */
namespace Masters.BusinessObjects
{
    public class BOIPDRoomShifting
    {
        public int PCID { get; set; }
        public string Dated { get; set; }
        public string Timed { get; set; }
        public string RoomNo { get; set; }
        public int RoomID { get; set; }
    }
}

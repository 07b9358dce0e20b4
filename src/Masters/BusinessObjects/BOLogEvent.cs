/*
 * BOLogEvent records form, button and login ids with a registration id and number; all are
 * settable and default to zero or null.
 */
namespace Masters.BusinessObjects
{
    public class BOLogEvent
    {
        public int LogID { get; set; }
        public int FormID { get; set; }
        public int ButtonID { get; set; }
        public int LoginID { get; set; }
        public int RegID { get; set; }
        public string RegNo { get; set; }
        public BOLogEvent()
        { }
    }
}

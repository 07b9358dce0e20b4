/*
 * Pairs a numeric message id with its text; it has no logic.
 */
namespace Masters.BusinessObjects
{
    public class BOResultMsg
    {
        public int MsgID { get; set; }
        public string Msg { get; set; }
    }
}

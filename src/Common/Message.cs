/*
 * Sets a Label's text and colours it by message type: red for Critical and Failure, black for
 * Normal and Success. Any other MessageType value leaves the label's existing ForeColor as it was.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Drawing;

namespace Common
{
    public class Message
    {
        public Message()
        {
        }

        public static void ShowMessage(Label controlMessage, string message, MessageType msgType)
        {
            controlMessage.Text = message;
            switch (msgType)
            {
                case MessageType.Critical:
                case MessageType.Failure:
                    controlMessage.ForeColor = Color.Red;
                    break;

                case MessageType.Normal:
                case MessageType.Success:
                    controlMessage.ForeColor = Color.Black;
                    break;
            }
        }
    }
}

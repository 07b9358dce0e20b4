/*
 * Defines four message kinds; MIS passes Normal to Message.ShowMessage to clear the master page's
 * message.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Daltara.Common;


namespace Common
{
    public enum MessageType
    {
        Normal, Critical,Success,Failure
    }
}

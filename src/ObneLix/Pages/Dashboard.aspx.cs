using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObneLix.Pages
{
    public partial class Dashboard : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

/*
 * User control whose load handler is empty, so none of its search fields get server-side setup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;

namespace ObneLix.UC
{
    public partial class OPDSearch : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}

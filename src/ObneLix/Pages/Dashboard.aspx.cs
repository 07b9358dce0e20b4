/*
 * Binds two dashboard grids on every request, postbacks included: one from GetDashboardData for
 * the logged-in user's ID and role, the other from the doughnut data for the user's ID alone.
 */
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
            gvDashboard.DataSource = Daltara.Common.GlobalMethod.GetDashboardData(Common.GlobalProperties.UserLogin.UserID, Common.GlobalProperties.UserLogin.RoleID);
            gvDashboard.DataBind();
            gvDoughnut.DataSource = Daltara.Common.GlobalMethod.GetDashboardDoughnutData(Common.GlobalProperties.UserLogin.UserID);
            gvDoughnut.DataBind();
        }
    }
}

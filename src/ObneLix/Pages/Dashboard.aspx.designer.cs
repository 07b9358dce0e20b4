namespace ObneLix.Pages
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.WebControls.GridView gvDashboard;

        protected global::System.Web.UI.WebControls.GridView gvDoughnut;
    }
}

namespace ObneLix.Pages.Admin
{
    public partial class Settings
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfShowColumn;
        protected global::System.Web.UI.WebControls.HiddenField hdfFormID;
    }
}

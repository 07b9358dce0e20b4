namespace ObneLix.Pages.Admin
{
    public partial class RoleAuthority
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlRole;
        protected global::System.Web.UI.WebControls.HiddenField hdfParentFormID;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

namespace ObneLix.Pages.Master
{
    public partial class CityMaster
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.HiddenField hdfid;
        protected global::System.Web.UI.WebControls.HiddenField hdfisdelete;
        protected global::System.Web.UI.WebControls.HiddenField hdfismodify;
        protected global::System.Web.UI.WebControls.HiddenField hdfissave;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

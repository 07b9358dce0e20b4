namespace ObneLix.Pages.Master
{
    public partial class SMSSetting
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.CheckBox chkShow;
        protected global::System.Web.UI.WebControls.CheckBox chkDefault;
        protected global::System.Web.UI.WebControls.CheckBox chkFirm;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

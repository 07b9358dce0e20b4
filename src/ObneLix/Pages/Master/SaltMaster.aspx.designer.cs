namespace ObneLix.Pages.Master
{
    public partial class SaltMaster
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfSaltID;
        protected global::System.Web.UI.WebControls.DropDownList ddlNarcotic;
        protected global::System.Web.UI.WebControls.DropDownList ddlSchedule;
        protected global::System.Web.UI.WebControls.DropDownList ddlScheduleh1;
        protected global::System.Web.UI.WebControls.CheckBox chkSaltLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

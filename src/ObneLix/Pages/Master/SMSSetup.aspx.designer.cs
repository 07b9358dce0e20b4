namespace ObneLix.Pages.Master
{
    public partial class SMSSetup
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.DropDownList ddlSMSType;
        protected global::System.Web.UI.WebControls.DropDownList ddlSMSTo;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

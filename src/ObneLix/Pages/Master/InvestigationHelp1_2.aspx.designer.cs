namespace ObneLix.Pages.Master
{
    public partial class InvestigationHelp12
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;

        protected global::System.Web.UI.WebControls.HiddenField hdfTestId;

        protected global::System.Web.UI.WebControls.TextBox txtcode;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.DropDownList ddlTestItem;

        protected global::System.Web.UI.WebControls.TextBox txtTestHelp;

        protected global::System.Web.UI.WebControls.DropDownList ddlHelpType;

        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;

        protected global::System.Web.UI.WebControls.CheckBox chkIsFullLength;

        protected global::System.Web.UI.WebControls.Button btnTest;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.Button btnDeleteHelpType;

        protected global::System.Web.UI.WebControls.TextBox txtHelp;

        protected global::System.Web.UI.UpdatePanel upList;

        protected global::System.Web.UI.WebControls.GridView gvTestHelpList;

        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

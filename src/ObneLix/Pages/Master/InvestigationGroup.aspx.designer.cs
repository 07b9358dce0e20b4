namespace ObneLix.Pages.Master
{
    public partial class InvestigationGroup
    {
        protected global::System.Web.UI.WebControls.TextBox txtSNo;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.HiddenField hdfGroupID;

        protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;

        protected global::System.Web.UI.WebControls.DropDownList ddlGroupType;

        protected global::System.Web.UI.WebControls.DropDownList ddlSampleRequired;

        protected global::System.Web.UI.WebControls.DropDownList ddlResultType;

        protected global::System.Web.UI.WebControls.CheckBox chkLock;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnArrangeTestSNo;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRefresh;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSearch;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

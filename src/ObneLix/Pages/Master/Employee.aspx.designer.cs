namespace ObneLix.Pages.Master
{
    public partial class Employee
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlDept;

        protected global::System.Web.UI.WebControls.TextBox txtCode;

        protected global::System.Web.UI.WebControls.HiddenField hdfEmpID;

        protected global::System.Web.UI.WebControls.DropDownList ddlType;

        protected global::System.Web.UI.WebControls.DropDownList ddlInitial;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.DropDownList ddlGender;

        protected global::System.Web.UI.WebControls.TextBox txtDesg;

        protected global::System.Web.UI.WebControls.TextBox txtMobile1;

        protected global::System.Web.UI.WebControls.TextBox txtMobile2;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::System.Web.UI.WebControls.TextBox txtAddress;

        protected global::System.Web.UI.WebControls.TextBox txtCharge;

        protected global::System.Web.UI.WebControls.DropDownList ddlArea;

        protected global::System.Web.UI.WebControls.TextBox txtDOB;

        protected global::System.Web.UI.WebControls.TextBox txtDOJ;

        protected global::System.Web.UI.WebControls.CheckBox chkLock;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRefresh;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSearch;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected global::System.Web.UI.WebControls.Button btnCLose;

        public new ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

namespace ObneLix.Pages.Master
{
    public partial class Department
    {
        protected global::System.Web.UI.UpdatePanel upMain;
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.TextBox txtDeptSNo;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.TextBox txtDeptName;
        protected global::System.Web.UI.WebControls.DropDownList ddlMainHead;
        protected global::System.Web.UI.WebControls.DropDownList ddlAccount;
        protected global::System.Web.UI.WebControls.DropDownList ddlBillType;
        protected global::System.Web.UI.WebControls.TextBox txtStartCounter;
        protected global::System.Web.UI.WebControls.DropDownList ddlCounterType;
        protected global::System.Web.UI.WebControls.DropDownList ddlShift;
        protected global::System.Web.UI.WebControls.TextBox txtPrefix;
        protected global::System.Web.UI.WebControls.TextBox txtSuffix;
        protected global::System.Web.UI.WebControls.DropDownList ddlCustom;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.WebControls.RadioButton rbConsultancy;
        protected global::System.Web.UI.WebControls.RadioButton rbProcedure;
        protected global::System.Web.UI.WebControls.RadioButton rbOPDProcedure;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnRefresh;
        protected global::System.Web.UI.WebControls.Button btnPrint;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.TextBox txtHeader;
        protected global::System.Web.UI.WebControls.TextBox txtFooter;
        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}

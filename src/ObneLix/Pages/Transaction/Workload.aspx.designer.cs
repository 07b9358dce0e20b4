namespace ObneLix.Pages.Transaction
{
    public partial class Workload
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;
        protected global::System.Web.UI.WebControls.TextBox txtDateFrom;
        protected global::System.Web.UI.WebControls.TextBox txtDateTo;
        protected global::System.Web.UI.WebControls.TextBox txtRegNo;
        protected global::System.Web.UI.WebControls.TextBox txtPatient;
        protected global::System.Web.UI.WebControls.TextBox txtTestCode;
        protected global::System.Web.UI.WebControls.CheckBox chkIsSMS;
        protected global::System.Web.UI.WebControls.CheckBox chkIsEmail;
        protected global::System.Web.UI.WebControls.CheckBox chkIsPost;
        protected global::System.Web.UI.WebControls.CheckBox chkIsInsta;
        protected global::System.Web.UI.WebControls.CheckBox chkIsReport;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.Button btnRefresh;
        protected global::System.Web.UI.WebControls.Button btnValidate;
        protected global::System.Web.UI.WebControls.GridView gvList;
    }
}

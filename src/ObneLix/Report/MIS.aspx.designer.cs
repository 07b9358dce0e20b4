namespace ObneLix.Report
{
    public partial class MIS
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;
        protected global::System.Web.UI.WebControls.Panel pnlmain;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.Label lblSrchBy;
        protected global::System.Web.UI.WebControls.TextBox txtSearchBy;
        protected global::System.Web.UI.WebControls.RadioButtonList rbSearchType;
        protected global::System.Web.UI.WebControls.Button btnShow;
        protected global::System.Web.UI.WebControls.Button btnRefresh;
        protected global::System.Web.UI.WebControls.Button btnPrint;
        protected global::System.Web.UI.UpdatePanel upList;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::CustomControls.XGridView grdview;
    }
}

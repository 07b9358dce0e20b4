namespace ObneLix.Pages.Master
{
    public partial class InvestigationProfile
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;

        protected global::System.Web.UI.WebControls.TextBox txtcode;

        protected global::System.Web.UI.WebControls.HiddenField hdfTestID;

        protected global::System.Web.UI.WebControls.TextBox txtInitial;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;

        protected global::System.Web.UI.WebControls.DropDownList ddlSample;

        protected global::System.Web.UI.WebControls.TextBox txtSDetails;

        protected global::System.Web.UI.WebControls.TextBox txtRate;

        protected global::System.Web.UI.WebControls.DropDownList ddlCompCat;

        protected global::System.Web.UI.WebControls.TextBox txtReportDays;

        protected global::System.Web.UI.WebControls.TextBox txtSNo;

        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;

        protected global::System.Web.UI.WebControls.CheckBox chkShowInList;

        protected global::System.Web.UI.WebControls.CheckBox chkPrintSeperate;

        protected global::System.Web.UI.WebControls.GridView gvTest;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.Button btnSearch;

        protected global::System.Web.UI.WebControls.Button btnPrint;

        protected global::System.Web.UI.WebControls.Button btnDelete;

        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

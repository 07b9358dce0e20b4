namespace ObneLix.Pages.Master
{
    public partial class InvestigationMaster
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;
        protected global::System.Web.UI.WebControls.HiddenField hdfTestID;
        protected global::System.Web.UI.WebControls.HiddenField hdfComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfTestWorksheet;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.TextBox txtTestName;
        protected global::System.Web.UI.WebControls.TextBox txtInitial;
        protected global::System.Web.UI.WebControls.TextBox txtSNo;
        protected global::System.Web.UI.WebControls.TextBox txtRate;
        protected global::System.Web.UI.WebControls.TextBox txtReportDays;
        protected global::System.Web.UI.WebControls.TextBox txtDueDays;
        protected global::System.Web.UI.WebControls.TextBox txtSDetails;
        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlSample;
        protected global::System.Web.UI.WebControls.DropDownList ddlCompCat;
        protected global::System.Web.UI.WebControls.DropDownList ddlAnalyzer;
        protected global::System.Web.UI.WebControls.DropDownList ddlTestFor;
        protected global::System.Web.UI.WebControls.DropDownList ddlReportType;
        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;
        protected global::System.Web.UI.WebControls.CheckBox chkHideLabel;
        protected global::System.Web.UI.WebControls.CheckBox chkShowInList;
        protected global::System.Web.UI.WebControls.CheckBox chkPrintNewPage;
        protected global::System.Web.UI.WebControls.CheckBox chkPrintFootNote;
        protected global::System.Web.UI.WebControls.CheckBox chkIsNABL;
        protected global::System.Web.UI.WebControls.CheckBox chkOutsource;
        protected global::System.Web.UI.WebControls.CheckBox chkBlankStructure;
        protected global::System.Web.UI.WebControls.GridView gvTestItem;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Button btnPrint;
    }
}

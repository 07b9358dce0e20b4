namespace ObneLix.Pages.Master
{
    public partial class Sample
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;
        protected global::System.Web.UI.WebControls.TextBox txtSample;
        protected global::System.Web.UI.WebControls.HiddenField hdfSampleID;
        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

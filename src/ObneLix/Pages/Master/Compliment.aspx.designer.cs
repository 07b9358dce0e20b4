namespace ObneLix.Pages.Master
{
    public partial class Compliment
    {
        protected global::System.Web.UI.UpdatePanel updPnlMain;
        protected global::System.Web.UI.WebControls.TextBox txtCompliment;
        protected global::System.Web.UI.WebControls.HiddenField hdfComplimentId;
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        protected global::System.Web.UI.WebControls.TextBox txtValue;
        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

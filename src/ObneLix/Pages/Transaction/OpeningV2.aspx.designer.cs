namespace ObneLix.Pages.Transaction
{
    public partial class Opening
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfItemID;

        protected global::System.Web.UI.WebControls.HiddenField hdfOpeningID;

        protected global::System.Web.UI.WebControls.TextBox txtPSize;

        protected global::System.Web.UI.WebControls.TextBox txtdate;

        protected global::System.Web.UI.WebControls.TextBox txtbatch;

        protected global::System.Web.UI.WebControls.HiddenField hdfbatch;

        protected global::System.Web.UI.WebControls.TextBox txtmfgdate;

        protected global::System.Web.UI.WebControls.TextBox txtexpdate;

        protected global::System.Web.UI.WebControls.TextBox txtQty;

        protected global::System.Web.UI.WebControls.TextBox txtdeal;

        protected global::System.Web.UI.WebControls.TextBox txtrate;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnadditem;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
    }
}

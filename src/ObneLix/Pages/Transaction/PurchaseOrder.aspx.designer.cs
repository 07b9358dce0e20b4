namespace ObneLix.Pages.Transaction
{
    public partial class PurchaseOrder
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfCompany;

        protected global::System.Web.UI.WebControls.TextBox txtordernumber;

        protected global::System.Web.UI.WebControls.TextBox txtdate;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;

        protected global::System.Web.UI.WebControls.HiddenField hdfPOID;

        protected global::System.Web.UI.WebControls.TextBox txtFDate;

        protected global::System.Web.UI.WebControls.TextBox txtTDate;
    }
}

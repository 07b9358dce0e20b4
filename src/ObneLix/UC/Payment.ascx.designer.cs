namespace ObneLix.UC
{
    public partial class Payment
    {
        protected global::System.Web.UI.WebControls.TextBox txtRefNo;
        protected global::System.Web.UI.WebControls.TextBox txtRefDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlBank;
        protected global::System.Web.UI.WebControls.TextBox txtBranch;
        protected global::System.Web.UI.WebControls.TextBox txtRefAmount;
    }
}

namespace ObneLix.UC
{
    public partial class ExtaDetails
    {
        protected global::System.Web.UI.WebControls.TextBox txtTotalAmt;
        protected global::System.Web.UI.WebControls.DropDownList ddlExtraByID;
        protected global::System.Web.UI.WebControls.TextBox txtExtraAmt;
        protected global::System.Web.UI.WebControls.DropDownList ddlDisByID;
        protected global::System.Web.UI.WebControls.TextBox txtDisPer;
        protected global::System.Web.UI.WebControls.TextBox txtDisAmt;
    }
}

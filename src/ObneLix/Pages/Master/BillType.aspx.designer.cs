namespace ObneLix.Pages.Master
{
    public partial class BillType
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.HiddenField hdfFYTag;
        protected global::System.Web.UI.WebControls.TextBox txtBillName;
        protected global::System.Web.UI.WebControls.TextBox txtPrefix;
        protected global::System.Web.UI.WebControls.CheckBox chkIsBSuffix;
        protected global::System.Web.UI.WebControls.TextBox txtStartCounter;
        protected global::System.Web.UI.WebControls.TextBox txtFormat;
        protected global::System.Web.UI.WebControls.TextBox txtPreview;
        protected global::System.Web.UI.WebControls.TextBox txtRPrefix;
        protected global::System.Web.UI.WebControls.CheckBox chkIsRSuffix;
        protected global::System.Web.UI.WebControls.TextBox txtRStartCounter;
        protected global::System.Web.UI.WebControls.TextBox txtRFormat;
        protected global::System.Web.UI.WebControls.TextBox txtRPreview;
        protected global::System.Web.UI.WebControls.DropDownList ddlCounterType;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
    }
}

namespace ObneLix.UC
{
    public partial class OPDSearch
    {
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.CheckBox chkISAllPOP;
        protected global::System.Web.UI.WebControls.TextBox txtOPDNoPOP;
        protected global::System.Web.UI.WebControls.TextBox txtUHIDPOP;
        protected global::System.Web.UI.WebControls.TextBox txtPatientPOP;
        protected global::System.Web.UI.WebControls.TextBox txtAgeYPOP;
        protected global::System.Web.UI.WebControls.TextBox txtAgeMPOP;
        protected global::System.Web.UI.WebControls.TextBox txtAgeDPOP;
        protected global::System.Web.UI.WebControls.DropDownList ddlSexPOP;
        protected global::System.Web.UI.WebControls.TextBox txtConsultantPOP;
        protected global::System.Web.UI.WebControls.TextBox txtDiseasePOP;
        protected global::System.Web.UI.WebControls.TextBox txtMobilePOP;
        protected global::System.Web.UI.WebControls.TextBox txtAddressPOP;
    }
}

namespace ObneLix.Pages.Master
{
    public partial class Company
    {
        protected global::System.Web.UI.WebControls.TextBox txtCompany;
        protected global::System.Web.UI.WebControls.HiddenField hdfCompanyID;
        protected global::System.Web.UI.WebControls.TextBox txtPPrefix;
        protected global::System.Web.UI.WebControls.TextBox txtPSuffix;
        protected global::System.Web.UI.WebControls.DropDownList ddlPCounterType;
        protected global::System.Web.UI.WebControls.TextBox txtPCounter;
        protected global::System.Web.UI.WebControls.TextBox txtPFormat;
        protected global::System.Web.UI.WebControls.DropDownList ddlPCustom;
        protected global::System.Web.UI.WebControls.TextBox txtPRPrefix;
        protected global::System.Web.UI.WebControls.TextBox txtPRSuffix;
        protected global::System.Web.UI.WebControls.DropDownList ddlPRCounterType;
        protected global::System.Web.UI.WebControls.TextBox txtPRCounter;
        protected global::System.Web.UI.WebControls.TextBox txtPRFormat;
        protected global::System.Web.UI.WebControls.DropDownList ddlPRCustom;
        protected global::System.Web.UI.WebControls.TextBox txtSPrefix;
        protected global::System.Web.UI.WebControls.TextBox txtSSuffix;
        protected global::System.Web.UI.WebControls.DropDownList ddlSCounter;
        protected global::System.Web.UI.WebControls.TextBox txtSCounter;
        protected global::System.Web.UI.WebControls.TextBox txtSFormat;
        protected global::System.Web.UI.WebControls.DropDownList ddlSCustom;
        protected global::System.Web.UI.WebControls.TextBox txtSRPrefix;
        protected global::System.Web.UI.WebControls.TextBox txtSRSuffix;
        protected global::System.Web.UI.WebControls.DropDownList ddlSRCounter;
        protected global::System.Web.UI.WebControls.TextBox txtSRCounter;
        protected global::System.Web.UI.WebControls.TextBox txtSRFormat;
        protected global::System.Web.UI.WebControls.DropDownList ddlSRCustom;
    }
}

namespace ObneLix.Pages.Master
{
    public partial class Vendor
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlCategory;

        protected global::System.Web.UI.WebControls.HiddenField hdfVendorID;

        protected global::System.Web.UI.WebControls.DropDownList ddlGroup;

        protected global::System.Web.UI.WebControls.DropDownList ddlNature;

        protected global::System.Web.UI.WebControls.DropDownList ddlState;

        protected global::System.Web.UI.WebControls.DropDownList ddlCity;

        protected global::System.Web.UI.WebControls.DropDownList ddlType;

        protected global::System.Web.UI.WebControls.DropDownList ddlPayMode;

        protected global::System.Web.UI.WebControls.CheckBox chkIsLock;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

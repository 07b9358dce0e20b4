namespace ObneLix.Pages.Master
{
    public partial class Panel
    {
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.HiddenField hdfPanelID;
        protected global::System.Web.UI.WebControls.TextBox txtCompany;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox txtPhone1;
        protected global::System.Web.UI.WebControls.TextBox txtPhone2;
        protected global::System.Web.UI.WebControls.TextBox txtMobile1;
        protected global::System.Web.UI.WebControls.TextBox txtMobile2;
        protected global::System.Web.UI.WebControls.DropDownList ddlTarrif;
        protected global::System.Web.UI.WebControls.TextBox txtFax1;
        protected global::System.Web.UI.WebControls.TextBox txtFax2;
        protected global::System.Web.UI.WebControls.TextBox txtTollFree1;
        protected global::System.Web.UI.WebControls.TextBox txtTollFree2;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtHospitalID;
        protected global::System.Web.UI.WebControls.TextBox txtRoomNo;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton1;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton2;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRefresh;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSearch;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.Button btnCLose;
    }
}

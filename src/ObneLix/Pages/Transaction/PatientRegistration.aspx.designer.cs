namespace ObneLix.Pages.Transaction
{
    public partial class PatientRegistration
    {
        protected global::System.Web.UI.UpdatePanel updatePanelMain;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.TextBox txtPatientID;
        protected global::System.Web.UI.WebControls.DropDownList ddlPInitial;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.DropDownList ddlSex;
        protected global::System.Web.UI.WebControls.DropDownList ddlRegType;
        protected global::System.Web.UI.WebControls.TextBox txtYear;
        protected global::System.Web.UI.WebControls.TextBox txtMonth;
        protected global::System.Web.UI.WebControls.TextBox txtDay;
        protected global::System.Web.UI.WebControls.TextBox txtDOB;
        protected global::System.Web.UI.WebControls.TextBox txtMobile1;
        protected global::System.Web.UI.WebControls.TextBox txtMobile2;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlArea;
        protected global::System.Web.UI.WebControls.TextBox txtEmailID;
        protected global::System.Web.UI.WebControls.DropDownList ddlPanel;
        protected global::System.Web.UI.WebControls.TextBox txtFileNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlGaurdian1;
        protected global::System.Web.UI.WebControls.TextBox txtGaurdian1;
        protected global::System.Web.UI.WebControls.DropDownList ddlGaurdian2;
        protected global::System.Web.UI.WebControls.TextBox txtGaurdian2;
        protected global::System.Web.UI.WebControls.TextBox txtOccupation;
        protected global::System.Web.UI.WebControls.DropDownList ddlReligion;
        protected global::System.Web.UI.WebControls.CheckBox ChkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.TextBox txtPFDate;
        protected global::System.Web.UI.WebControls.TextBox txtPTDate;

        public new global::ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((global::ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

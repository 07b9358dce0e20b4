namespace ObneLix
{
    public partial class Test
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfId;
        protected global::System.Web.UI.WebControls.CheckBox chkPrintName;
        protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
        protected global::System.Web.UI.WebControls.DropDownList ddlSpeciality;
        protected global::System.Web.UI.WebControls.DropDownList ddlReligion;
        protected global::System.Web.UI.WebControls.DropDownList ddlDoctorType;
        protected global::System.Web.UI.WebControls.DropDownList ddlArea;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.CheckBox chkBookingSMS;
        protected global::System.Web.UI.WebControls.CheckBox chkResultSMS;
        protected global::System.Web.UI.WebControls.CheckBox chkDayReminder;
        protected global::System.Web.UI.WebControls.CheckBox chkBirthday;
        protected global::System.Web.UI.WebControls.CheckBox chkAnniversary;
        protected global::System.Web.UI.WebControls.CheckBox chkRateList;
        protected global::System.Web.UI.WebControls.CheckBox chkHOD;
        protected global::System.Web.UI.WebControls.CheckBox chkLock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

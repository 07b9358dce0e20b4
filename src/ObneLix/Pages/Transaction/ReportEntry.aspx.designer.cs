namespace ObneLix.Pages.Transaction
{
    public partial class ReportEntry
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlLink Link1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.HiddenField hdfCentreID;
        protected global::System.Web.UI.WebControls.HiddenField hdfBookingID;
        protected global::System.Web.UI.WebControls.HiddenField hdfLoginID;
        protected global::System.Web.UI.WebControls.HiddenField hdfFormID;
        protected global::System.Web.UI.WebControls.HiddenField hdfValidateById;
        protected global::System.Web.UI.WebControls.HiddenField hdfTestGroupID;
        protected global::System.Web.UI.WebControls.HiddenField hdfTestID;
        protected global::System.Web.UI.WebControls.HiddenField hdfItemID;
        protected global::System.Web.UI.WebControls.HiddenField hdfIsHelp;
        protected global::System.Web.UI.WebControls.HiddenField hdffulllength;
        protected global::System.Web.UI.WebControls.HiddenField hdfisdescriptive;
        protected global::System.Web.UI.WebControls.TextBox txtResultDate;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.TextBox txtBookingDate;
        protected global::System.Web.UI.WebControls.TextBox txtBookingTime;
        protected global::System.Web.UI.WebControls.TextBox txtRegNo;
        protected global::System.Web.UI.WebControls.TextBox txtCentreNo;
        protected global::System.Web.UI.WebControls.TextBox txtRecordNo;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.TextBox txtDoctor;
        protected global::System.Web.UI.WebControls.DropDownList ddlCellType;
        protected global::System.Web.UI.WebControls.TextBox txtInfID;
        protected global::System.Web.UI.WebControls.TextBox txtSampleDate;
        protected global::System.Web.UI.WebControls.CheckBox chkCaptured;
        protected global::System.Web.UI.WebControls.CheckBox chkPOPUP;
        protected global::System.Web.UI.WebControls.Button btnGetCellData;
        protected global::System.Web.UI.WebControls.Button btnGetBioData;
        protected global::System.Web.UI.WebControls.TextBox txtChiefComplaint;
        protected global::System.Web.UI.WebControls.CheckBox chkValidate;
        protected global::System.Web.UI.WebControls.CheckBox chksms;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnPrint;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnExit;
    }
}

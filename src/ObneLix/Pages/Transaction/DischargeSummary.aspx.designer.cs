namespace ObneLix.Pages.Transaction {
    public partial class DischargeSummary {
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.TextBox txtDischargeNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlDischarge;
        protected global::System.Web.UI.WebControls.TextBox txtIPDNo;
        protected global::System.Web.UI.WebControls.TextBox txtPRN;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.TextBox txtPAgeSex;
        protected global::System.Web.UI.WebControls.DropDownList ddlGInitial;
        protected global::System.Web.UI.WebControls.TextBox txtGaurdian;
        protected global::System.Web.UI.WebControls.DropDownList ddlConsultant;
        protected global::System.Web.UI.WebControls.TextBox txtConsultant;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.TextBox ttDOA;
        protected global::System.Web.UI.WebControls.TextBox txtTOA;
        protected global::System.Web.UI.WebControls.TextBox txtDOD;
        protected global::System.Web.UI.WebControls.TextBox txtTOD;
        protected global::System.Web.UI.WebControls.Panel Inv;
        protected global::System.Web.UI.WebControls.TextBox txtInvestigations;
        protected global::System.Web.UI.WebControls.TextBox txtTreatmentAdvise;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtRecommendation;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddProduct;
        protected global::System.Web.UI.WebControls.TextBox txtDischargeDiagnose;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAddNote;
        protected global::System.Web.UI.WebControls.Panel DiagnoseConditionn;
        protected global::System.Web.UI.WebControls.TextBox txtDiagnoseCondition;
        protected global::System.Web.UI.WebControls.TextBox txtChiefComplaints;
        protected global::System.Web.UI.WebControls.TextBox txtICDCode;
        protected global::System.Web.UI.WebControls.TextBox txtNextVisit;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
    }
}

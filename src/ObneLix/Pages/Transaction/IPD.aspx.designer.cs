namespace ObneLix.Pages.Transaction
{
    public partial class IPD
    {
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
        protected global::System.Web.UI.WebControls.HiddenField hdfIPDID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPID;
        protected global::System.Web.UI.WebControls.HiddenField hdfReceiptID;
        protected global::System.Web.UI.WebControls.HiddenField hdfRate;
        protected global::System.Web.UI.WebControls.TextBox txtIPDNo;
        protected global::System.Web.UI.WebControls.TextBox txtPRN;
        protected global::System.Web.UI.WebControls.DropDownList ddlInitial;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.DropDownList ddlSex;
        protected global::System.Web.UI.WebControls.DropDownList ddlPType;
        protected global::System.Web.UI.WebControls.TextBox txtYear;
        protected global::System.Web.UI.WebControls.TextBox txtMonth;
        protected global::System.Web.UI.WebControls.TextBox txtDay;
        protected global::System.Web.UI.WebControls.TextBox txtDOB;
        protected global::System.Web.UI.WebControls.DropDownList ddlDoctor;
        protected global::System.Web.UI.WebControls.DropDownList ddlPro;
        protected global::System.Web.UI.WebControls.DropDownList ddlAdmitRoom;
        protected global::System.Web.UI.WebControls.TextBox txtCurrentRoom;
        protected global::System.Web.UI.WebControls.TextBox txtMobile1;
        protected global::System.Web.UI.WebControls.TextBox txtMobile2;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtAddress;
        protected global::System.Web.UI.WebControls.DropDownList ddlOccupation;
        protected global::System.Web.UI.WebControls.DropDownList ddlArea;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.DropDownList ddlCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlGaurdian1;
        protected global::System.Web.UI.WebControls.TextBox txtGaurdian;
        protected global::System.Web.UI.WebControls.DropDownList ddlCaseType;
        protected global::System.Web.UI.WebControls.DropDownList ddlRefBy;
        protected global::System.Web.UI.WebControls.DropDownList ddlRelation;
        protected global::System.Web.UI.WebControls.TextBox txtCareOf;
        protected global::System.Web.UI.WebControls.TextBox txtCareMobile;
        protected global::System.Web.UI.WebControls.TextBox txtCareAddress;
        protected global::System.Web.UI.WebControls.DropDownList ddlMLC;
        protected global::System.Web.UI.WebControls.DropDownList ddlPanel;
        protected global::System.Web.UI.WebControls.TextBox txtTPANo;
        protected global::System.Web.UI.WebControls.DropDownList ddlInsuranceComp;
        protected global::System.Web.UI.WebControls.TextBox txtPolicyNo;
        protected global::System.Web.UI.WebControls.TextBox txtCardNo;
        protected global::System.Web.UI.WebControls.TextBox txtValidUpto;
        protected global::System.Web.UI.WebControls.TextBox txtCCNANo;
        protected global::System.Web.UI.WebControls.DropDownList ddlBillType;
        protected global::System.Web.UI.WebControls.CheckBox chkAddVoucher;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUpdateTPA;
        protected global::System.Web.UI.WebControls.CheckBox ChkGatePass;
        protected global::System.Web.UI.WebControls.CheckBox chkIPDSlip;
        protected global::System.Web.UI.WebControls.TextBox txtFileCharges;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayMode;
        protected global::System.Web.UI.WebControls.TextBox txtAdvancePaid;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.TextBox txtMLCNo;
        protected global::System.Web.UI.WebControls.DropDownList ddlPoliceStation;
        protected global::System.Web.UI.WebControls.TextBox txtAccPlace;
        protected global::System.Web.UI.WebControls.TextBox txtIdentificationMark;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnMLCOK;
        protected global::ObneLix.UC.Payment paymentuc1;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton Button1;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.TextBox txtPFDate;
        protected global::System.Web.UI.WebControls.TextBox txtPTDate;
        protected global::System.Web.UI.WebControls.TextBox txtCancelRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancelIPD;

        public new global::ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((global::ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

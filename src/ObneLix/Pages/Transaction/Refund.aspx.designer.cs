namespace ObneLix.Pages.Transaction
{
    public partial class Refund
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfRegID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPID;
        protected global::System.Web.UI.WebControls.HiddenField hdfRefundID;
        protected global::System.Web.UI.WebControls.HiddenField hdfRefundKey;
        protected global::System.Web.UI.WebControls.TextBox txtRefundNo;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlEntryMode;
        protected global::System.Web.UI.WebControls.DropDownList ddlDept;
        protected global::System.Web.UI.WebControls.TextBox txtRegNo;
        protected global::System.Web.UI.WebControls.TextBox txtRegDate;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.TextBox txtPRN;
        protected global::System.Web.UI.WebControls.TextBox txtPAgeSex;
        protected global::System.Web.UI.WebControls.TextBox txtDoctor;
        protected global::System.Web.UI.WebControls.TextBox txtDRoom;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayMode;
        protected global::System.Web.UI.WebControls.TextBox txtNet;
        protected global::System.Web.UI.WebControls.TextBox txtRefundAmount;
        protected global::System.Web.UI.WebControls.DropDownList ddlReason;
        protected global::System.Web.UI.WebControls.TextBox txtDetail;
        protected global::System.Web.UI.WebControls.TextBox txtRemark;
        protected global::System.Web.UI.WebControls.DropDownList ddlRefundBy;
        protected global::System.Web.UI.WebControls.DropDownList ddlAuthority;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.HiddenField hdfModal;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.HiddenField hdfSearch;
        protected global::ObneLix.UC.Payment paymentuc1;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
        protected global::System.Web.UI.WebControls.TextBox txtRFDate;
        protected global::System.Web.UI.WebControls.TextBox txtRTDate;
        protected global::System.Web.UI.WebControls.HiddenField HiddenField2;
        protected global::System.Web.UI.WebControls.TextBox txtCancelRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancelRefund;
    }
}

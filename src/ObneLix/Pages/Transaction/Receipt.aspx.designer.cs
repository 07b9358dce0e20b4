namespace ObneLix.Pages.Transaction
{
    public partial class Receipt
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfRegID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPID;
        protected global::System.Web.UI.WebControls.HiddenField hdfReceiptID;
        protected global::System.Web.UI.WebControls.HiddenField hdfReceiptKey;
        protected global::System.Web.UI.WebControls.TextBox txtReceiptNo;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlEntryMode;
        protected global::System.Web.UI.WebControls.DropDownList ddlDept;
        protected global::System.Web.UI.WebControls.TextBox txtRegNo;
        protected global::System.Web.UI.WebControls.TextBox txtRegDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlReceiptType;
        protected global::System.Web.UI.WebControls.TextBox txtPRN;
        protected global::System.Web.UI.WebControls.TextBox txtPatientName;
        protected global::System.Web.UI.WebControls.TextBox txtPAgeSex;
        protected global::System.Web.UI.WebControls.TextBox txtDoctor;
        protected global::System.Web.UI.WebControls.TextBox txtDRoom;
        protected global::System.Web.UI.WebControls.TextBox txtPayable;
        protected global::System.Web.UI.WebControls.DropDownList ddlPayMode;
        protected global::System.Web.UI.WebControls.TextBox txtPaid;
        protected global::System.Web.UI.WebControls.Label txtBalance;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.HiddenField hdfModal;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.HiddenField hdfSearch;
        protected global::System.Web.UI.WebControls.HiddenField hdfSearchR;
        protected global::System.Web.UI.WebControls.TextBox txtSFDate;
        protected global::System.Web.UI.WebControls.TextBox txtSTDate;
        protected global::System.Web.UI.WebControls.HiddenField hdfSearchRID;
        protected global::ObneLix.UC.Payment paymentuc1;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        protected global::System.Web.UI.WebControls.TextBox txtCancelRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancelReceipt;

        public new global::ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((global::ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

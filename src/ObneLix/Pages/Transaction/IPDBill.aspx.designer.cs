namespace ObneLix.Pages.Transaction
{
    public partial class IPDBill
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfIPDID;
        protected global::System.Web.UI.WebControls.HiddenField hdfBillTypeID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPanelID;
        protected global::System.Web.UI.WebControls.HiddenField hdfHeadDetailID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPCID;
        protected global::System.Web.UI.WebControls.HiddenField hdfBillID;
        protected global::System.Web.UI.WebControls.HiddenField hdfWardID;
        protected global::System.Web.UI.WebControls.TextBox txtIPDNo;
        protected global::System.Web.UI.WebControls.TextBox txtUHID;
        protected global::System.Web.UI.WebControls.TextBox txtPatient;
        protected global::System.Web.UI.WebControls.TextBox txtAgeSex;
        protected global::System.Web.UI.WebControls.TextBox txtPanel;
        protected global::System.Web.UI.WebControls.TextBox txtFileNo;
        protected global::System.Web.UI.WebControls.TextBox txtBillDate;
        protected global::System.Web.UI.WebControls.TextBox txtBillTime;
        protected global::System.Web.UI.WebControls.TextBox txtBillNo;
        protected global::System.Web.UI.WebControls.TextBox txtIPDDate;
        protected global::System.Web.UI.WebControls.TextBox txtIPDTime;
        protected global::System.Web.UI.WebControls.TextBox txtDischargeDate;
        protected global::System.Web.UI.WebControls.TextBox txtDischargeTime;
        protected global::System.Web.UI.WebControls.TextBox txtPType;
        protected global::System.Web.UI.WebControls.TextBox txtAdmitRoom;
        protected global::System.Web.UI.WebControls.TextBox txtDoctor;
        protected global::System.Web.UI.WebControls.DropDownList ddlHead;
        protected global::System.Web.UI.WebControls.TextBox txtChargeDate;
        protected global::System.Web.UI.WebControls.TextBox txtChargeTime;
        protected global::System.Web.UI.WebControls.TextBox txtHeadCaption;
        protected global::System.Web.UI.WebControls.TextBox txtQty;
        protected global::System.Web.UI.WebControls.TextBox txtRate;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.DropDownList ddlDisBy;
        protected global::System.Web.UI.WebControls.TextBox txtDisPer;
        protected global::System.Web.UI.WebControls.TextBox txtDisAmt;
        protected global::System.Web.UI.WebControls.TextBox txtNetAmount;
        protected global::System.Web.UI.WebControls.RadioButton rbSummary;
        protected global::System.Web.UI.WebControls.RadioButton rbDetail;
        protected global::System.Web.UI.WebControls.CheckBox chkWithDate;
        protected global::System.Web.UI.WebControls.CheckBox chkShowOnBill;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRoomCharges;
        protected global::System.Web.UI.WebControls.TextBox txtTAmount;
        protected global::System.Web.UI.WebControls.DropDownList ddlDiscBy;
        protected global::System.Web.UI.WebControls.TextBox txtDiscPer;
        protected global::System.Web.UI.WebControls.TextBox txtDiscAmt;
        protected global::System.Web.UI.WebControls.DropDownList ddlExtraBy;
        protected global::System.Web.UI.WebControls.TextBox txtExtra;
        protected global::System.Web.UI.WebControls.TextBox txtNetAmt;
        protected global::System.Web.UI.WebControls.TextBox txtAdvanceAmt;
        protected global::System.Web.UI.WebControls.TextBox txtRefundAmt;
        protected global::System.Web.UI.WebControls.TextBox txtFinalAmt;
        protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSaveBill;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRefreshBill;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrintBill;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancelBill;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::System.Web.UI.WebControls.TextBox txtCancelRemark;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnCancelIPDBill;
        protected global::System.Web.UI.WebControls.RadioButton rbAdmitRoom;
        protected global::System.Web.UI.WebControls.HiddenField hdfAdmitRoomID;
        protected global::System.Web.UI.WebControls.TextBox txtAdmitRoomPOP;
        protected global::System.Web.UI.WebControls.TextBox txtAdmitDate;
        protected global::System.Web.UI.WebControls.TextBox txtAdmitTime;
        protected global::System.Web.UI.WebControls.RadioButton rbCurrentRoom;
        protected global::System.Web.UI.WebControls.HiddenField hdfCurrentRoomID;
        protected global::System.Web.UI.WebControls.TextBox txtCurrentRoom;
        protected global::System.Web.UI.WebControls.TextBox txtCRDate;
        protected global::System.Web.UI.WebControls.TextBox txtCRTime;
        protected global::System.Web.UI.WebControls.RadioButton rbNewRoom;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnUndoRoom;
        protected global::System.Web.UI.WebControls.HiddenField hdfHeadID;
        protected global::System.Web.UI.WebControls.HiddenField hdfHead;
        protected global::System.Web.UI.WebControls.DropDownList ddlNewRoom;
        protected global::System.Web.UI.WebControls.TextBox txtRoomQty;
        protected global::System.Web.UI.WebControls.TextBox txtNewRoomRate;
        protected global::System.Web.UI.WebControls.TextBox txtAmt;
        protected global::System.Web.UI.WebControls.DropDownList ddlNewDisByID;
        protected global::System.Web.UI.WebControls.TextBox txtNewDisPer;
        protected global::System.Web.UI.WebControls.TextBox txtNewDisAmt;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSaveRoomCharge;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnRefreshRoomCharge;
        protected global::System.Web.UI.WebControls.TextBox txtNewNet;

        public new global::ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((global::ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

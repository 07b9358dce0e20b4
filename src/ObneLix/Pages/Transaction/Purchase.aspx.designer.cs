namespace ObneLix.Pages.Transaction
{
    public partial class Purchase
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfPurchaseID;
        protected global::System.Web.UI.WebControls.HiddenField hdfstate;
        protected global::System.Web.UI.WebControls.HiddenField hdfCompany;
        protected global::System.Web.UI.WebControls.TextBox txtvouchernumber;
        protected global::System.Web.UI.WebControls.TextBox txtdate;
        protected global::System.Web.UI.WebControls.TextBox txtbillno;
        protected global::System.Web.UI.WebControls.TextBox txtGSTIN;
        protected global::System.Web.UI.WebControls.TextBox txtstate;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.TextBox txtTotalGST;
        protected global::System.Web.UI.WebControls.TextBox txtfrieght;
        protected global::System.Web.UI.WebControls.TextBox txtGSTPer;
        protected global::System.Web.UI.WebControls.DropDownList ddlDiscBy;
        protected global::System.Web.UI.WebControls.TextBox txtDisPer;
        protected global::System.Web.UI.WebControls.TextBox txtDisAmt;
        protected global::System.Web.UI.WebControls.TextBox txtNet;
        protected global::System.Web.UI.WebControls.TextBox txtBalance;
        protected global::System.Web.UI.WebControls.DropDownList ddladjtype;
        protected global::System.Web.UI.WebControls.TextBox txtadjamt;
        protected global::System.Web.UI.WebControls.TextBox txtPaid;
        protected global::System.Web.UI.WebControls.CheckBox chkmoveall;
        protected global::System.Web.UI.WebControls.CheckBox chkIsPrint;
        protected global::System.Web.UI.WebControls.CheckBox chcklock;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.WebControls.HiddenField hdfPOID;
        protected global::System.Web.UI.WebControls.TextBox txtFDate;
        protected global::System.Web.UI.WebControls.TextBox txtTDate;
        protected global::System.Web.UI.WebControls.HiddenField hdfpopPurchaseID;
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

namespace ObneLix.Pages.Master
{
    public partial class Ward
    {
        protected global::System.Web.UI.UpdatePanel updatePanelMain;

        protected global::System.Web.UI.WebControls.HiddenField hdfId;

        protected global::System.Web.UI.WebControls.TextBox txtWardName;

        protected global::System.Web.UI.WebControls.TextBox txtCharges;

        protected global::System.Web.UI.WebControls.CheckBox chkHourBasis;

        protected global::System.Web.UI.WebControls.TextBox txtCheckout;

        protected global::System.Web.UI.WebControls.CheckBox chkICURoom;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl dvRoom;

        protected global::System.Web.UI.WebControls.TextBox txtRoomNo;

        protected global::System.Web.UI.WebControls.Button btnOK;

        protected global::System.Web.UI.WebControls.GridView gvRooms;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Div1;

        protected global::System.Web.UI.WebControls.DropDownList ddlHead;

        protected global::System.Web.UI.WebControls.TextBox txtAmount;

        protected global::System.Web.UI.WebControls.Button btnAdd;

        protected global::System.Web.UI.WebControls.GridView gvCharges;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.Button btnRefresh;

        protected global::System.Web.UI.WebControls.Button btnPrint;

        protected global::System.Web.UI.WebControls.Button btnClose;
    }
}

namespace ObneLix
{
    public partial class Test1
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfID;
        protected global::System.Web.UI.WebControls.HiddenField hdfPID;
        protected global::System.Web.UI.WebControls.HiddenField hdfOPDID;
        protected global::System.Web.UI.WebControls.TextBox txtRegNo;
        protected global::System.Web.UI.WebControls.TextBox txtUHID;
        protected global::System.Web.UI.WebControls.TextBox txtDate;
        protected global::System.Web.UI.WebControls.TextBox txtTime;
    }
}

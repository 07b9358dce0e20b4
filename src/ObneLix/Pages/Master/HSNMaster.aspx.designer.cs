namespace ObneLix.Pages.Master
{
    public partial class HSNMaster
    {
        protected global::System.Web.UI.WebControls.HiddenField hdfHSNid;

        protected global::System.Web.UI.WebControls.DropDownList ddlType;

        protected global::System.Web.UI.WebControls.CheckBox chckLock;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;

        public new ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return ((ObneLix.MasterPages.MasterPageMain)(base.Master));
            }
        }
    }
}

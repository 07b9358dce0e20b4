namespace ObneLix.MasterPages
{
    public partial class MasterPageMain
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead headMaster;

        protected global::System.Web.UI.HtmlControls.HtmlLink Link1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Label lblName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl sidebar;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl spanLoginName;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl username;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl rolename;

        protected global::System.Web.UI.WebControls.LinkButton lnklogout;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;

        protected global::System.Web.UI.UpdatePanel upMessage;

        protected global::System.Web.UI.WebControls.Label lblMessage;
    }
}

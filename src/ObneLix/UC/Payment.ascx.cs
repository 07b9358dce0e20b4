/*
 * User control that binds ddlBank, on the first load only, to the "Bank" master-detail list with a
 * "--Select--" item of ID 0 in front; postbacks skip this.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessObjects;

namespace ObneLix.UC
{
    public partial class Payment : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BOMasterDetail blank = new BOMasterDetail();
                blank.MasterDetailID = 0;
                blank.FieldValue = "--Select--";

                BOMasterDetailList list = GlobalMethods.GetMasterDetailList("Bank");
                // Inserting at index 0 makes the placeholder the default selection, so an unchosen
                // bank posts value 0.
                list.Insert(0, blank);
                ddlBank.DataSource = list;
                ddlBank.DataTextField = "FieldValue";
                ddlBank.DataValueField = "MasterDetailID";
                ddlBank.DataBind();

            }
        }
    }
}

/*
 * User control that fills two dropdowns, on the first load only, from the "DiscountBy" and
 * "ExtraBy" master-detail lists, each headed by a "--Select--" item with ID 0; postbacks skip the
 * rebinding.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Masters.BusinessObjects;
using Common;

namespace ObneLix.UC
{
    public partial class ExtaDetails : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                BOMasterDetail blank = new BOMasterDetail();
                blank.MasterDetailID = 0;
                blank.FieldValue = "--Select--";

                BOMasterDetailList list = GlobalMethods.GetMasterDetailList("DiscountBy");
                // Inserting at index 0 makes the placeholder the default selection, with value 0.
                list.Insert(0, blank);
                ddlDisByID.DataSource = list;
                ddlDisByID.DataTextField = "FieldValue";
                ddlDisByID.DataValueField = "MasterDetailID";
                ddlDisByID.DataBind();

                BOMasterDetail blank1 = new BOMasterDetail();
                blank1.MasterDetailID = 0;
                blank1.FieldValue = "--Select--";

                // Uses its own placeholder object, so each list owns its entry at index 0.
                BOMasterDetailList list1 = GlobalMethods.GetMasterDetailList("ExtraBy");
                list1.Insert(0, blank1);
                ddlExtraByID.DataSource = list1;
                ddlExtraByID.DataTextField = "FieldValue";
                ddlExtraByID.DataValueField = "MasterDetailID";
                ddlExtraByID.DataBind();
            }
        }
    }
}

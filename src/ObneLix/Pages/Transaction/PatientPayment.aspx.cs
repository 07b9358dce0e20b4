/*
 * Code-behind for the patient payment form that only declares its markup controls. Page_Load does
 * nothing, and because the class derives directly from Page instead of PageBase, no browse-rights
 * redirect or other server-side work happens when the page loads.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ObneLix.Pages.Transaction
{
    public class PatientPayment : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #region Controls
        protected TextBox txtOPDNo;
        protected TextBox txtDate;
        protected TextBox txtPatientID;
        protected TextBox txtPatientName;
        protected DropDownList ddlDisease;
        protected TextBox txtConsultant;
        protected DropDownList ddlFeeType;
        protected DropDownList ddlPayMode;
        protected TextBox txtCharges;
        protected TextBox txtPaid;
        protected TextBox txtBalance;
        protected CheckBox CheckBox1;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        #endregion
    }
}

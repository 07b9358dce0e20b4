/*
 * Code-behind for an ASP.NET Web Forms page that only declares protected references to text boxes,
 * drop-down lists and HTML input buttons; its load handler is empty, so the class does no data
 * access or calculation of its own.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObneLix.Pages.Transaction
{
    /// <summary>
    /// ASP.NET fills each protected control field from the page control whose ID matches its name,
    /// so renaming a field alone leaves it null at run time.
    /// </summary>
    public class Bill : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtDate;

        protected System.Web.UI.WebControls.TextBox txtTime;

        protected System.Web.UI.WebControls.TextBox txtDOA;

        protected System.Web.UI.WebControls.TextBox txtDOAtime;

        protected System.Web.UI.WebControls.TextBox txtDOD;

        protected System.Web.UI.WebControls.TextBox txtDODtime;

        protected System.Web.UI.WebControls.TextBox txtBillNo;

        protected System.Web.UI.WebControls.TextBox txtIPDNo;

        protected System.Web.UI.WebControls.DropDownList ddlBill;

        protected System.Web.UI.WebControls.DropDownList ddlType;

        protected System.Web.UI.WebControls.TextBox txtPRN;

        protected System.Web.UI.WebControls.DropDownList ddlPRN;

        protected System.Web.UI.WebControls.TextBox txtPatientName;

        protected System.Web.UI.WebControls.TextBox txtPAgeSex;

        protected System.Web.UI.WebControls.TextBox txtConsultant;

        protected System.Web.UI.WebControls.TextBox txtRoom;

        protected System.Web.UI.WebControls.TextBox txtGaurdian;

        protected System.Web.UI.WebControls.TextBox txtStatus;

        protected System.Web.UI.WebControls.TextBox txtTPA;

        protected System.Web.UI.WebControls.TextBox txtFileNo;

        /// <summary>
        /// The amount fields are TextBoxes, so their values are strings and must be parsed before
        /// any arithmetic.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTotalAmount;

        protected System.Web.UI.WebControls.TextBox txtPDiscount;

        protected System.Web.UI.WebControls.TextBox txtDiscountRs;

        protected System.Web.UI.WebControls.TextBox txtExtra;

        protected System.Web.UI.WebControls.TextBox txtNetAmount;

        protected System.Web.UI.WebControls.TextBox txtAvance;

        protected System.Web.UI.WebControls.TextBox txtRefund;

        protected System.Web.UI.WebControls.TextBox txtPayable;

        /// <summary>
        /// HtmlInputButton raises ServerClick, not Click, and no handler is attached in this class,
        /// so pressing these buttons runs no server code here.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputButton btnPayment;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancelBill;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnSave;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnPrint;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnDelete;

        /// <summary>
        /// Runs on both first requests and postbacks but does nothing, so controls show only their
        /// declared defaults or the state the framework restores.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Code-behind for the patient discharge form that only declares its markup controls. Page_Load is
 * empty, and the class derives from Page rather than PageBase, so no title, form-authority check
 * or data handling runs on the server here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ObneLix.Pages.Transaction
{
    public class PatientDischarge : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #region Controls
        protected TextBox txtRegDate;
        protected TextBox txtIPNo;
        protected TextBox txtDOD;
        protected TextBox txtTOD;
        protected TextBox txtPatientName;
        protected TextBox txtConsultant;
        protected TextBox ttDOA;
        protected TextBox txtTOA;
        protected DropDownList ddlStatus;
        protected TextBox Remark;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        #endregion
    }
}

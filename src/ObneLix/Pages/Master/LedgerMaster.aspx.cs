/*
 * Code-behind for a ledger entry page that only declares its server controls (category, group,
 * nature, state, city, type and pay-mode lists, a lock checkbox and save, print and delete
 * buttons) and exposes a typed master page; its load handler does nothing.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;

namespace ObneLix.Pages.Master
{
    public class LedgerMaster : System.Web.UI.Page
    {
        protected DropDownList ddlCategory;
        protected HiddenField HiddenField1;
        protected DropDownList ddlGroup;
        protected DropDownList ddlNature;
        protected DropDownList ddlState;

        protected DropDownList ddlCity;
       
        protected DropDownList ddlType;
        protected DropDownList ddlPayMode;
        protected CheckBox chkIsLock;

        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region controls Event

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base master to MasterPageMain, so an InvalidCastException results if the page
        /// runs under another master type.
        /// </summary>
        public MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }

        }

        #endregion



    }

}

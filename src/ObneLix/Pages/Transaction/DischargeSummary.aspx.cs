/*
 * Web page class whose only code is an empty load handler, so it adds no behaviour of its own.
 */
using System;
using System.Data.SqlClient;
using System.Resources;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;


namespace ObneLix.Pages.Transaction {
    public partial class DischargeSummary : System.Web.UI.Page {
        /// <summary>
        /// Runs on each request, postbacks included; with an empty body, controls keep their
        /// declared or posted values.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
        }
    }
}

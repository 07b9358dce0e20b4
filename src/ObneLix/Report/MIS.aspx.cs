/*
 * Shows a report grid for the form named by the ID query value, filtered by a start date, an end
 * date and one optional column test. GetReportdata is the only path to the database: it gathers
 * the dates, the operator from rbSearchType, the column name kept in ViewState["fieldName"] and
 * the text in txtSearchBy, checks them with validate, then calls GetReportDataMIS. Page_Load runs
 * it on every request, so a button click queries once in Page_Load and again in its own handler.
 * Clicking a grid cell picks the filter column and value, and printing fetches all columns into
 * Session for DisplayReport.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Security.BusinessLogic.Reports;
using CustomControls;
using System.Globalization;
using Database.Common;
using ObneLix.MasterPages;
using Common;

namespace ObneLix.Report
{
    public partial class MIS : PageBase
    {
        /// <summary>
        /// Set by validate to the reason it failed; GetReportdata puts it into an alertify.log
        /// startup script.
        /// </summary>
        string msg = "";
        ScriptManager scriptManager;
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("MIS");

            // Empties the master page's message on each request, so a message from an earlier
            // request does not stay on screen.
            Message.ShowMessage(Master.MasterMessageControl, "", MessageType.Normal);

            if (!IsPostBack)
            {
                // Set only on the first request and kept in ViewState after that; GetReportdata
                // and validate call ToString on it, so it must never be null.
                ViewState["fieldName"] = "";
            }

            GetReportdata(0);

        }

        /// <summary>
        /// With 0 it binds table 0 to the grid and returns the DataSet; with 1 it only returns the
        /// DataSet. It returns null when validate fails, before any database call.
        /// </summary>
        private DataSet GetReportdata(int IsAllColumns)
        {
            string procName = "usp_REPORT_GetFormDetails";

            Reports reports = new Reports();
            ParameterList ParamList = new ParameterList();
            SQLParameter ParaStartDate, ParaEndDate = new SQLParameter();

            SQLParameter Para0 = new SQLParameter();
            Para0.ParameterName = "@FormID";
            // The page needs an ID query value; without one this ToString call throws.
            Para0.ParameterValue = Request.QueryString["ID"].ToString();
            ParamList.Add(Para0);

            // Parses dates day first, for example "05/03/..." as the fifth of March, and throws on
            // any other format; an empty box falls back to today and writes today back so the box
            // shows the date that was used.
            if (txtStartDate.Text.Trim() != "" && txtStartDate.Text.Trim() != null)
            {
                GlobalProperties.FromDate = DateTime.ParseExact(txtStartDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                GlobalProperties.FromDate = DateTime.Now.Date;
                txtStartDate.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
            }
            ParaStartDate = new SQLParameter();
            ParaStartDate.ParameterName = "@StartDate";
            // Sends the date as text in the server's current culture format, not in the dd/MM/yyyy
            // format typed in the box.
            ParaStartDate.ParameterValue = GlobalProperties.FromDate.ToString();
            ParamList.Add(ParaStartDate);

            if (txtEndDate.Text.Trim() != "" && txtEndDate.Text.Trim() != null)
            {
                GlobalProperties.ToDate = DateTime.ParseExact(txtEndDate.Text, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                GlobalProperties.ToDate = DateTime.Now.Date;
                txtEndDate.Text = DateTime.Now.ToString("dd/MM/yyyy");
            }
            ParaEndDate = new SQLParameter();
            ParaEndDate.ParameterName = "@EndDate";
            ParaEndDate.ParameterValue = GlobalProperties.ToDate.ToString();
            ParamList.Add(ParaEndDate);

            SQLParameter para = new SQLParameter();
            para.ParameterName = "@Operation";
            // Is an empty string when no operator is selected.
            para.ParameterValue = GetOperationValue();
            ParamList.Add(para);

            SQLParameter para1 = new SQLParameter();
            para1.ParameterName = "@ParameterName";
            // Holds the column header captured by grdview_CellClicked, or "" when no column has
            // been chosen.
            para1.ParameterValue = ViewState["fieldName"].ToString();
            ParamList.Add(para1);

            SQLParameter para2 = new SQLParameter();
            para2.ParameterName = "@ParameterValue";
            para2.ParameterValue = txtSearchBy.Text ;
            ParamList.Add(para2);

            SQLParameter para3 = new SQLParameter();
            para3.ParameterName = "@IsAllColumns";
            para3.ParameterValue = IsAllColumns;
            ParamList.Add(para3);

            DataSet dsResult = null;
            // Validation runs after the parameters are built; on failure the user sees msg, focus
            // moves to the search box, and null is returned.
            if (!validate())
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('" + msg + "');", true);
                txtSearchBy.Focus();
                return dsResult;
            }

            dsResult = reports.GetReportDataMIS(procName, ParamList);

            if (IsAllColumns == 0)
            {
                // Expects the procedure to return a second table with at least one row; otherwise
                // this indexing throws.
                ViewState["ObjectName"] = dsResult.Tables[1].Rows[0][0].ToString();

                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    grdview.DataSource = dsResult.Tables[0];
                }
                else
                {
                    // Binding a null source clears rows left from an earlier result.
                    grdview.DataSource = null;
                }

                grdview.DataBind();

                upList.Update();
            } // END IF
            return dsResult;
        } // END METHOD GetReportdata

        /// <summary>
        /// Maps rbSearchType values "0" to "&lt;", "1" to "&gt;", "2" to "=" and "3" to "&lt;&gt;";
        /// any other value or no selection gives "".
        /// </summary>
        private string GetOperationValue()
        {
            string value = "";
            switch (rbSearchType.SelectedValue)
            {
                case "0":
                    value = "<";
                    break;
                case "1":
                    value = ">";
                    break;
                case "2":
                    value = "=";
                    break;
                case "3":
                    value = "<>";
                    break;
            }

            return value;

        } // END METHOD GetOperationValue

        /// <summary>
        /// An empty search box always passes. Otherwise the checks run in order: an operator is
        /// required, text that is not an integer is allowed only with "=" or "&lt;&gt;" ("abc" with
        /// "&lt;" fails, "12" with "&gt;" passes), and a column must have been picked from the
        /// grid.
        /// </summary>
        private bool validate()
        {
            int value;
            bool retValue;
            if (txtSearchBy.Text.Trim() == "")
            {
                retValue = true;
            }
            else
            {
                if (txtSearchBy.Text.Trim() != "" && rbSearchType.SelectedValue == "")
                {
                    msg = "Select Search Operator";
                    return false;
                }
                if (!int.TryParse(txtSearchBy.Text.Trim(), out value) && rbSearchType.SelectedValue != "2" && rbSearchType.SelectedValue != "3")
                {
                    msg = "Greater than or Less than can not use with word";
                    return false;
                }
                if (ViewState["fieldName"].ToString() == "")
                {
                    msg = "Select Search Value";
                    return false;
                }
                retValue = true;
            }
            return retValue;
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            GetReportdata(0);
            upList.Update();

        } // END METHOD btnShow_Click
        /// <summary>
        /// Clears the operator, column and search text but keeps the dates, then reloads the grid
        /// unfiltered.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            rbSearchType.SelectedIndex = -1;
            lblSrchBy.Text = "";
            txtSearchBy.Text = "";

            ViewState["fieldName"] = "";
            GetReportdata(0);
        } // END METHOD btnRefresh_Click
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            // Checks the filter before printing; on failure it only moves focus to the search box.
            if (!validate())
            {
                txtSearchBy.Focus();
                return;
            }
            PrintReport();
        }

        private void PrintReport()
        {
            Session["SelectedReportInfo"] = null;
            // Fetches every column without rebinding the grid, then passes the DataSet to
            // DisplayReport.aspx through Session and opens that page in a new window.
            DataSet dsResult = GetReportdata(1);
            Session["dsReportData"] = null;
            Session["dsReportData"] = dsResult;

            DataSet ds = (DataSet)Session["dsReportData"];
            if (ds != null)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "displayReport", "window.open('DisplayReport.aspx','_blank');", true);
            }
            else
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Data Not Found !');" , true);
        }

        protected void grdview_CellClicked(object sender, GridViewCellClickedEventArgs e)
        {
            // The clicked cell's text becomes the filter value and its column header becomes the
            // @ParameterName column.
            txtSearchBy.Text = e.Cell.Text.ToString();
            lblSrchBy.Text = e.HeaderText;
            ViewState["fieldName"] = e.HeaderText;
            // Refreshes the main update panel so the new label and search text appear after the
            // partial postback.
            updPnlMain.Update();
        }

        public new MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }
        }
    }
}

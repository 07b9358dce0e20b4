using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;
using Security.BusinessLogic.Reports;
using Database.Common;
using Common;

namespace ObneLix.Report
{
    /// <summary>
    /// Shows a report as a plain HTML table with its title (stand-in for the report designer files and their
    /// renderer, which are not to be had): runs the procedure the link names (procName) with every
    /// other query-string value as its parameter (@ID=5 goes as ID), or shows Session["dsReportData"] when the
    /// caller stored the data there (MIS).
    /// </summary>
    public partial class DisplayReport : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
                return;
            try
            {
                DataTable dtReport = null;
                string procName = Request.QueryString["procName"];
                if (!string.IsNullOrEmpty(procName))
                {
                    ParameterList ParamList = new ParameterList();
                    foreach (string key in Request.QueryString.AllKeys)
                    {
                        if (key == null || key == "procName")
                            continue;
                        SQLParameter para = new SQLParameter();
                        para.ParameterName = key;
                        // An empty value goes as NULL.
                        para.ParameterValue = Request.QueryString[key] == "" ? null : Request.QueryString[key];
                        ParamList.Add(para);
                    }
                    Reports reports = new Reports();
                    dtReport = reports.GetReportData(procName, ParamList);
                    lblTitle.Text = Regex.Replace(procName.Replace("usp_REPORT_", ""), "(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
                }
                else if (Session["dsReportData"] != null)
                {
                    DataSet dsReport = (DataSet)Session["dsReportData"];
                    dtReport = dsReport.Tables[0];
                    lblTitle.Text = (dsReport.Tables.Count > 1 && dsReport.Tables[1].Rows.Count > 0) ? dsReport.Tables[1].Rows[0][0].ToString() : "Report";
                }
                Page.Title = lblTitle.Text;

                if (dtReport == null || dtReport.Rows.Count == 0)
                {
                    lblMessage.Text = "Data Not Found !";
                    return;
                }
                gvReport.DataSource = dtReport;
                gvReport.DataBind();
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                lblMessage.Text = "Report could not be shown";
            }
        }
    }
}

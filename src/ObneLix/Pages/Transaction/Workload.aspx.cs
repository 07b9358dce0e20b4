/*
 * Lists test bookings in a grid, filtered by a date range and optional criteria, and opens result
 * entry or printed reports for a chosen row. setParameters builds a SQL WHERE fragment from the
 * filter controls, BLWorkload returns a DataTable, and BindGrid turns each row's test groups into
 * links that carry group and booking IDs. Row commands keep BookingID in view state and session,
 * then register a script that opens ReportEntry or TestResult in a popup, or opens the report
 * viewer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Common;
using Security.BusinessLogic;
using Masters.BusinessLogic;
using System.Data;

namespace ObneLix.Pages.Transaction
{
    public partial class Workload : PageBase
    {
        public MasterPages.MasterPageMain Master { get { return (MasterPages.MasterPageMain)base.Master; } }

        ScriptManager scriptManager;

        BLWorkload oblObj = new BLWorkload();

        int LoginID;

        /// <summary>
        /// Kept in view state so it survives postbacks; reads 0 when never set.
        /// </summary>
        private int ReportID
        {
            get
            {
                if (ViewState["ReportID"] != null)
                    return Convert.ToInt32(ViewState["ReportID"]);
                else
                    return Convert.ToInt32(0);
            }

            set { ViewState["ReportID"] = value; }
        }

        /// <summary>
        /// Kept in view state like ReportID. Row commands set it, and PrintReport's result-type
        /// query reads it.
        /// </summary>
        private int BookingID
        {
            get
            {
                if (ViewState["BookingID"] != null)
                    return Convert.ToInt32(ViewState["BookingID"]);
                else
                    return Convert.ToInt32(0);
            }

            set { ViewState["BookingID"] = value; }
        }

        /// <summary>
        /// FormAuthority reads FormID, so it must be set first; users without browse rights are
        /// redirected to the start page.
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
        {
            FormID = formid;

            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = this.Master.MasterScriptManager;

            this.Master.SetPageTitle("Test Result");

            LoginID = GlobalProperties.UserLogin.UserID;

            // Runs on every request, so the first grid column stays hidden for roles other than 1
            // after postbacks too.
            if (GlobalProperties.UserLogin.RoleID != 1)
            {
                gvList.Columns[0].Visible = false;
            }

            // A missing or non-numeric ID parameter throws here.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));

            if (!IsPostBack)
            {
                // Only roles 1, 2 and 3 see the validate button. Control visibility is kept in
                // view state, so setting it on the first request is enough.
                if (GlobalProperties.UserLogin.RoleID == 1 || GlobalProperties.UserLogin.RoleID == 2 || GlobalProperties.UserLogin.RoleID == 3)
                {
                    btnValidate.Visible = true;
                }
                else
                {
                    btnValidate.Visible = false;
                }


                // Both dates default to today, so the first grid shows only today's bookings.
                txtDateFrom.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                txtDateTo.Text = DateTime.Now.Date.ToString("dd/MM/yyyy");
                setParameters();
                btnShow.Click += new EventHandler(btnShow_Click);
            }
        }

        private void setParameters()
        {
            // The base filter leaves out cancelled bookings, and each filled criterion adds an AND
            // clause. The fragment uses the aliases b and p, so the query it is appended to must
            // define them.
            string strWhere = "where b.IsCancel=0 ";
            string pDateFrom = txtDateFrom.Text;
            string pDateTo = txtDateTo.Text;

            if (txtRegNo.Text.Trim() != "")
            {
                // Single quotes are doubled so the typed value stays inside the SQL string
                // literal.
                strWhere = strWhere + " and b.RegNo='" + txtRegNo.Text.Replace("'", "''") + "'";
            }

            if (txtPatient.Text.Trim() != "")
            {
                // Prefix match: typing Ram gives like 'Ram%'.
                strWhere = strWhere + " and p.PatientName like '" + txtPatient.Text.Replace("'", "''") + "%'";
            }

            if (chkIsSMS.Checked)
            {
                strWhere = strWhere + " and b.ISSMS='1'";
            }

            if (chkIsEmail.Checked)
            {
                strWhere = strWhere + " and b.IsEmail='1'";
            }

            if (chkIsPost.Checked)
            {
                strWhere = strWhere + " and b.IsPost='1'";
            }

            if (chkIsInsta.Checked)
            {
                strWhere = strWhere + " and b.IsInsta='1'";
            }

            if (chkIsReport.Checked)
            {
                strWhere = strWhere + " and b.IsPrint='1'";
            }

            if (txtTestCode.Text.Trim() != "")
            {
                // Matches the code anywhere in the TestList text.
                strWhere = strWhere + " and b.TestList like '%" + txtTestCode.Text.Replace("'", "''") + "%'";
            }

            // The dates go to GetObjectList as dd/MM/yyyy text.
            DataTable dt = oblObj.GetObjectList(pDateFrom, pDateTo, strWhere);
            BindGrid(dt);

        }

        /// <summary>
        /// For each row, splits TestGroup on commas, looks up each name's GroupID and replaces the
        /// text with anchor links (data-id is the group, data-cid the booking) separated by
        /// non-breaking spaces. Example: "CBC,LFT" becomes two links. A name whose lookup or
        /// conversion throws is dropped by the empty catch.
        /// </summary>
        private void BindGrid(DataTable dt)
        {
            if (dt.Rows.Count > 0) {
                for (int i = 0; i<dt.Rows.Count;i++)
                {
                    string testGroup = "";
                    string TestGroup = dt.Rows[i]["TestGroup"].ToString();
                    string[] testGr = TestGroup.Split(',');

                    for (int j=0; j<testGr.Length;j++)
                    {
                        try
                        {
                            int gID = Convert.ToInt32(GlobalMethods.GetColumnValue("tbTestGroup", "GroupID", "GroupName='" + testGr[j].Replace("'", "''") + "'"));
                            testGroup = testGroup + "<a class='lnkselectTestGroup' data-id='" + gID + "' data-cid='" + dt.Rows[i]["BookingID"].ToString() + "' href='javascript:void(0);'>" + testGr[j] + "</a>" + "&nbsp;";
                        }
                        catch
                        { }
                    }
                    dt.Rows[i]["TestGroup"] = testGroup;   
                }
            }
            gvList.DataSource = dt;
            gvList.DataBind();
        }

        protected void btnShow_Click(object sender, EventArgs e)
        {
            setParameters();
        }

        /// <summary>
        /// CommandArgument is the row index into DataKeys, and the BookingID key must hold a boxed
        /// int for the cast to work.
        /// </summary>
        protected void gvList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                if (e.CommandName == "Select")
                {

                    BookingID = ((int)(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Values["BookingID"]));

                    // An empty value means no test group in the booking has a ResultType other
                    // than 'wr'; that case opens ReportEntry, and any other opens TestResult.
                    string ResultType = GlobalMethods.GetColumnValue("tbtest INNER JOIN tbTestGroup ON tbtest.TestGroupID = tbTestGroup.GroupID INNER JOIN tbBookingItem ON tbtest.TestID = tbBookingItem.TestID", "tbTestGroup.ResultType", "(tbTestGroup.ResultType <> 'wr') and tbbookingItem.BookingID=" + BookingID);
                    if (ResultType == "")
                    {
                        string IsCancel = GlobalMethods.GetColumnValue("tbBooking", "IsCancel", "BookingID=" + BookingID);
                        // Only the exact text "False" counts as not cancelled; any other value
                        // shows the cancelled message.
                        if (IsCancel == "False")
                        {
                            // The session holds the booking ID for the page opened in the popup.
                            Session["BookingID"] = BookingID;
                            string ID = GlobalMethods.GetColumnValue("mForms", "FormID", "FormName='Test Result'");
                            // Switching FormID to the Test Result form makes FormAuthority check
                            // rights for that form, not this one.
                            FormID = Convert.ToInt16(ID);

                            if (FormAuthority.CanBrowse)
                            {

                                // The fixed window name "popUpPage" makes later opens reuse the
                                // same popup.
                                ScriptManager.RegisterStartupScript(this, this.GetType(), "ShowStatus",
                   "javascript:window.open('ReportEntry.aspx?id=" + ID + "', 'popUpPage', 'width=1265px,height=700px,scrollbars=yes,toolbar=no,left=0');", true);
                            }
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertifymsg", "alertify.error('This booking has been cancelled.')", true);
                        }
                    }
                    else
                    {
                        string IsCancel = GlobalMethods.GetColumnValue("tbBooking", "IsCancel", "BookingID=" + BookingID);
                        if (IsCancel == "False")
                        {
                            Session["BookingID"] = BookingID;

                            string ID = GlobalMethods.GetColumnValue("mForms", "FormID", "FormName='Test Result'");
                            FormID = Convert.ToInt16(ID);

                            if (FormAuthority.CanBrowse)
                            {

                                ScriptManager.RegisterStartupScript(this, this.GetType(), "ShowStatus",
                        "javascript:window.open('TestResult.aspx?id=" + ID + "', 'popUpPage', 'width=1465px,height=800px,scrollbars=yes,toolbar=no,left=0');", true);
                            }
                        }
                        else
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertifymsg", "alertify.error('This booking has been cancelled.')", true);
                        }
                    }


                }
                else if (e.CommandName == "Print")
                {

                    BookingID = ((int)(gvList.DataKeys[Convert.ToInt32(e.CommandArgument)].Values["BookingID"]));
                    // A ValidateByID of 0 means the booking is not validated, and PrintReport then
                    // shows an alert instead of a report.
                    int ValidateBy = Convert.ToInt32(GlobalMethods.GetColumnValue("tbBooking", "ValidateByID", "BookingID=" + BookingID));
                    PrintReport(BookingID, ValidateBy);

                }
            }
            catch (Exception Ex)
            {
                GlobalMethods.WriteError(Ex.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occured !')", true);       
            }
        }

        /// <summary>
        /// Prints only validated bookings. The result type is "wr" when no group in the booking has
        /// a non-'wr' ResultType, and "sa" otherwise. The query reads the BookingID property, which
        /// here equals ID because the row command passes it.
        /// </summary>
        private void PrintReport(int ID, int ValidateByID)
        {
            if (ID <= 0) { return; }

            if (ValidateByID > 0)
            {
                string ResultType = "";
                string rType = GlobalMethods.GetColumnValue("tbtest INNER JOIN tbTestGroup ON tbtest.TestGroupID = tbTestGroup.GroupID INNER JOIN tbBookingItem ON tbtest.TestID = tbBookingItem.TestID", "tbTestGroup.ResultType", "(tbTestGroup.ResultType <> 'wr') and tbbookingItem.BookingID=" + BookingID);
                if (rType == "")
                {
                    ResultType = "wr";
                }
                else
                {
                    ResultType = "sa";
                }

                Session["dsReportData"] = null;

                string FormID = Request.QueryString["ID"].ToString();
                string procName = "usp_REPORT_TestResult";
                string IDValue = ID.ToString();

                // Example: FormID "45", ID 120 and type wr give
                // "@FormID=45&@ID=120&@Type=wr&procName=usp_REPORT_TestResult".
                string strPara = "@FormID=" + FormID + "&@ID=" + IDValue + "&@Type=" + ResultType + "&procName=" + procName;
                string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");

                // The startup script opens the report in a new window once the postback response
                // reaches the browser.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "displayReport", "window.open('" + url + "?" + strPara + "','_blank');", true);
            }
            else
            {
                string errMsg = "alert('Report is not valid for Print !');";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Confirmation", errMsg, true);
            }
        }

        /// <summary>
        /// Clears the text and checkbox filters but not the dates. The grid is not re-queried until
        /// Show is clicked.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            txtRegNo.Text = "";
            txtPatient.Text = "";
            txtTestCode.Text = "";
            chkIsSMS.Checked = false;
            chkIsEmail.Checked = false;
            chkIsPost.Checked = false;
            chkIsInsta.Checked = false;
            chkIsReport.Checked = false;

            // Update sends the cleared controls back as part of a partial postback.
            updPnlMain.Update();
        }


    }
}

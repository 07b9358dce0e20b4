/*
 * Web Forms code-behind for editing a test profile: a test record marked as a profile, with header
 * fields and a grid of member tests. The member list is kept in Session under "BOProfileItemList",
 * and the grid is always rebound from it. GridStructure seeds it with one blank item,
 * GetTestDetail and InsertDeleteRow change it and rebind, and btnSave_Click passes the same list
 * to the save call. The id of the record being edited is held in ViewState through TestID, and
 * btnCLose_Click loads the record whose id sits in hdfTestID into the form and grid. The static
 * web methods each return early when UserSession.CheckSession fails, and Page_Load re-applies form
 * permissions on every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Data;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public partial class InvestigationProfile : PageBase
    {
        int Index;
        /// <summary>
        /// Page fields don't survive postbacks, so Page_Load refills this from the logged-in user
        /// on every request; save and delete pass it on.
        /// </summary>
        private int LoginID;

        /// <summary>
        /// Taken from the master page in each Page_Load; ValidateMaster and btnCLose_Click use it
        /// to move focus.
        /// </summary>
        ScriptManager scriptManager;

        /// <summary>
        /// Id of the record being edited, kept in ViewState across postbacks; it reads 0 when
        /// unset, and the save path treats any value of 0 or less as a new record.
        /// </summary>
        private int TestID
        {
            get
            {
                if (ViewState["TestID"] != null)
                    return Convert.ToInt32(ViewState["TestID"]);
                return Convert.ToInt32(0);
            }
            set
            {
                ViewState["TestID"] = value;
            }
        }

        #region Page Security

        /// <summary>
        /// FormID is assigned before FormAuthority is read. Save, delete and print are then shown
        /// or hidden by the add, delete and print rights, and a user without browse rights is sent
        /// to the home page.
        /// </summary>
        private void validateFormOnLoad(short formid)
        {
            FormID = formid;

            if (!FormAuthority.CanAdd)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }
            if (!FormAuthority.CanDelete)
            {
                btnDelete.Visible = false;
            }
            else
            {
                btnDelete.Visible = true;
            }
            if (!FormAuthority.CanPrint)
            {
                btnPrint.Visible = false;
            }
            else
            {
                btnPrint.Visible = true;
            }
            if (!FormAuthority.CanBrowse)
            {
                // The one-argument Redirect ends the response, so nothing after it runs for this
                // request.
                Response.Redirect("/Default.aspx");
            }
        }

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            this.Master.SetPageTitle("Test Profile");

            LoginID = GlobalProperties.UserLogin.UserID;
            // The query string must carry a numeric ID; if it is missing, ToString throws. This
            // runs on postbacks too, so rights are re-checked on each request.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            if (!IsPostBack)
            {
                BindComboBoxs();
                GridStructure();
                Index = -1;

                txtcode.Focus();
                // Suggests a print serial number from tbTest.PrintSNo; btnSave_Click checks it
                // again for new records.
                txtSNo.Text = Convert.ToString(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));
            }
        }

        private void BindComboBoxs()
        {
            // This one placeholder item, value 0, goes at index 0 of all three lists.
            // ValidateMaster treats SelectedIndex 0 as nothing chosen.
            ListItem item = new ListItem();
            item.Text = "--Select--";
            item.Value = "0";

            // Test Category
            BLTestGroup BLTestGrp = new BLTestGroup();
            ddlGroup.DataSource = BLTestGrp.GetObjectList(1);
            ddlGroup.DataTextField = "GroupName";
            ddlGroup.DataValueField = "GroupID";
            ddlGroup.DataBind();
            ddlGroup.Items.Insert(0, item);

            // Sample
            BLSample BLSample = new BLSample();
            ddlSample.DataSource = BLSample.GetObjectList(1);
            ddlSample.DataTextField = "SampleName";
            ddlSample.DataValueField = "SampleId";
            ddlSample.DataBind();
            ddlSample.Items.Insert(0, item);

            // Compliment
            BLCompliment BLCompliment = new BLCompliment();
            ddlCompCat.DataSource = BLCompliment.GetObjectList(1);
            ddlCompCat.DataTextField = "CompCategory";
            ddlCompCat.DataValueField = "ComplimentID";
            ddlCompCat.DataBind();
            ddlCompCat.Items.Insert(0, item);
        }

        /// <summary>
        /// Replaces the session list with a single blank item, so the grid shows one editable row,
        /// then binds it and stores it back. Called on first load and from EmptyRecord.
        /// </summary>
        private void GridStructure()
        {
            Session["BOProfileItemList"] = null;

            BOProfileItemList BOProfileItemList = new BOProfileItemList();
            BOProfileItem BOProfileItem = new BOProfileItem();

            BOProfileItemList.Add(BOProfileItem);

            // Pass to list and grid view

            gvTest.DataSource = BOProfileItemList;
            gvTest.DataBind();

            Session["BOProfileItemList"] = BOProfileItemList;
        }

        #region ///========> AUTOCOMPLETE EXTENDER ROUTINES <========

        /// <summary>
        /// Builds a JSON-style array of all test names, e.g. names A and B give ["A","B"], and an
        /// empty table gives []. Returns null when the session check fails, which callers turn into
        /// an empty attribute.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string AutoCompleteTestName()
        {
            if (!UserSession.CheckSession())
                return null;

            DataTable dtMedName = new DataTable();
            dtMedName = GlobalMethods.GetResultDataTable("tbTest", "TestName", "", "usp_MASTERS_GetNameList", "");
            string List = "";

            for (int i = 0; i < dtMedName.Rows.Count; i++)
            {
                // Only the last name is written without a trailing comma, so no stray comma comes
                // before the closing bracket.
                if (i == (dtMedName.Rows.Count - 1))
                    List += '"' + dtMedName.Rows[i][0].ToString().Trim() + '"';
                else
                    List += '"' + dtMedName.Rows[i][0].ToString().Trim() + '"' + ',';
            }

            List = '[' + List + ']';
            return List;
        }

        #endregion

        #region ///========> TEXT BOX ROUTINES <========

        /// <summary>
        /// On a match, GetTestDetail has inserted the test at this row's index. That pushes the
        /// typed-into row down one, so index + 1 is that row. On no match or a duplicate, focus
        /// stays on the same row.
        /// </summary>
        protected void txtTestCode_TextChanged(object sender, EventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            GridViewRow gvrow = (GridViewRow)txtbox.NamingContainer;
            int index = gvrow.RowIndex;
            if (txtbox != null)
            {
                if (txtbox.Text != "")
                {
                    if (GetTestDetail(txtbox.Text, index, "TestCode"))
                    {
                        ((TextBox)gvTest.Rows[index + 1].FindControl("txtTestCode")).Focus();
                    }
                    else
                    {
                        ((TextBox)gvTest.Rows[index].FindControl("txtTestCode")).Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the code box, keyed on test name. It also sets the autocomplete name list
        /// as a data-source attribute on whichever box receives focus.
        /// </summary>
        protected void txtTestName_TextChanged(object sender, EventArgs e)
        {
            TextBox txtbox = (TextBox)sender;
            GridViewRow gvrow = (GridViewRow)txtbox.NamingContainer;
            int index = gvrow.RowIndex;
            TextBox txtAdDesc = (TextBox)gvTest.Rows[index].FindControl("txtTestName");
            if (txtAdDesc == null)
                return;
            

            if (txtAdDesc.Text != "")
            {
                if (GetTestDetail(txtAdDesc.Text, index, "TestName"))
                {
                    TextBox txtReportItem = (TextBox)gvTest.Rows[index + 1].FindControl("txtTestName");
                    // The static web method is called directly here, so an expired session yields
                    // null, which becomes an empty attribute.
                    string R = AutoCompleteTestName();
                    txtReportItem.Attributes.Add("data-source", R ?? "");
                    txtReportItem.Focus();
                }
                else
                {
                    string R = AutoCompleteTestName();
                    txtAdDesc.Attributes.Add("data-source", R ?? "");
                    txtAdDesc.Focus();
                }
            }
        }

        #endregion

        /// <summary>
        /// Looks up a test by TestCode or TestName through usp_MASTERS_GetTestDetails. It returns
        /// false if nothing is found or the test is already listed. Otherwise it inserts a new item
        /// at index, saves and rebinds the list, and returns true.
        /// </summary>
        private bool GetTestDetail(string ColValue, int index, string ColName)
        {
            DataTable dt = null;
            dt = GlobalMethods.GetResultDataTable("tbTest", ColName, ColValue, "usp_MASTERS_GetTestDetails", "");

            if (dt == null || dt.Rows.Count == 0)
                return false;

            BOProfileItemList BOProfileItemList = (BOProfileItemList)Session["BOProfileItemList"];
            BOProfileItem BOProfileItem = new BOProfileItem();

            // The duplicate check runs only when the list has more than one item. It compares
            // upper-cased values, so "cbc" clashes with "CBC".
            if (BOProfileItemList.Count > 1)
            {
                if (ColName == "TestCode")
                {
                    if (BOProfileItemList.Any(l => l.TestCode.ToUpper() == ColValue.ToUpper()))
                    {
                        Common.Message.ShowMessage(Master.MasterMessageControl, "Test Code already Exist!!!", MessageType.Normal);
                        return false;
                    }
                }

                else if (ColName == "TestName")
                {
                    if (BOProfileItemList.Any(l => l.TestName.ToUpper() == ColValue.ToUpper()))
                    {
                        Common.Message.ShowMessage(Master.MasterMessageControl, "Test Name already Exist!!!", MessageType.Normal);
                        return false;
                    }
                }
            }

            BOProfileItem.ProfileID = 0;
            // Only the first result row is used; ProfileID and ProfileItemOrder start at 0 here.
            BOProfileItem.ProfileTestID = Convert.ToInt32(dt.Rows[0]["TestID"]);
            BOProfileItem.TestCode = dt.Rows[0]["TestCode"].ToString();
            BOProfileItem.ProfileItemOrder = 0;
            BOProfileItem.TestName = dt.Rows[0]["TestName"].ToString();

            // The item is inserted, not swapped in. With the list [blank], filling row 0 gives
            // [test, blank], so a blank entry stays below the new test.
            BOProfileItemList.Insert(index, BOProfileItem);
            Session["BOProfileItemList"] = BOProfileItemList;
            gvTest.DataSource = BOProfileItemList;
            gvTest.DataBind();

            return true;
        }

        /// <summary>
        /// Both commands pass RowIndex + 1. Insert adds a blank item just below the clicked row,
        /// while InsertDeleteRow subtracts one for Delete so the clicked row itself goes. For
        /// example, clicking row 2 inserts at 3 or removes 2. Row 0 can't be deleted.
        /// </summary>
        protected void gvTest_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Insert")
            {
                GridViewRow gvRow = (GridViewRow)((ImageButton)e.CommandSource).NamingContainer;
                InsertDeleteRow(gvRow.RowIndex + 1, "Insert");
            }
            if (e.CommandName == "Delete")
            {
                GridViewRow gvRow = (GridViewRow)((ImageButton)e.CommandSource).NamingContainer;
                if (gvRow.RowIndex == 0)
                    return;
                InsertDeleteRow(gvRow.RowIndex + 1, "Delete");
            }
        }

        /// <summary>
        /// GridView raises RowDeleting for a "Delete" command and throws if the event isn't
        /// handled. This handler only rebinds from the session list.
        /// </summary>
        protected void gvTest_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            gvTest.DataSource = Session["BOProfileItemList"];
            gvTest.DataBind();
        }

        /// <summary>
        /// Index is one past the clicked row for both kinds. If the session list is gone, nothing
        /// changes.
        /// </summary>
        public void InsertDeleteRow(int Index, string funcType)
        {
            BOProfileItemList BOProfileItemList = null;
            BOProfileItemList = (BOProfileItemList)Session["BOProfileItemList"];
            if (BOProfileItemList != null)
            {
                switch (funcType)
                {
                    case "Insert":
                        BOProfileItemList.Insert(Index, new BOProfileItem());
                        break;
                    case "Delete":
                        BOProfileItemList.RemoveAt(Index - 1);
                        break;
                }
                Session["BOProfileItemList"] = BOProfileItemList;
                gvTest.DataSource = BOProfileItemList;
                gvTest.DataBind();
            }
        }

        #region ========== SAVE ROUTINES =================

        /// <summary>
        /// Checks run in order and stop at the first failure. Each failure shows an alertify
        /// message and moves focus to the field at fault.
        /// </summary>
        private bool ValidateMaster()
        {
            BOProfileItemList BOProfileItemList = (BOProfileItemList)Session["BOProfileItemList"];
            // Counts only items that carry a real test, so blank grid rows don't count.
            int count = BOProfileItemList.Where(o => o.ProfileTestID > 0).Count();
            if (txtcode.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Code is required.')", true);
                scriptManager.SetFocus(txtcode);
                return false;
            }
            if (txtInitial.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Initial is required.')", true);
                scriptManager.SetFocus(txtInitial);
                return false;
            }
            if (txtName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Profile Name is required.')", true);
                scriptManager.SetFocus(txtName);
                return false;
            }
            if (ddlGroup.SelectedIndex == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Group  is required.')", true);
                scriptManager.SetFocus(ddlGroup);
                return false;
            }

            // A profile needs at least two real tests; a single test gives count 1 and fails.
            if (count < 2)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test required.')", true);
                scriptManager.SetFocus(gvTest);
                return false;
            }
            // The chosen group decides whether a sample is needed; a result of 1 means it is.
            int sm = GlobalMethods.GetResultInt("usp_MASTERS_GetSampleRequiredOrNot", "@GroupId", Convert.ToInt32(ddlGroup.SelectedValue));
            if (sm == 1 && ddlSample.SelectedIndex <= 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Sample is required.')", true);
                scriptManager.SetFocus(ddlSample);
                return false;
            }
            // Single quotes are doubled before the code goes into the filter. Excluding TestID
            // lets an edited record keep its own code, while for a new record (TestID 0) every
            // other row counts.
            if (GlobalMethods.CheckDuplicateCode("tbTest", "TestCode='" + txtcode.Text.Trim().Replace("'", "''") + "' and TestID<>" + TestID))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Code is already exist.')", true);
                scriptManager.SetFocus(txtcode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns 1 when a test other than cID already uses Code, and 0 otherwise. It also returns
        /// 0 when the session check fails.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static int CheckCodeExist(int cID, string Code)
        {
            if (!UserSession.CheckSession())
                return 0;

            if (GlobalMethods.CheckDuplicateCode("tbTest", "TestCode='" + Code.Trim().Replace("'", "''") + "' and TestID<>" + cID))
            {
                return 1;
            }
            else
                return 0;
        }

        #region Save 

        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                BOTest BOTestType = new BOTest();

                // An empty initial takes the code before validation, so the "Initial is required"
                // check fails only for whitespace-only input.
                if (txtInitial.Text == "")
                {
                    txtInitial.Text = txtcode.Text;
                }

                // For a new record, a typed serial below GetMaxNo's value is raised to it. If that
                // value is 8, typed 5 becomes 8, typed 12 stays, and blank or 0 becomes 8.
                if (TestID <= 0)
                {
                    int sno = Convert.ToInt32(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));

                    if (txtSNo.Text != "" && txtSNo.Text != "0")
                        txtSNo.Text = Convert.ToInt32(txtSNo.Text) >= sno ? txtSNo.Text : sno.ToString();
                    else
                        txtSNo.Text = sno.ToString();
                }
                if (ValidateMaster())
                {
                    BOTestType.TestID = this.TestID;
                    BOTestType.TestCode = txtcode.Text;
                    BOTestType.TestInitial = txtInitial.Text == "" ? BOTestType.TestCode : txtInitial.Text;
                    BOTestType.TestName = txtName.Text;
                    BOTestType.TestGroupID = Convert.ToInt32(ddlGroup.SelectedValue);
                    BOTestType.CompID = Convert.ToInt32(ddlCompCat.SelectedValue);
                    // Fields this form doesn't show get fixed values, and IsProfile is set true.
                    BOTestType.Analyzer = "0";
                    BOTestType.Rate = txtRate.Text == "" ? 0 : Convert.ToDouble(txtRate.Text);
                    BOTestType.RptDays = txtReportDays.Text == "" ? 0 : Convert.ToInt32(txtReportDays.Text);
                    BOTestType.PrintSNo = txtSNo.Text == "" ? 0 : Convert.ToInt32(txtSNo.Text);
                    BOTestType.PrintComment = false;
                    // May be 0, the placeholder value, when the group needs no sample.
                    BOTestType.SampleID = Convert.ToInt32(ddlSample.SelectedValue);
                    BOTestType.SampleDetail = txtSDetails.Text;
                    BOTestType.PrintNewPage = chkPrintSeperate.Checked;
                    BOTestType.ShowInList = chkShowInList.Checked;
                    BOTestType.TestWorksheet = "";
                    BOTestType.TestFor = "Both";
                    BOTestType.ReportType = "";
                    BOTestType.DueDays = 0;
                    BOTestType.IsNabl = false;
                    BOTestType.IsBlank = false;
                    BOTestType.IsProfile = true;
                    BOTestType.IsHideLable = false;
                    BOTestType.IsOutsource = false;
                    BOTestType.IsLock = chkIsLock.Checked;
                    BOTestType.LoginID = LoginID;
                    BOTestType.ProfileItemList = new BOProfileItemList();
                    // The session list goes to the save as it stands, blank rows included.
                    BOTestType.ProfileItemList = (BOProfileItemList)Session["BOProfileItemList"];

                    // pass input to save method
                    oblObj.SaveData(BOTestType);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record save successfully')", true);

                    // Empty all controlss
                    EmptyRecord();
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }
        }

        /// <summary>
        /// Rebinds the dropdowns and clears TestID and the hidden id, so the next save creates a
        /// new record. It also resets the fields, reseeds the grid with one blank row, and suggests
        /// the next serial number.
        /// </summary>
        private void EmptyRecord()
        {
            BindComboBoxs();

            TestID = 0;
            hdfTestID.Value = "0";
            txtcode.Text = "";
            txtSNo.Text = "";
            txtInitial.Text = "";
            txtName.Text = "";
            ddlGroup.SelectedIndex = 0;
            ddlSample.SelectedIndex = 0;
            txtSDetails.Text = "";
            txtRate.Text = "";
            ddlCompCat.SelectedIndex = 0;
            txtReportDays.Text = "";
            txtSNo.Text = "";
            chkIsLock.Checked = false;
            chkPrintSeperate.Checked = false;
            chkShowInList.Checked = true;

            btnSave.Text = "Save";
            // Refreshes the update panel so the cleared fields reach the browser on a partial
            // postback.
            updPnlMain.Update();
            gvTest.DataSource = null;
            gvTest.DataBind();
            GridStructure();
            txtSNo.Text = Convert.ToString(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));
        }


        #endregion

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            EmptyRecord();
        }

        
        /// <summary>
        /// Returns null when the session check fails. On a lookup error it logs the message and
        /// returns the empty list.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOTest> GetProfileList()
        {
            if (!UserSession.CheckSession())
                return null;

            BLTest BLTest = new BLTest();
            List<BOTest> m = new List<BOTest>();
            try
            {
                m = BLTest.GetObjectList(1, 0);
                return m;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return m;
            }
        }

        #endregion

        #region ========= BUTTON CLICK EVENTS ===============

        /// <summary>
        /// Loads the record whose id is in hdfTestID into the form and grid; an empty or "0" value
        /// does nothing.
        /// </summary>
        protected void btnCLose_Click(object sender, EventArgs e)
        {
            BOTest BOObj = null;
            if (hdfTestID.Value != "" && hdfTestID.Value != "0")
            {
                try
                {
                    TestID = Convert.ToInt32(hdfTestID.Value);
                    BOObj = oblObj.GetObject(TestID,1);
                    hdfTestID.Value = TestID.ToString();
                    txtcode.Text = BOObj.TestCode;
                    txtInitial.Text = BOObj.TestInitial;
                    txtName.Text = BOObj.TestName;
                    // Setting SelectedValue to a value that isn't in the list throws, so a missing
                    // group is first added with its name read from tbTestGroup. Sample and
                    // compliment are handled the same way.
                    if (ddlGroup.Items.FindByValue(BOObj.TestGroupID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbTestGroup", "GroupName", "GroupID='" + BOObj.TestGroupID.ToString() + "'");
                        item.Value = BOObj.TestGroupID.ToString();
                        ddlGroup.Items.Add(item);
                    }
                    ddlGroup.SelectedValue = BOObj.TestGroupID.ToString();
                    if(ddlSample.Items.FindByValue(BOObj.SampleID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbSample", "SampleName", "SampleId='" + BOObj.SampleID.ToString() + "'");
                        item.Value = BOObj.SampleID.ToString();
                        ddlSample.Items.Add(item);
                    }
                    ddlSample.SelectedValue = BOObj.SampleID.ToString();
                    txtSDetails.Text = BOObj.SampleDetail;
                    txtRate.Text = BOObj.Rate.ToString();
                    if (ddlCompCat.Items.FindByValue(BOObj.CompID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbCompliment", "CompCategory", "ComplimentID='" + BOObj.CompID.ToString() + "'");
                        item.Value = BOObj.CompID.ToString();
                        ddlCompCat.Items.Add(item);
                    }
                    ddlCompCat.SelectedValue = BOObj.CompID.ToString();
                    txtReportDays.Text = BOObj.RptDays.ToString();
                    txtSNo.Text = BOObj.PrintSNo.ToString();
                    chkIsLock.Checked = BOObj.IsLock;
                    chkShowInList.Checked = BOObj.ShowInList;
                    chkPrintSeperate.Checked = BOObj.PrintNewPage;

                    // When editing, save visibility follows modify rights rather than add rights.
                    if (!FormAuthority.CanModify)
                    {
                        btnSave.Visible = false;
                    }
                    else
                    {
                        btnSave.Visible = true;
                    }

                    scriptManager.SetFocus(txtcode);
                    btnSave.Text = "Update";

                    updPnlMain.Update();

                    //  Edit Profile Test Detail
                    Session["BOProfileItemList"] = BOObj.ProfileItemList;
                    // The loaded items are now also the session list, so later grid edits and the
                    // save work on them.
                    gvTest.DataSource = BOObj.ProfileItemList;
                    gvTest.DataBind();
                }
                catch (Exception ex)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                    GlobalMethods.WriteError(ex.Message);
                }
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "bSearchTests", "searchtests();",true);
        }

        /// <summary>
        /// Deletes the record whose id is in the hidden field, recorded against the current user,
        /// then clears the form.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            TestID = Convert.ToInt32(hdfTestID.Value);
            try
            {
                oblObj.Delete(TestID, LoginID);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);
                EmptyRecord();
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }
        }

        protected void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                TestID = Convert.ToInt32(hdfTestID.Value);
                PrintReport(TestID);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// The check reads the TestID property rather than ID; from btnPrint_Click both hold the
        /// same value.
        /// </summary>
        private void PrintReport(int ID)
        {
            if (TestID > 0)
            {
                HttpContext.Current.Session["dsReportData"] = null;
                // The form id is everything after the last '=' in the referrer's query, e.g.
                // "?ID=12" gives "12".
                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string ProcedureName = "usp_REPORT_Profile";
                string Params = ID.ToString();
                string QueryString = "@FormID=" + FormID + "&@ID=" + Params + "&procName=" + ProcedureName + "";
                // Opens the report page in a new window, passing the form id, the record id and
                // the report procedure name.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "displayReport", "window.open('../../report/DisplayReport.aspx?" + QueryString + "','_blank');", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Please Select Test profile')", true);
                txtcode.Focus();
            }
        }

        /// <summary>
        /// Typed access to the master page, used for the script manager, the page title and the
        /// message control.
        /// </summary>
        public new ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// One business-logic instance per page object, used to load, save and delete records.
        /// </summary>
        BLTest oblObj = new BLTest();
    }
}

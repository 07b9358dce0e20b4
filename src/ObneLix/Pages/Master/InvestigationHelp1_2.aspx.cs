/*
 * An ASP.NET Web Forms page for maintaining four kinds of text attached to a laboratory-style
 * test: per-item Help entries, a per-item Insert, a test-level Comment and a test-level WorkSheet.
 * The chosen test id is read from the hidden field hdfTestId when btnCLose posts back. The chosen
 * type in ddlHelpType then drives BindValues, which enables controls and loads stored text.
 * SaveTestHelp validates the form and sends it to the matching BLTestHelp method for the current
 * type. The selected test and the Help record being edited live in ViewState as TestID and ID, so
 * they survive postbacks. Form permissions from PageBase are re-applied on every request.
 */
using Common;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObneLix.Pages.Master
{
    public partial class InvestigationHelp12 : PageBase
    {

        #region Variables

        /// <summary>
        /// Master page script manager, fetched again on each Page_Load because page fields are not
        /// kept between requests; event handlers use it for SetFocus.
        /// </summary>
        System.Web.UI.ScriptManager scriptManager;
        /// <summary>
        /// Filled from the logged-in user on every load.
        /// </summary>
        int LoginID;
        #endregion

        #region Properties
        /// <summary>
        /// A single business-layer object per request, shared by every handler that reads, saves or
        /// deletes help, insert, comment and worksheet data.
        /// </summary>
        Masters.BusinessLogic.BLTestHelp oBLObj = new Masters.BusinessLogic.BLTestHelp();

        /// <summary>
        /// Hides the base Master with a typed cast so the page can reach MasterScriptManager and
        /// SetPageTitle; the cast throws if the page runs under a different master type.
        /// </summary>
        public new ObneLix.MasterPages.MasterPageMain Master
        {
            get
            {
                return (ObneLix.MasterPages.MasterPageMain)base.Master;
            }
        }

        /// <summary>
        /// Id of the Help record loaded from the grid for editing, or 0 when none is selected; it
        /// is passed unchanged to SaveHelp.
        /// </summary>
        int ID
        {
            set
            {
                ViewState["ID"] = value;
            }
            get
            {
                // Returns 0 when ViewState holds no entry, for example on the first request.
                if (ViewState["ID"] != null)
                    return Convert.ToInt32(ViewState["ID"]);
                else
                    return Convert.ToInt32(0);
            }
        }

        /// <summary>
        /// The test currently being edited. A value of 0 means no test, which ValidateMaster
        /// rejects and which BindValues and btnDeleteHelpType_Click treat as nothing to do.
        /// </summary>
        int TestID
        {
            set
            {
                ViewState["TestID"] = value;
            }
            get
            {
                if (ViewState["TestID"] != null)
                    return Convert.ToInt32(ViewState["TestID"]);
                else
                    return Convert.ToInt32(0);
            }
        }

        #endregion

        #region Form Authority

        /// <summary>
        /// Handle Form Authority
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
        {
            // The form id is stored on the base page before any of the FormAuthority checks below.
            this.FormID = formid;
            // Page_Load runs this on every postback, so Save visibility is reset to the Add right
            // each time, even after a grid row select has set it from the Modify right.
            if (!this.FormAuthority.CanAdd)
            {
                this.btnSave.Visible = false;
            }
            else
            {
                this.btnSave.Visible = true;
            }
            if (!this.FormAuthority.CanDelete)
            {
                this.btnDeleteHelpType.Visible = false;
            }
            else
            {
                this.btnDeleteHelpType.Visible = true;
            }
            // Column 4 is addressed by position, so reordering the grid columns in markup changes
            // which column is hidden here.
            if (!this.FormAuthority.CanDelete)
            {
                this.gvTestHelpList.Columns[4].Visible = false;
            }
            else
            {
                this.gvTestHelpList.Columns[4].Visible = true;
            }
            // Response.Redirect with a single argument ends the response, so nothing after this
            // line runs for users without browse rights.
            if (!this.FormAuthority.CanBrowse)
            {
                Response.Redirect("/Default.aspx");
            }
        }

        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = this.Master.MasterScriptManager;
            Master.SetPageTitle("Test Help");
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // The query string ID is the form id. A missing key throws on ToString and a
            // non-numeric value throws in Convert. The check runs on postbacks as well as on the
            // first load.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            if (!Page.IsPostBack)
            {
                Session["Search2"] = null;

                // The placeholder at index 0 has value "0". Later checks treat SelectedIndex > 0
                // as a real item choice.
                ListItem li = new ListItem();
                li.Text = "--Select--";
                li.Value = "0";
                ddlTestItem.Items.Insert(0, li);
                Masters.BusinessLogic.BLTest oBLTest = new Masters.BusinessLogic.BLTest();
            }

        }

        /// <summary>
        /// A static page method callable from client script, so it cannot touch page or ViewState
        /// data. It returns null when the session check fails, and otherwise the list from
        /// GetObjectList(0, 0).
        /// </summary>
        [System.Web.Services.WebMethod]
        public static Masters.BusinessObjects.BOTestList BindGrid()
        {
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLTest oTestBL = new Masters.BusinessLogic.BLTest();
            Masters.BusinessObjects.BOTestList oTestList = oTestBL.GetObjectList(0, 0);
            return oTestList;
        }

        protected void btnCLose_Click(object sender, EventArgs e)
        {
            // An empty or "0" hidden field means no test was picked, and the form is left as it
            // is.
            if (hdfTestId.Value != "" && hdfTestId.Value != "0")
            {
                txtHelp.Text = "";
                // Clears any Help record chosen for the previous test, so the next Help save does
                // not carry that record's id.
                ID = 0;
                TestID = Convert.ToInt32(hdfTestId.Value.ToString());

                Masters.BusinessLogic.BLTest objTestBL = new Masters.BusinessLogic.BLTest();
                Masters.BusinessObjects.BOTest objTestBO = null;
                objTestBO = objTestBL.GetObject(Convert.ToInt32(TestID), 0);

                ListItem li = new ListItem();
                li.Text = "--Select--";
                li.Value = "0";
                // All of the test's items are bound here without filtering; BindValues applies the
                // type-specific filter once a help type is chosen. BindValues rebinds this list
                // without setting the text and value fields again.
                ddlTestItem.DataSource = objTestBO.TestItemList;
                ddlTestItem.DataTextField = "ItemName";
                ddlTestItem.DataValueField = "ItemID";
                ddlTestItem.DataBind();
                // DataBind replaces the items, so the placeholder has to be inserted after
                // binding.
                ddlTestItem.Items.Insert(0, li);

                txtcode.Text = objTestBO.TestCode;
                txtName.Text = objTestBO.TestName;
            }
        }

        /// <summary>
        /// Configures the form for the selected help type. Help and Insert rebind the item list
        /// with a type-specific filter. Help then loads the grid, and Insert loads the item's
        /// stored rich text. Comment and WorkSheet disable the item controls and load test-level
        /// text. Called when the type changes and after a type-wide delete.
        /// </summary>
        private void BindValues()
        {
            // Any grid selection is dropped whenever the form is reconfigured.
            ID = 0;
            if (ddlHelpType.SelectedValue == "Help")
            {
                btnSave.Text = "Save";
                SetControls(true, true);

                Masters.BusinessLogic.BLTest oTestBL = new Masters.BusinessLogic.BLTest();
                Masters.BusinessObjects.BOTest objTestBO = null;
                objTestBO = oTestBL.GetObject(Convert.ToInt32(TestID), 0);

                // With TestID 0 the item list is left as it is, although GetObject has still been
                // called with 0 above.
                if (TestID > 0)
                {
                    // Help entries are offered only for items not flagged as descriptive.
                    ddlTestItem.DataSource = objTestBO.TestItemList.FindAll(ob => (!ob.IsDescriptive));
                    ddlTestItem.DataBind();

                    ListItem li = new ListItem();
                    li.Text = "--Select--";
                    li.Value = "0";
                    ddlTestItem.Items.Insert(0, li);
                }
                // The grid loads only when a real item, not the placeholder, is selected.
                if (ddlTestItem.SelectedIndex > 0)
                {
                    BindHelpGrid(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                }
            }
            else if (ddlHelpType.SelectedValue == "Insert")
            {
                btnSave.Text = "Save";
                // Insert uses the item list and full-length checkbox, but the lock checkbox is
                // disabled.
                SetControls(true, false);

                Masters.BusinessLogic.BLTest oTestBL = new Masters.BusinessLogic.BLTest();
                Masters.BusinessObjects.BOTest objTestBO = null;
                objTestBO = oTestBL.GetObject(Convert.ToInt32(TestID), 0);

                if (TestID > 0)
                {
                    // Insert is offered only for items not flagged IsHelp.
                    ddlTestItem.DataSource = objTestBO.TestItemList.FindAll(ob => (!ob.IsHelp));
                    ddlTestItem.DataBind();

                    ListItem li = new ListItem();
                    li.Text = "--Select--";
                    li.Value = "0";
                    ddlTestItem.Items.Insert(0, li);
                }

                // Insert does not use the short help text, so it is cleared and disabled.
                txtTestHelp.Text = "";
                txtTestHelp.Enabled = false;
                if (ddlTestItem.SelectedIndex > 0)
                {
                    gvTestHelpList.DataSource = null;
                    gvTestHelpList.DataBind();

                    Masters.BusinessObjects.BOTestItem objTestItemBO = new Masters.BusinessObjects.BOTestItem();
                    // Loads the item's stored rich text into the editor. The empty BOTestItem
                    // created above is replaced by this result.
                    objTestItemBO = oBLObj.GetTestItemInsertByTestID_ItemID(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                    txtHelp.Text = objTestItemBO.DefaultResultRtf;
                }
            }
            else if (ddlHelpType.SelectedValue == "Comment")
            {
                gvTestHelpList.DataSource = null;
                gvTestHelpList.DataBind();
                // Comment is test-level; SetControls(false, false) resets the item list to its
                // placeholder and disables the item-related inputs.
                SetControls(false, false);

                if (TestID > 0)
                {
                    Masters.BusinessObjects.BOTestItem objTestItemBO = new Masters.BusinessObjects.BOTestItem();
                    objTestItemBO = oBLObj.GetTestCommentByTestID(TestID);
                    txtHelp.Text = objTestItemBO.DefaultResultRtf;
                    // The button reads Update when stored text exists; whitespace-only text such
                    // as "   " counts as none and gives Save.
                    if (objTestItemBO.DefaultResultRtf.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                }
            }
            else if (ddlHelpType.SelectedValue == "WorkSheet")
            {
                gvTestHelpList.DataSource = null;
                gvTestHelpList.DataBind();
                // WorkSheet text belongs to the test record itself, so the same reset as Comment
                // applies.
                SetControls(false, false);

                if (TestID > 0)
                {
                    Masters.BusinessObjects.BOTest objTestItemBO = new Masters.BusinessObjects.BOTest();
                    objTestItemBO = oBLObj.GetTestWorkSheetByTestID(TestID);
                    txtHelp.Text = objTestItemBO.TestWorksheet;

                    // Same labelling rule as Comment, applied to the test's worksheet text.
                    if (objTestItemBO.TestWorksheet.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                }
            }
        }

        protected void ddlHelpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindValues();
        }

        /// <summary>
        /// val enables the item list, short help text and full-length checkbox, and IsLock enables
        /// only the lock checkbox. When val is false the item selection returns to the placeholder,
        /// so a Comment save then sends item id 0.
        /// </summary>
        private void SetControls(bool val, bool IsLock)
        {
            if (!val)
            {
                ddlTestItem.SelectedIndex = 0;
                txtTestHelp.Text = "";
            }

            ddlTestItem.Enabled = val;
            txtTestHelp.Enabled = val;
            chkIsFullLength.Enabled = val;
            chkIsLock.Enabled = IsLock;
        }

        /// <summary>
        /// Clears the editor, loads the Help entries for the test and item, and refreshes the
        /// upList update panel so a partial postback shows the new grid.
        /// </summary>
        private void BindHelpGrid(int TestId, int ItemId)
        {
            txtHelp.Text = "";
            Masters.BusinessObjects.BOTestHelpList objList = oBLObj.GetObjectList(TestId, ItemId);

            gvTestHelpList.DataSource = objList;
            gvTestHelpList.DataBind();
            upList.Update();
        }

        /// <summary>
        /// Only Help and Insert react here; for Comment and WorkSheet the list is disabled at its
        /// placeholder.
        /// </summary>
        protected void ddlTestItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlTestItem.SelectedIndex > 0)
            {
                if (ddlHelpType.SelectedValue == "Help")
                {
                    BindHelpGrid(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                }
                else if (ddlHelpType.SelectedValue == "Insert")
                {
                    gvTestHelpList.DataSource = null;
                    gvTestHelpList.DataBind();

                    Masters.BusinessObjects.BOTestItem objTestItemBO = new Masters.BusinessObjects.BOTestItem();
                    objTestItemBO = oBLObj.GetTestItemInsertByTestID_ItemID(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                    txtHelp.Text = objTestItemBO.DefaultResultRtf;

                    // Update is shown when the item already has non-blank insert text, otherwise
                    // Save.
                    if (objTestItemBO.DefaultResultRtf.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                }
            }
        }

        /// <summary>
        /// Save Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveTestHelp();
        }

        /// <summary>
        /// Validate necessary entries
        /// </summary>
        /// <returns></returns>
        private bool ValidateMaster()
        {
            // Checks run in a fixed order and stop at the first failure, so only one alert is
            // shown per save attempt.
            if (TestID == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test is required')", true);
                return false;
            }

            // A ListControl's Text returns its selected value, so this fails when the chosen
            // entry's value is empty.
            if (ddlHelpType.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Help Type is required.')", true);
                scriptManager.SetFocus(ddlHelpType);
                return false;
            }

            if (ddlHelpType.SelectedValue == "Help")
            {
                if (ddlTestItem.SelectedIndex == 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Item is required.')", true);
                    scriptManager.SetFocus(ddlHelpType);
                    return false;
                }
                if (txtTestHelp.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Help is required.')", true);
                    scriptManager.SetFocus(txtTestHelp);
                    return false;
                }
            }

            // Insert is validated against the rich editor txtHelp, not the short help box that
            // Help requires.
            if (ddlHelpType.SelectedValue == "Insert")
            {
                if (ddlTestItem.SelectedIndex == 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Item is required.')", true);
                    scriptManager.SetFocus(ddlHelpType);
                    return false;
                }
                if (txtHelp.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Insert is  required.')", true);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }
            }

            // Comment and WorkSheet need no item; only the editor text is required.
            if (ddlHelpType.SelectedValue == "Comment")
            {
                if (txtHelp.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test Comment is required.')", true);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }
            }
            if (ddlHelpType.SelectedValue == "WorkSheet")
            {
                if (txtHelp.Text.Trim() == "")
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.log('Test WorkSheet is required.')", true);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Save Test Help
        /// </summary>
        private void SaveTestHelp()
        {
            // Any exception from validation or the business layer shows a generic alert and logs
            // only the exception message.
            try
            {
                if (ValidateMaster())
                {
                    if (ddlHelpType.SelectedValue == "Help")
                    {
                        Masters.BusinessObjects.BOTestHelp oTestHelp = new Masters.BusinessObjects.BOTestHelp();
                        // ID is 0 unless a grid row was selected, in which case it is that
                        // record's id.
                        oTestHelp.ID = ID;
                        oTestHelp.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        oTestHelp.TestID = TestID;
                        oTestHelp.HelpText = txtTestHelp.Text;
                        oTestHelp.HelpDetail = txtHelp.Text;
                        // Checkbox states are stored as Int16 values 1 or 0.
                        oTestHelp.IsHelpFullLength = Convert.ToInt16(chkIsFullLength.Checked ? 1 : 0);
                        oTestHelp.IsLock = Convert.ToInt16(chkIsLock.Checked ? 1 : 0);

                        oBLObj.SaveHelp(oTestHelp);
                        // BindHelpGrid also clears txtHelp after reloading the list.
                        BindHelpGrid(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                    }
                    else if (ddlHelpType.SelectedValue == "Insert")
                    {
                        Masters.BusinessObjects.BOTestItem oTestItem = new Masters.BusinessObjects.BOTestItem();
                        oTestItem.TestID = TestID;
                        oTestItem.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        // The fixed "{Insert}" marker goes into DefaultResult while the edited
                        // text goes into DefaultResultRtf.
                        oTestItem.DefaultResult = "{Insert}";
                        oTestItem.DefaultResultRtf = txtHelp.Text; ;
                        oTestItem.IsDescriptive = true;
                        oTestItem.IsFullLength = chkIsFullLength.Checked;

                        oBLObj.UpdateTestInsert(oTestItem);
                    }
                    else if (ddlHelpType.SelectedValue == "Comment")
                    {
                        Masters.BusinessObjects.BOTestItem oTestItem = new Masters.BusinessObjects.BOTestItem();
                        oTestItem.TestID = TestID;
                        // The item list is at its placeholder for Comment, so this is normally 0.
                        oTestItem.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        oTestItem.DefaultResult = "{Comment}";
                        oTestItem.DefaultResultRtf = txtHelp.Text;
                        oTestItem.IsDescriptive = true;
                        // Comments are always saved as full length, whatever the checkbox shows.
                        oTestItem.IsFullLength = true;

                        oBLObj.UpdateTestComment(oTestItem);
                    }
                    else if (ddlHelpType.SelectedValue == "WorkSheet")
                    {
                        Masters.BusinessObjects.BOTest oTest = new Masters.BusinessObjects.BOTest();
                        oTest.TestID = TestID;
                        oTest.TestWorksheet = txtHelp.Text;

                        oBLObj.UpdateTestWorkSheet(oTest);
                    }

                    // Shown for every type once the matching update call returns without throwing.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record save successfully')", true);
                    // Resets the type and edit fields but keeps the chosen test, its item list and
                    // the grid.
                    RefreshRecord();
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// clear fields
        /// </summary>
        private void EmptyRecord()
        {
            // Full reset used by Cancel: unlike RefreshRecord it also forgets the test, its code
            // and name, and the hidden test id.
            ID = 0;
            TestID = 0;
            txtcode.Text = "";
            hdfTestId.Value = "";
            txtName.Text = "";
            ddlTestItem.DataSource = null;
            ddlTestItem.DataBind();
            ddlTestItem.Enabled = true;
            ddlTestItem.SelectedIndex = 0;
            txtTestHelp.Enabled = true;
            chkIsFullLength.Enabled = true;
            chkIsLock.Enabled = true;
            txtTestHelp.Text = "";
            txtHelp.Text = "";
            ddlHelpType.SelectedIndex = 0;
            chkIsLock.Checked = false;
            chkIsFullLength.Checked = false;
            btnSave.Text = "Save";
            gvTestHelpList.DataSource = null;
            gvTestHelpList.DataBind();


        }

        /// <summary>
        /// clear fields after save
        /// </summary>
        private void RefreshRecord()
        {
            // Post-save reset. Setting ID to 0 means the next Help save is not tied to a
            // previously selected row.
            ddlTestItem.Enabled = true;
            txtTestHelp.Enabled = true;
            chkIsFullLength.Enabled = true;
            chkIsLock.Enabled = true;
            txtTestHelp.Text = "";
            txtHelp.Text = "";
            ddlHelpType.SelectedIndex = 0;
            chkIsLock.Checked = false;
            chkIsFullLength.Checked = false;
            this.ID = 0;
            btnSave.Text = "Save";

        }

        #endregion
        #region Event Handling

        /// <summary>
        /// Select loads one Help entry into the editor. CommandArgument is the row index into
        /// DataKeys, which must carry "ID".
        /// </summary>
        protected void gvTestHelpList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            Masters.BusinessObjects.BOTestHelp oTestHelp = null;
            try
            {
                if (e.CommandName == "Select")
                {
                    ID = (int)this.gvTestHelpList.DataKeys[Convert.ToInt32(e.CommandArgument)].Values["ID"];
                    oTestHelp = oBLObj.GetTestHelpByID(ID);

                    // SelectedValue throws if the item is not in the current list; the catch below
                    // turns that into the generic alert.
                    ddlTestItem.SelectedValue = oTestHelp.ItemID.ToString();
                    txtTestHelp.Text = oTestHelp.HelpText;
                    txtHelp.Text = oTestHelp.HelpDetail;
                    // Any non-zero stored value counts as checked.
                    chkIsFullLength.Checked = (oTestHelp.IsHelpFullLength == 0) ? false : true;
                    chkIsLock.Checked = (oTestHelp.IsLock == 0) ? false : true;
                    // Editing an existing entry is governed by the Modify right, not the Add right
                    // that Page_Load applied.
                    if (!this.FormAuthority.CanModify)
                    {
                        this.btnSave.Visible = false;
                    }
                    else
                    {
                        this.btnSave.Visible = true;
                    }
                    this.btnSave.Text = "Update";
                    scriptManager.SetFocus(txtTestHelp);
                    // Refreshes the main update panel so the filled editor and relabelled button
                    // reach the browser on a partial postback.
                    updPnlMain.Update();
                }
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }
        }

        protected void gvTestHelpList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // DataKeys for the row must include ID, ItemID and TestID, or the casts throw before
            // the try block.
            ID = (int)this.gvTestHelpList.DataKeys[e.RowIndex].Values["ID"];
            int itemID = (int)this.gvTestHelpList.DataKeys[e.RowIndex].Values["ItemID"];
            // This local shadows the TestID property for the rest of the method, so the reload
            // below uses the row's test id rather than the ViewState value.
            int TestID = (int)this.gvTestHelpList.DataKeys[e.RowIndex].Values["TestID"];

            try
            {
                oBLObj.DeleteTestHelp(ID);
                ID = 0;
                // Reloads the grid for the row's test and the item currently selected in the list.
                gvTestHelpList.DataSource = oBLObj.GetObjectList(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                gvTestHelpList.DataBind();

                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);
            }
            catch (Exception ex)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.error('Some Error Occcured')", true);
                GlobalMethods.WriteError(ex.Message);
            }
        }

        /// <summary>
        /// Deletes everything of the current type. Help and Insert need a real item and act on that
        /// test and item, while Comment and WorkSheet act on the whole test. Nothing happens when
        /// no test is loaded.
        /// </summary>
        protected void btnDeleteHelpType_Click(object sender, EventArgs e)
        {
            if (TestID > 0)
            {
                if (ddlHelpType.SelectedValue == "Help")
                {
                    if (ddlTestItem.SelectedIndex > 0)
                    {
                        oBLObj.DeleteTestHelpAll(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);

                    }
                }
                else if (ddlHelpType.SelectedValue == "Insert")
                {
                    if (ddlTestItem.SelectedIndex > 0)
                    {
                        oBLObj.DeleteTestInsert(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);
                    }
                }
                else if (ddlHelpType.SelectedValue == "Comment")
                {
                    oBLObj.DeleteTestComment(TestID);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);
                }
                else if (ddlHelpType.SelectedValue == "WorkSheet")
                {
                    oBLObj.DeleteTestWorksheet(TestID);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "msg", "alertify.success('Record deleted successfully')", true);
                }
                // Rebuilds the form for the current type after the delete, whether or not anything
                // was deleted.
                BindValues();
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns the page to its no-test state without reloading it.
            EmptyRecord();
        }
        #endregion
    }
}

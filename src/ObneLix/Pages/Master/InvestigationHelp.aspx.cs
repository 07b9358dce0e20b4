/*
 * Maintains four kinds of text attached to a laboratory test, chosen by ddlHelpType: Help entries
 * per test item (listed in gvTestHelpList, selectable and deletable), Insert text per item, and a
 * Comment and a WorkSheet per test. A test id arrives in hdfTestId, and btnCLose_Click loads that
 * test's items into ddlTestItem. BindValues is the shared refresh routine that shapes the controls
 * and reloads data for the current mode. Saving runs ValidateMaster, writes through BLTestHelp,
 * then RefreshRecord and BindValues. The ID and TestID values live in ViewState so they survive
 * postbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.UI.WebControls.Expressions;
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using System.Web.Services;
using System.Web.UI.HtmlControls;

namespace ObneLix.Pages.Master
{
    public partial class InvestigationHelp : PageBase
    {
        /// <summary>
        /// One business-logic object per page instance, so per request; it does every help, insert,
        /// comment and worksheet read and write on this page.
        /// </summary>
        BLTestHelp oBLObj = new BLTestHelp();
        /// <summary>
        /// Taken from the master page in Page_Load on every request; validation and refresh code
        /// use it to set focus.
        /// </summary>
        private ScriptManager scriptManager;
        private int LoginID;

        #region Properties
        /// <summary>
        /// Id of the help row being edited; 0 means none, and that is what SaveHelp receives for a
        /// new entry. A grid Select sets it, and RefreshRecord and EmptyRecord put it back to 0.
        /// </summary>
        int ID
        {
            get
            {
                if (ViewState["ID"] != null)
                {
                    return Convert.ToInt32(ViewState["ID"]);
                }
                return Convert.ToInt32(0);
            }
            set { this.ViewState["ID"] = value; }
        }
        /// <summary>
        /// Id of the test shown; 0 means none, and ValidateMaster rejects it. btnSave_Click,
        /// btnCLose_Click and the Help branch of BindValues refresh it from hdfTestId.
        /// </summary>
        int TestID
        {
            get
            {
                if (ViewState["TestID"] != null)
                {
                    return Convert.ToInt32(ViewState["TestID"]);
                }
                return Convert.ToInt32(0);
            }
            set { this.ViewState["TestID"] = value; }
        }
        #endregion

        #region Form Events

        #region Validate Form On Load
        /// <summary>
        /// Validate Form On Load
        /// </summary>
        /// <param name="formid">Form ID</param>
        private void validateFormOnLoad(Int16 formid)
        {
            // Keeps the form id from the query string on the base page before the permission flags
            // below are read.
            FormID = formid;
            // Add right controls the Save button here; a grid Select later sets it again from
            // CanModify.
            if (!this.FormAuthority.CanAdd)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }

            if (!this.FormAuthority.CanDelete)
            {
                btnDeleteHelpType.Visible = false;
               
            }
            else
            {
                btnDeleteHelpType.Visible = true;
            }

            // Hides grid column 4 by position when the user has no delete right, so reordering
            // grid columns changes which column this hides.
            if (!this.FormAuthority.CanDelete)
            {
                gvTestHelpList.Columns[4].Visible = false;

            }
            else
            {
                gvTestHelpList.Columns[4].Visible = true;
            }

            // Response.Redirect with its default overload ends the request, so a user without
            // browse rights never reaches the handlers.
            if (!this.FormAuthority.CanBrowse)
            {
                Response.Redirect("/Default.aspx");
            }
        }
        #endregion

        #region Form Events

        #region Master Form

        #region Page_Load
        /// <summary>
        /// Page Load Event Sets Title and Validates Form Rights
        /// </summary>
        /// <param name="sender">Contains Reference of the Page</param>
        /// <param name="e">Event Handler of PageLoad</param>
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks too, so scriptManager and LoginID are set before any event handler
            // runs.
            scriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Test Help");
            Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // Needs an ID in the query string: a missing key makes ToString throw, and a value
            // outside Int16 range makes Convert.ToInt16 throw OverflowException.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            // On first load the placeholder goes in at index 0 with value "0", so the rest of the
            // page reads SelectedIndex > 0 as "a real item is chosen".
            if (!IsPostBack)
            {
                Session["Search2"] = null;
                ListItem itm = new ListItem();
                itm.Text = "--Select--";
                itm.Value = "0";
                ddlTestItem.Items.Insert(0, itm);
                BLTest ObjBLTest = new BLTest();
            }
        }
        #endregion

       
        #region Methods
        #region Page Methods [Web Method]
        /// <summary>
        /// Page method that client script can call through ASP.NET AJAX; being static, it cannot
        /// touch page controls and returns the full list from GetObjectList(0, 0).
        /// </summary>
        [WebMethod]
        public static BOTestList BindGrid()
        {
            BLTest objBLLT = new BLTest();
            BOTestList objdt = objBLLT.GetObjectList(0, 0);
            return objdt;
        }
        #endregion
        #endregion

       

        

        /// <summary>
        /// Runs once a test has been put in hdfTestId. It first switches to Help mode and
        /// refreshes, then, for a non-empty and non-zero id, reloads the test to fill the item
        /// list, code and name.
        /// </summary>
        protected void btnCLose_Click(object sender, EventArgs e)
        {
            ddlHelpType.SelectedValue = "Help";
            BindValues();
            if (hdfTestId.Value != "" && hdfTestId.Value != "0")
            {
                txtHelp.Text = "";

                TestID = Convert.ToInt32(hdfTestId.Value.ToString());
                BLTest objBLTest = new BLTest();
                BOTest objBOTest = null;
                objBOTest = objBLTest.GetObject(Convert.ToInt32(TestID), 0);
                ListItem itm = new ListItem();
                itm.Text = "--Select--";
                itm.Value = "0";
                // Only items whose IsDescriptive is false are listed; for items A(false) and
                // B(true), only A appears.
                ddlTestItem.DataSource = objBOTest.TestItemList.FindAll(ob => ob.IsDescriptive == false);
                ddlTestItem.DataTextField = "ItemName";
                ddlTestItem.DataValueField = "ItemID";
                ddlTestItem.DataBind();
                // The placeholder goes in after DataBind, because DataBind replaces the Items
                // collection.
                ddlTestItem.Items.Insert(0, itm);
                txtcode.Text = objBOTest.TestCode;
                txtName.Text = objBOTest.TestName;
            }

        }
        #region BindValues
        /// <summary>
        /// Help mode enables every entry control and lists non-descriptive items. Insert mode
        /// enables the item list but not the lock box. Comment and WorkSheet modes disable the item
        /// controls, clear the grid and load test-level text, and label Save "Update" when text
        /// already exists.
        /// </summary>
        private void BindValues()
        {  
            if (ddlHelpType.SelectedValue == "Help")
            {
              txtHelp.Text = "";
                btnSave.Text = "Save";
                // An empty hidden field maps to 0; non-numeric text makes Convert.ToInt32 throw
                // FormatException.
                TestID = string.IsNullOrEmpty(hdfTestId.Value) ? 0 : Convert.ToInt32(hdfTestId.Value.ToString());
               SetControls(true,true);

                BLTest objBLTest = new BLTest();
                BOTest objBOTest=null;
                // GetObject is called even for TestID 0, but its items are bound only when TestID
                // is positive.
                objBOTest =  objBLTest.GetObject(TestID, 0);
                if (TestID > 0)
                {
                    ddlTestItem.DataSource = objBOTest.TestItemList.FindAll(ob => ob.IsDescriptive == false);
                    ddlTestItem.DataBind();
                    ListItem itm1 = new ListItem();
                    itm1.Text = "--Select--";
                    itm1.Value = "0";
                    ddlTestItem.Items.Insert(0, itm1);
                }       
                // The help grid is bound only when a real item, not the placeholder, is selected.
                if (ddlTestItem.SelectedIndex > 0)
                {
                    BindHelpGrid(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                }
            
            }

            else if (ddlHelpType.SelectedValue == "Insert")
            {
                txtHelp.Text = "";
                btnSave.Text = "Save";
                // In Insert mode the item list, help title and full-length box are enabled, but
                // the lock box is not.
                SetControls(true,false);

                BLTest objBLTest = new BLTest();
                BOTest objBOTest = null;
                // Unlike the Help branch, this one does not re-read hdfTestId and uses the TestID
                // already held in ViewState.
                objBOTest = objBLTest.GetObject(Convert.ToInt32(TestID), 0);
                if (TestID > 0)
                {
                 // Lists items that are neither marked "{Comment}" nor flagged IsHelp; an item
                 // whose DefaultResult is "{Comment}" is left out even when IsHelp is false.
                 ddlTestItem.DataSource = objBOTest.TestItemList.FindAll(ob =>ob.DefaultResult != "{Comment}" && ob.IsHelp == false);
                    ddlTestItem.DataBind();
                    ListItem itm1 = new ListItem();
                    itm1.Text = "--Select--";
                    itm1.Value = "0";
                    ddlTestItem.Items.Insert(0, itm1);
                }
                txtTestHelp.Text = "";
                // Insert entries carry no help title, so the box is cleared and locked.
                txtTestHelp.Enabled = false;
                if (ddlTestItem.SelectedIndex > 0)
                {
                    // Inserts are not listed in the grid, so it is emptied before the insert text
                    // loads into txtHelp.
                    gvTestHelpList.DataSource = null;
                    gvTestHelpList.DataBind();
                    BOTestItem objBOTestItem = new BOTestItem();
                    objBOTestItem = oBLObj.GetTestItemInsertByTestID_ItemID(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                    txtHelp.Text = objBOTestItem.DefaultResultRtf;
                }
            }
            else if (ddlHelpType.SelectedValue == "Comment")
            {
                txtHelp.Text = "";
                gvTestHelpList.DataSource = null;
                gvTestHelpList.DataBind();
                // With val false, SetControls also moves the item list back to the placeholder,
                // since comments belong to the whole test.
                SetControls(false,false);
                if (TestID > 0)
                {
                    BOTestItem objBOTest = new BOTestItem();
                    objBOTest = oBLObj.GetTestCommentByTestID(TestID);
                    txtHelp.Text = objBOTest.DefaultResultRtf;
                    // Text that is only whitespace counts as no comment, so the button stays
                    // "Save".
                    if (objBOTest.DefaultResultRtf.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                }
            }
            else if (ddlHelpType.SelectedValue == "WorkSheet")
            {
                txtHelp.Text = "";
                gvTestHelpList.DataSource = null;
                gvTestHelpList.DataBind();
                SetControls(false,false);
                if (TestID > 0)
                {
                    BOTest objBOTest = new BOTest();
                    objBOTest = oBLObj.GetTestWorkSheetByTestID(TestID);
                    txtHelp.Text = objBOTest.TestWorksheet;
                    if (objBOTest.TestWorksheet.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                }
            }
        }
        #endregion
        /// <summary>
        /// Changing the mode reshapes the controls and reloads that mode's data through BindValues.
        /// </summary>
        protected void ddlHelpType_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindValues();
        }

     
        /// <summary>
        /// val enables the item list, help title and full-length box, and IsLock governs the lock
        /// box alone. When val is false it also resets the item list to the placeholder and clears
        /// the help title.
        /// </summary>
        private void SetControls(bool val, bool IsLock)
        {
            if (val == false)
            {
                ddlTestItem.SelectedIndex = 0;
                txtTestHelp.Text = "";
            }
            ddlTestItem.Enabled = val;
            txtTestHelp.Enabled = val;
            chkIsFullLength.Enabled = val;
            chkIsLock.Enabled = IsLock ;
        }

        /// <summary>
        /// Clears the detail text, binds the help rows for the given test and item, and refreshes
        /// the upList update panel so a partial postback shows the new grid.
        /// </summary>
        private void BindHelpGrid(int TestId, int ItemId)
        {
            txtHelp.Text = "";
            gvTestHelpList.DataSource = oBLObj.GetObjectList(TestId, ItemId);
            gvTestHelpList.DataBind();
            upList.Update();
        }

        /// <summary>
        /// Choosing the placeholder does nothing. Comment and WorkSheet modes are not item based,
        /// so they are not handled here.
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
                    BOTestItem objBOTest = new BOTestItem();
                    objBOTest = oBLObj.GetTestItemInsertByTestID_ItemID(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                    txtHelp.Text = objBOTest.DefaultResultRtf;
                    // "Update" when the item already has non-blank insert text, otherwise "Save".
                    if (objBOTest.DefaultResultRtf.Trim() != "")
                        btnSave.Text = "Update";
                    else
                        btnSave.Text = "Save";
                    
                }
            }
        }


        /// <summary>
        /// Reads TestID from the hidden field so the save targets the test now picked. After a
        /// successful save, RefreshRecord resets ddlHelpType to index 0, so BindValues then reloads
        /// whatever mode is first in that list.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            
            TestID = string.IsNullOrEmpty(hdfTestId.Value) ? 0 : Convert.ToInt32(hdfTestId.Value);
            SaveTestHelp();
            BindValues();
        }


        /// <summary>
        /// Checks run in order and stop at the first failure, which shows a critical message and
        /// returns false. A test is required in every mode; Help also needs an item and a title,
        /// Insert needs an item and text, and Comment and WorkSheet need text.
        /// </summary>
        private bool ValidateMaster()
        {
          if (TestID == 0)
            {
              Message.ShowMessage(Master.MasterMessageControl, "Test is required.", Common.MessageType.Critical);
            
                return false;
            }
            // For a list control, Text returns the selected value, so this is empty only when the
            // chosen option's value is empty.
            if (ddlHelpType.Text == "")
            {
                Message.ShowMessage(Master.MasterMessageControl, "Help Type is required.", Common.MessageType.Critical);
                scriptManager.SetFocus(ddlHelpType);
                return false;
            }
            if (ddlHelpType.SelectedValue == "Help")
            {
                if (ddlTestItem.SelectedIndex == 0)
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test Item is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(ddlHelpType);
                    return false;
                }
                if (txtTestHelp.Text.Trim() == "")
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test Help is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(txtTestHelp);
                    return false;
                }
            }
            if (ddlHelpType.SelectedValue == "Insert")
            {
                if (ddlTestItem.SelectedIndex == 0)
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test Item is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(ddlHelpType);
                    return false;
                }
                if (txtHelp.Text.Trim() == "")
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test Insert is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }
            }
            if (ddlHelpType.SelectedValue == "Comment")
                if (txtHelp.Text.Trim() == "")
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test Comment is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }
            if (ddlHelpType.SelectedValue == "WorkSheet")
                if (txtHelp.Text.Trim() == "")
                {
                    Message.ShowMessage(Master.MasterMessageControl, "Test WorkSheet is required.", Common.MessageType.Critical);
                    scriptManager.SetFocus(txtHelp);
                    return false;
                }

                return true;
        }

        /// <summary>
        /// Builds the business object for the current mode and calls the matching BLTestHelp write.
        /// Any exception is shown as a critical message, and RefreshRecord is skipped, so the
        /// entered values stay on screen.
        /// </summary>
        private void SaveTestHelp()
        {
            try
            {
                if(ValidateMaster())
                {
                    if (ddlHelpType.SelectedValue == "Help")
                    {
                        BOTestHelp objBOTH = new BOTestHelp();
                        // Passes the current ID, which stays 0 unless a grid row was selected for
                        // editing.
                        objBOTH.ID = ID;
                        objBOTH.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        objBOTH.TestID = TestID;
                        objBOTH.HelpText = txtTestHelp.Text;
                        objBOTH.HelpDetail = txtHelp.Text;
                        // Check boxes are stored as Int16 1 or 0.
                        objBOTH.IsHelpFullLength = Convert.ToInt16(chkIsFullLength.Checked ? 1 : 0);
                        objBOTH.IsLock = Convert.ToInt16(chkIsLock.Checked ? 1 : 0);
                        oBLObj.SaveHelp(objBOTH);
                        BindHelpGrid(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));

                    }
                    else if (ddlHelpType.SelectedValue == "Insert")
                    {
                        BOTestItem objBOTest = new BOTestItem();
                        objBOTest.TestID = TestID;
                        objBOTest.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        // The "{Insert}" marker tags insert rows; rows marked "{Comment}" are what
                        // BindValues keeps out of the Insert item list.
                        objBOTest.DefaultResult = "{Insert}";
                        objBOTest.DefaultResultRtf = txtHelp.Text;
                        objBOTest.IsDescriptive = true;
                        // Convert.ToBoolean gives true for 1 and false for 0, so this matches the
                        // check box state.
                        objBOTest.IsFullLength = Convert.ToBoolean(chkIsFullLength.Checked ? 1 : 0);
                        oBLObj.UpdateTestInsert(objBOTest); 

                    }
                    else if (ddlHelpType.SelectedValue == "Comment")
                    {
                        BOTestItem objBOTest = new BOTestItem();
                        objBOTest.TestID = TestID;
                        objBOTest.ItemID = Convert.ToInt32(ddlTestItem.SelectedValue);
                        objBOTest.DefaultResult = "{Comment}";

                     // Removes CR, LF and tab characters and literal \t\ sequences, and turns the
                     // justify style into an align attribute. For example, <p style="text-align:
                     // justify;">a\r\nb</p> becomes <p align="Justify">ab</p>.
                     string strTemp=   txtHelp.Text;
                       // Replace Unwanted FormatingString 

                      strTemp=     strTemp.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("\\t\\", "").Replace("style=\"text-align: justify;\"", "align=\"Justify\"").ToString();

                        objBOTest.DefaultResultRtf = strTemp.ToString();
                        objBOTest.IsDescriptive = true;
                        objBOTest.IsFullLength = true;
                        oBLObj.UpdateTestComment(objBOTest); 
                    }
                    else if (ddlHelpType.SelectedValue == "WorkSheet")
                    {
                        BOTest objBOTest = new BOTest();
                        objBOTest.TestID = TestID;
                        objBOTest.TestWorksheet = txtHelp.Text;
                        oBLObj.UpdateTestWorkSheet(objBOTest);
                    }

                    // Reached only when validation passed and the write did not throw;
                    // RefreshRecord then clears the entry controls but keeps the test.
                    Message.ShowMessage(Master.MasterMessageControl, "Record save successfully ", Common.MessageType.Success);
                    RefreshRecord();
                }
            }
            catch(Exception ecp)
                {
                    Message.ShowMessage(Master.MasterMessageControl, ecp.Message, Common.MessageType.Critical);
                }
        }
      
        /// <summary>
        /// Full reset for Cancel: clears both ViewState ids, the hidden test id, code and name,
        /// empties the item list and the grid, and re-enables every entry control.
        /// </summary>
        private void EmptyRecord()
        {
            ID = 0;
            TestID = 0;
            txtcode.Text = "";
            hdfTestId.Value = "";
            txtHelp.Text = "";
            txtName.Text = "";
            // Binding null empties the item list, removing the placeholder until a test is loaded
            // again.
            ddlTestItem.DataSource = null;
            ddlTestItem.DataBind();

            ddlTestItem.Enabled = true;
            txtTestHelp.Enabled = true;
            chkIsFullLength.Enabled = true;
            chkIsLock.Enabled = true;
            txtTestHelp.Text = "";
            txtHelp.Text = "";
            ddlTestItem.SelectedIndex = 0;
            ddlHelpType.SelectedIndex = 0;
            chkIsLock.Checked = false;
            chkIsFullLength.Checked = false;
            btnSave.Text = "Save";
            gvTestHelpList.DataSource = null;
            gvTestHelpList.DataBind();

        }
        /// <summary>
        /// Clears the entry fields, resets the mode to the first option and ID to 0, and refreshes
        /// updPnlMain. TestID, hdfTestId and the item list are kept.
        /// </summary>
        private void RefreshRecord()
        {
            ddlTestItem.Enabled = true;
            txtTestHelp.Enabled = true;
            chkIsFullLength.Enabled = true;
            chkIsLock.Enabled = true;

            txtTestHelp.Text = "";
            txtHelp.Text = "";
            ddlTestItem.SelectedIndex = 0;
            ddlHelpType.SelectedIndex = 0;
            chkIsLock.Checked = false;
            chkIsFullLength.Checked = false;
            this.ID = 0;
            btnSave.Text = "Save";
         scriptManager.SetFocus(txtTestHelp);
            updPnlMain.Update();
        }
        #endregion

        #region Fill Grid
        #region gvTestHelpList_RowCommand
   
        /// <summary>
        /// On Select, CommandArgument is the row index. The row's ID DataKey loads the help record
        /// into the form, Save is shown according to CanModify, and its label becomes "Update" so
        /// the next save sends this ID.
        /// </summary>
        protected void gvTestHelpList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            BOTestHelp objBO = null;
            try
            {
                if (e.CommandName == "Select")
                {
                    // Needs ID among the grid's DataKeyNames; a missing key makes Values["ID"]
                    // null and Convert.ToInt32 turns that into 0.
                    this.ID = Convert.ToInt32(this.gvTestHelpList.DataKeys[Convert.ToInt32(e.CommandArgument)].Values["ID"]);
                    objBO = oBLObj.GetTestHelpByID(this.ID);
                   
                    // Setting SelectedValue to an item that is not in the list throws, and the
                    // catch below shows that as a message.
                    ddlTestItem.SelectedValue = objBO.ItemID.ToString();
                    txtTestHelp.Text = objBO.HelpText;
                    txtHelp.Text = objBO.HelpDetail;
                   
                    chkIsFullLength.Checked = Convert.ToInt16(objBO.IsHelpFullLength) == 0 ? false : true;
                    chkIsLock.Checked = Convert.ToInt16(objBO.IsLock) == 0 ? false : true;

                    if (!FormAuthority.CanModify)
                    {
                        btnSave.Visible = false;
                       
                    }
                    else
                    {
                        btnSave.Visible = true;
                       
                    }
                   

                    btnSave.Text = "Update";
                    scriptManager.SetFocus(txtTestHelp);
                    updPnlMain.Update();
                  
                }
                 
            }
            catch (Exception ecp)
            {
                Message.ShowMessage(Master.MasterMessageControl, ecp.Message, Common.MessageType.Critical);
            }
            
        }
        
        #endregion

        #region gvTestHelpList_RowDeleting
        /// <summary>
        /// Reads the row's ID, ItemID and TestID DataKeys, deletes by ID, then rebinds the grid for
        /// the row's TestID and the item currently selected in ddlTestItem.
        /// </summary>
        protected void gvTestHelpList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            this.ID = Convert.ToInt32(this.gvTestHelpList.DataKeys[e.RowIndex].Values["ID"]);
            int ItemId = Convert.ToInt32(this.gvTestHelpList.DataKeys[e.RowIndex].Values["ItemID"]);
            int TestId =Convert.ToInt32(this.gvTestHelpList.DataKeys[e.RowIndex].Values["TestID"]);
            try
            {
                oBLObj.DeleteTestHelp(this.ID);
                gvTestHelpList.DataSource = oBLObj.GetObjectList(TestId, Convert.ToInt32(ddlTestItem.SelectedValue));
                gvTestHelpList.DataBind();
                Message.ShowMessage(Master.MasterMessageControl, "Record deleted successfully", Common.MessageType.Critical);
                txtHelp.Text = "";
                txtName.Text = "";
                txtTestHelp.Text = "";
            }
            catch (Exception ecp)
            {
                Message.ShowMessage(Master.MasterMessageControl, ecp.Message, Common.MessageType.Critical);
            }
        } 
        #endregion
        #endregion

        #region DeleteType
        
        /// <summary>
        /// Acts only when a test is loaded. Help deletes every help row for the selected item,
        /// Insert deletes the item's insert text, and Comment and WorkSheet delete the test-level
        /// text; Help and Insert need a real item chosen.
        /// </summary>
        protected void btnDeleteHelpType_Click(object sender, EventArgs e)
        {
            if (TestID  > 0 )
            {
                if (ddlHelpType.SelectedValue == "Help")
                {
                    if (ddlTestItem.SelectedIndex > 0)
                    {
                        oBLObj.DeleteTestHelpAll(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                        Message.ShowMessage(Master.MasterMessageControl, "Record deleted successfully", Common.MessageType.Critical);

                    }
                }
                else if (ddlHelpType.SelectedValue == "Insert")
                {
                    if (ddlTestItem.SelectedIndex > 0)
                    {
                        oBLObj.DeleteTestInsert(TestID, Convert.ToInt32(ddlTestItem.SelectedValue));
                        Message.ShowMessage(Master.MasterMessageControl, "Record deleted successfully", Common.MessageType.Critical);

                    }
                }
                
                else if (ddlHelpType.SelectedValue == "Comment")
                {
                        oBLObj.DeleteTestComment(TestID);
                        // The message depends on whether txtHelp was empty on screen, not on what
                        // the delete call returned.
                        if (txtHelp.Text == "")
                        {
                            Message.ShowMessage(Master.MasterMessageControl, "Record Not Found", Common.MessageType.Critical);
                        }
                       else 
                        Message.ShowMessage(Master.MasterMessageControl, "Record deleted successfully", Common.MessageType.Critical);
                }
                else if (ddlHelpType.SelectedValue == "WorkSheet")
                {
                    oBLObj.DeleteTestWorksheet(TestID);
                    if (txtHelp.Text == "")
                        {
                            Message.ShowMessage(Master.MasterMessageControl, "Record Not Found", Common.MessageType.Critical);
                        }
                        else
                        Message.ShowMessage(Master.MasterMessageControl, "Record deleted successfully", Common.MessageType.Critical);
                }

         
             // Reloads the current mode so the deleted data disappears from the form.
             BindValues();
            }
        } 
        #endregion
        #endregion

        #region Button Events

        #region btnCancel
        /// <summary>
        /// Click Event For Reset Button
        /// </summary>
        /// <param name="sender">Reference to Button Reset</param>
        /// <param name="e">Default Event</param>
        #endregion
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel clears everything, including the chosen test, through EmptyRecord.
            EmptyRecord();
        }


        #endregion    

        #region Properties
        /// <summary>
        /// Reference To MasterPage
        /// </summary>
        /// 
        public MasterPageMain Master { get { return (MasterPageMain)base.Master; } }

       


        #endregion
    }
}

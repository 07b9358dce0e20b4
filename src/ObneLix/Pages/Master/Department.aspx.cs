/*
 * Maintains department records through one server-side form. Page_Load applies the user's form
 * rights. On the first request it fills the lookup lists and resets the form through EmptyRecord.
 * Saving runs ValidateMaster, copies the controls into a BODepartment, hands it to BLDepartment
 * and resets the form again. An existing record is loaded when the close button passes the id held
 * in hdfId to GetDepartmentTypeById, which fills the controls and sets DeptId. DeptId and LoginID
 * are kept in view state so they survive postbacks; save passes DeptId on, and delete needs it
 * above zero.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace ObneLix.Pages.Master
{
    /// <summary>
    /// "Department" page handles all operations related to department creation, updating, deletion.
    /// It contains all properties required for department.
    /// </summary>
    public partial class Department : PageBase
    {
        /// <summary>
        /// Script manager of the master page, taken again in Page_Load on every request; validation
        /// uses it to move focus to the failing control.
        /// </summary>
        private System.Web.UI.ScriptManager scriptManager;
        /// <summary>
        /// Business-logic object shared by the lookup binding, save, delete and record loading on
        /// this page.
        /// </summary>
        Masters.BusinessLogic.BLDepartment oblObj = new Masters.BusinessLogic.BLDepartment();

        #region VIEW STATE

        /// <summary>
        /// View state: Department Id
        /// </summary>
        private int DeptId
        {
            // Returns 0 when nothing is stored, which marks the form as holding no loaded
            // department: delete does nothing, and the duplicate checks compare against DeptID<>0.
            get
            {
                if (ViewState["DeptId"] != null)
                {
                    return Convert.ToInt32(ViewState["DeptId"]);
                }
                return Convert.ToInt32(0);
            }

            set
            {
                ViewState["DeptId"] = value;
            }
        }
        private int LoginID
        {
            // Refreshed from the global login on every Page_Load and stamped onto saves and
            // deletes; reads as 0 if view state holds nothing.
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(ViewState["LoginID"]);
                }
                return Convert.ToInt32(0);
            }

            set
            {
                ViewState["LoginID"] = value;
            }
        }
        #endregion

        #region FORM EVENTS(Page Load)
        /// <summary>
        /// FormID is set from the given id before FormAuthority is read, and Save, Delete and Print
        /// are shown or hidden to match the user's add, delete and print rights. A user without
        /// browse right is redirected to the default page after the buttons have been set.
        /// </summary>
        private void validateFormOnLoad(short formid)
        {
            FormID = formid;
            if (FormAuthority.CanAdd == false)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;
            if (FormAuthority.CanDelete == false)
                btnDelete.Visible = false;
            else
                btnDelete.Visible = true;
            if (FormAuthority.CanPrint == false)
                btnPrint.Visible = false;
            else
                btnPrint.Visible = true;
            if (FormAuthority.CanBrowse == false)
                Response.Redirect("/Default.aspx");
        }
        /// <summary>
        /// Page Load : applies the user's form rights, redirects if browsing is not allowed, else shows the page.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These steps run on every request, postbacks included, so the script manager, title,
            // message area and login id are set afresh each time.
            scriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Department");
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
            this.LoginID = Common.GlobalProperties.UserLogin.UserID;
            //Save access rights of web user
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            // Lookup lists and the blank form are built only on the first request; on postbacks
            // the controls keep their posted state.
            if (!IsPostBack)
            {
                txtDeptName.Focus();
                this.BindCombobox();
                EmptyRecord();
            }
        }
        #endregion

        #region MPS
        /// <summary>
        /// Fills five lookup drop-downs and inserts a "--Select--" item with value 0 at index 0 of
        /// each. Validation and EmptyRecord rely on index 0 being that placeholder, and a save with
        /// nothing chosen sends 0 as the id.
        /// </summary>
        void BindCombobox()
        {
            //Bind Main Head
            ddlMainHead.DataSource = oblObj.GetMainHeadList(); ;
            ddlMainHead.DataTextField = "HeadName";
            ddlMainHead.DataValueField = "HeadId";
            ddlMainHead.DataBind();
            ddlMainHead.Items.Insert(0, new ListItem("--Select--", "0"));

            //Bind Account
            ddlAccount.DataSource = oblObj.GetAccountList(); ;
            ddlAccount.DataTextField = "AccountName";
            ddlAccount.DataValueField = "AccountId";
            ddlAccount.DataBind();
            ddlAccount.Items.Insert(0, new ListItem("--Select--", "0"));

            //Bind Bill Series
            Masters.BusinessLogic.BLBillType oblBTObj = new Masters.BusinessLogic.BLBillType();
            // Bill series come from a separate BLBillType object rather than from the department
            // logic.
            ddlBillType.DataSource = oblBTObj.GetObjectList(Convert.ToInt32(1)); ;
            ddlBillType.DataTextField = "BillName";
            ddlBillType.DataValueField = "BillTypeId";
            ddlBillType.DataBind();
            ddlBillType.Items.Insert(0, new ListItem("--Select--", "0"));

            //Bind Dept. Shift
            ddlShift.DataSource = Common.GlobalMethods.GetComboItemList("Dept. Shift");
            ddlShift.DataTextField = "ComboItem";
            ddlShift.DataValueField = "ComboItem";
            ddlShift.DataBind();
            ddlShift.Items.Insert(0, new ListItem("--Select--", "0"));

            //Bind Custom
            ddlCustom.DataSource = oblObj.GetCustomList();
            ddlCustom.DataTextField = "CustomName";
            ddlCustom.DataValueField = "CustomId";
            ddlCustom.DataBind();
            ddlCustom.Items.Insert(0, new ListItem("--Select--", "0"));

        }
        #endregion
        #region EVENTS

        #region Save Events
        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveDepartment();
        }
        #endregion
        /// <summary>
        /// Runs its checks in a fixed order and stops at the first failure, which shows a message
        /// and focuses the field. It returns true only when every check passes. Both duplicate
        /// checks exclude the current DeptId, so an edited record does not clash with itself.
        /// </summary>
        bool ValidateMaster()
        {
            // A blank serial number is written back as "0", so the numeric conversions here and in
            // SaveDepartment get a number; for example "  " becomes "0".
            txtDeptSNo.Text = txtDeptSNo.Text.Trim() == "" ? "0" : txtDeptSNo.Text.Trim();
            if (txtCode.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Code is required.')", true);
                scriptManager.SetFocus(txtCode);
                return false;
            }
            // Serial numbers must be unique among departments. The filter matches other rows with
            // the same DeptSNo; for example, editing department 12 with serial 5 checks
            // DeptSNo='5' and DeptID<>12.
            if (Common.GlobalMethods.CheckDuplicateCode("tbDepartment", "DeptSNo='" + Convert.ToInt32(txtDeptSNo.Text.Trim()) + "' and DeptID<>" + DeptId) == true)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Dept SNo. alredy Exist.')", true);
                scriptManager.SetFocus(txtDeptSNo);
                return false;
            }
            if (txtDeptName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Department is required.')", true);
                txtDeptName.Focus();
                return false;
            }
            // Index 0 is the placeholder, so this rejects an unchosen bill series; main head,
            // account, shift and custom are optional and save as 0.
            if (ddlBillType.SelectedIndex == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Bill Series is required.')", true);
                scriptManager.SetFocus(ddlBillType);
                return false;
            }
            // Single quotes in the code are doubled so the code stays inside the quoted literal;
            // for example A'B becomes A''B. This failure is reported in the master message area
            // rather than as an alert.
            if (Common.GlobalMethods.CheckDuplicateCode("tbDepartment", "DeptCode='" + txtCode.Text.Trim().Replace("'", "''") + "' and DeptID<>" + DeptId) == true)
            {
                Common.Message.ShowMessage(this.Master.MasterMessageControl, "Code already exist.", Common.MessageType.Critical);
                scriptManager.SetFocus(txtCode);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Saves only after ValidateMaster succeeds: it builds a BODepartment from the controls,
        /// passes it to SaveData and clears the form. An exception while building or saving is
        /// shown in the master message area, and the form then keeps the user's entries.
        /// </summary>
        void SaveDepartment()
        {
            try
            {
                Masters.BusinessObjects.BODepartment blObject = new Masters.BusinessObjects.BODepartment();
                //Validate the fields
                if (ValidateMaster())
                {
                    blObject.DeptId = this.DeptId;
                    // By this point ValidateMaster has already replaced a blank serial with "0".
                    blObject.DeptSNo = Convert.ToInt32(txtDeptSNo.Text);
                    blObject.DeptCode = txtCode.Text.Trim();
                    blObject.DeptName = txtDeptName.Text;
                    blObject.MainHeadId = Convert.ToInt32(ddlMainHead.SelectedValue);
                    blObject.AccountId = Convert.ToInt32(ddlAccount.SelectedValue);
                    blObject.BillTypeId = Convert.ToInt32(ddlBillType.SelectedValue);
                    // A blank start counter is sent as 0.
                    blObject.StartCounter = Convert.ToInt32(txtStartCounter.Text == "" ? "0" : txtStartCounter.Text);
                    blObject.CounterType = ddlCounterType.SelectedValue;
                    blObject.CounterShift = ddlShift.SelectedValue;
                    blObject.Prefix = txtPrefix.Text;
                    blObject.Suffix = txtSuffix.Text;
                    blObject.CustomId = Convert.ToInt32(ddlCustom.SelectedValue);
                    {
                        // DeptType is set only when one of the three radio buttons is checked;
                        // with none checked it is not assigned here.
                        if (rbConsultancy.Checked)
                        { blObject.DeptType = "Consultancy"; }
                        else if (rbProcedure.Checked)
                        { blObject.DeptType = "Procedure"; }
                        else if (rbOPDProcedure.Checked)
                        { blObject.DeptType = "OPDProcedure"; }
                    }
                    blObject.Header = txtHeader.Text;
                    blObject.Footer = txtFooter.Text;
                    blObject.IsLock = chkLock.Checked;
                    blObject.LoginID = this.LoginID;

                    //Save data
                    oblObj.SaveData(blObject);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.success('Record save successfully');", true);
                    // The reset sets DeptId back to 0, so the next save goes out with DeptId 0
                    // unless a record is loaded again.
                    EmptyRecord();
                }
            }
            catch (Exception ex)
            {
                Common.Message.ShowMessage(this.Master.MasterMessageControl, ex.Message, Common.MessageType.Critical);
            }
        }
       
        #endregion

        #region BTN EVENTS
       
        /// <summary>
        /// Rebinds the lookups and returns every control to its new-record state. DeptId and hdfId
        /// become 0, the serial is proposed from GetMaxNo on tbDepartment.DeptSNo, and the button
        /// label goes back from Update to Save.
        /// </summary>
        void EmptyRecord()
        {
            this.BindCombobox();    // Bind drop down list
            this.DeptId = 0;
            txtDeptSNo.Text = Common.GlobalMethods.GetMaxNo("tbDepartment", "DeptSNo", "").ToString();
            hdfId.Value = "0";
            txtCode.Text = "";
            txtDeptName.Text = "";
            ddlMainHead.SelectedIndex = 0;
            ddlAccount.SelectedIndex = 0;
            ddlBillType.SelectedIndex = 0;
            txtStartCounter.Text ="";
            ddlCounterType.SelectedIndex=0;
            ddlShift.SelectedIndex=0; txtPrefix.Text = ""; txtSuffix.Text = "";
            ddlCustom.SelectedIndex = 0;
            chkLock.Checked = false;
            txtHeader.Text = ""; txtFooter.Text = "";
            // Suffix is cleared on an earlier line and then filled with the login's FYearTag, so a
            // new department starts with that suffix.
            txtSuffix.Text = Common.GlobalProperties.UserLogin.FYearTag;
            this.btnSave.Text = "Save";
            txtCode.Focus();

        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            EmptyRecord();
        }
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes only when a record is loaded; with DeptId 0 the click shows nothing. A
                // failure is logged and reported with a generic alert.
                if (this.DeptId > 0)
                {
                    //Delete record
                    oblObj.Delete(this.DeptId, this.LoginID);
                    //Show success message
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.success('Record deleted successfully')", true);
                    EmptyRecord();

                }
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.error('Some Error Occured')", true);
            }
        }
        #region WEB METHODS
        /// <summary>
        /// Gets the department list.
        /// </summary>
        /// <returns></returns>
        [System.Web.Services.WebMethod]
        public static List<Masters.BusinessObjects.BODepartment> GetDepartmentList()
        {
            // Called from client script without a page instance, so it creates its own
            // BLDepartment. It returns null when the session check fails and an empty list when
            // loading throws.
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession()) return null;
            Masters.BusinessLogic.BLDepartment oblObj = new Masters.BusinessLogic.BLDepartment();
            List<Masters.BusinessObjects.BODepartment> arrObj = new List<Masters.BusinessObjects.BODepartment>();
            try
            {
                arrObj = oblObj.GetObjectList(Convert.ToInt32(0));
                return arrObj;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return arrObj;
            }
        }
        #endregion
        /// <summary>
        /// The close button triggers loading of the department whose id the client placed in hdfId.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            GetDepartmentTypeById();
        }

        /// <summary>
        /// MPS : loads the department by id and shows it on the form.
        /// </summary>
        public void GetDepartmentTypeById()
        {
            // Does nothing when hdfId is empty or "0", for example right after EmptyRecord.
            if (hdfId.Value != "" && hdfId.Value != "0")
            {
                Masters.BusinessObjects.BODepartment objMaster = new Masters.BusinessObjects.BODepartment();
                try
                {
                    objMaster = oblObj.GetObject(Convert.ToInt32(hdfId.Value));

                    //Check if got valid record
                    if (objMaster != null)
                    {
                        hdfId.Value = objMaster.DeptId.ToString();
                        this.DeptId = objMaster.DeptId;
                        txtDeptSNo.Text = objMaster.DeptSNo.ToString();
                        txtCode.Text = objMaster.DeptCode;
                        txtDeptName.Text = objMaster.DeptName;

                        // If the stored main head is not in the bound list, an item named from
                        // tbmainhead is added, so setting SelectedValue below finds its value.
                        // Account, bill type, shift and custom follow the same pattern.
                        if (ddlMainHead.Items.FindByValue(objMaster.MainHeadId.ToString()) == null)
                        {
                            ListItem liAM = new ListItem();
                            liAM.Text = Common.GlobalMethods.GetColumnValue("tbmainhead", "HeadName", "HeadId='" + objMaster.MainHeadId.ToString() + "'");
                            liAM.Value = objMaster.MainHeadId.ToString();
                            ddlMainHead.Items.Add(liAM);
                        }
                        ddlMainHead.SelectedValue = objMaster.MainHeadId.ToString();

                        if (ddlAccount.Items.FindByValue(objMaster.AccountId.ToString()) == null)
                        {
                            ListItem liAM = new ListItem();
                            liAM.Text = Common.GlobalMethods.GetColumnValue("tbAccount", "AccountName", "AccountId=" + objMaster.AccountId);
                            liAM.Value = objMaster.AccountId.ToString();
                            ddlAccount.Items.Add(liAM);
                        }
                        ddlAccount.SelectedValue = objMaster.AccountId.ToString();

                        if (ddlBillType.Items.FindByValue(objMaster.BillTypeId.ToString()) == null)
                        {
                            ListItem liAM = new ListItem();
                            liAM.Text = Common.GlobalMethods.GetColumnValue("tbBillType", "BillName", "BillTypeId=" + objMaster.BillTypeId);
                            liAM.Value = objMaster.BillTypeId.ToString();
                            ddlBillType.Items.Add(liAM);
                        }
                        ddlBillType.SelectedValue = objMaster.BillTypeId.ToString();

                        txtStartCounter.Text = objMaster.StartCounter.ToString();
                        // Counter type is selected directly with no added item, so the stored
                        // value has to be one of the items already in ddlCounterType.
                        ddlCounterType.SelectedValue = objMaster.CounterType;

                        // Shift values are the shift text, so a missing shift is added with the
                        // stored text as both text and value.
                        if (ddlShift.Items.FindByValue(objMaster.CounterShift.ToString()) == null)
                        {
                            ListItem liAM = new ListItem();
                            liAM.Text = objMaster.CounterShift;
                            liAM.Value = objMaster.CounterShift.ToString();
                            ddlShift.Items.Add(liAM);
                        }
                        ddlShift.SelectedValue = objMaster.CounterShift;

                        txtPrefix.Text = objMaster.Prefix;
                        txtSuffix.Text = objMaster.Suffix;
                        if (ddlCustom.Items.FindByValue(objMaster.CustomId.ToString()) == null)
                        {
                            ListItem liAM = new ListItem();
                            liAM.Text = Common.GlobalMethods.GetColumnValue("tbCustom", "CustomName", "CustomId=" + objMaster.CustomId);
                            liAM.Value = objMaster.CustomId.ToString();
                            ddlCustom.Items.Add(liAM);
                        }
                        ddlCustom.SelectedValue = objMaster.CustomId.ToString();

                        chkLock.Checked = objMaster.IsLock;
                        // Matching ignores case. A type that matches none of the three leaves the
                        // radio buttons as they were.
                        if (objMaster.DeptType.ToUpper() == "CONSULTANCY")
                        {
                            rbConsultancy.Checked = true; rbProcedure.Checked = false; rbOPDProcedure.Checked = false;
                        }
                        else if (objMaster.DeptType.ToUpper() == "PROCEDURE")
                        { rbConsultancy.Checked = false; rbProcedure.Checked = true; rbOPDProcedure.Checked = false; }
                        else if (objMaster.DeptType.ToUpper() == "OPDPROCEDURE")
                        { rbConsultancy.Checked = false; rbProcedure.Checked = false; rbOPDProcedure.Checked = true; }

                        txtHeader.Text = objMaster.Header;
                        txtFooter.Text = objMaster.Footer;

                        // The Update label and the CanModify check replace the CanAdd-based
                        // visibility set in Page_Load, so a user who can add but not modify cannot
                        // save a loaded record.
                        btnSave.Text = "Update";

                        if (FormAuthority.CanModify == false)
                            btnSave.Visible = false;
                        else
                            btnSave.Visible = true;    
                    }
                }
                catch (Exception ex)
                {
                    Common.GlobalMethods.WriteError(ex.Message);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.error('Some Error Occured')", true);
                }
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Typed view of the master page, so its script manager, title setter and message control
        /// can be used without casts.
        /// </summary>
        new public ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }
        #endregion
    }
}

/*
 * Edits one doctor's schedule and fee settings. OPD is charged either as flat Days rates or as
 * per-day shift timings, and IPD either as flat rates or per ward, alongside OPD, IPD, service and
 * OT share figures and a PRO assignment. Picking a doctor runs FillObject, which loads the stored
 * schedule through BLDoctorSchedule, fills the controls and calls setShiftSection and
 * setIPDSection to switch panels and pull default rates from tbdoctor. Saving runs ValidateMaster,
 * then gathers the controls back through GetShiftDetails, GetIPD_ByWardDetails and
 * GetDoctorShareDetails into one BODoctorSchedule for SaveData. DoctorId, ShiftNo and LoginID live
 * in ViewState so they survive postbacks, and shift controls are found by built IDs: boxes 1 to 7
 * belong to the first shift and 8 to 14 to the second.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Script.Serialization;


using Masters.BusinessObjects;
using Masters.BusinessLogic;
using System.Web.Services;
using Common;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public partial class DoctorSchedule : PageBase
    {
        #region "Global Declaration"
        private ScriptManager scriptManager;

        /// <summary>
        /// Number of shifts in the schedule being saved, kept in ViewState and read as 0 when
        /// absent. btnSave_Click sets it to 0 for Days mode, or to 1 or 2 for Shift mode, before
        /// calling GetShiftDetails, which reads it to decide between 7 and 14 day rows.
        /// </summary>
        private int ShiftNo
        {
            get
            {
                if (ViewState["ShiftNo"] != null)
                    return Convert.ToInt32(ViewState["ShiftNo"]);
                else
                    return Convert.ToInt32(0);
            }
            set { ViewState["ShiftNo"] = value; }
        }

        /// <summary>
        /// Id of the doctor currently loaded into the form. FillObject sets it from ddlDoctor, and
        /// save, delete and refresh reset it to 0. btnDelete_Click does nothing while it is 0, and
        /// the shift and ward lookups in setShiftSection and setIPDSection are keyed on it, so it
        /// must be set before those run.
        /// </summary>
        private int DoctorId
        {
            get
            {
                if (ViewState["DoctorId"] != null)
                    return Convert.ToInt32(ViewState["DoctorId"]);
                else
                    return Convert.ToInt32(0);
            }
            set { ViewState["DoctorId"] = value; }
        }

        /// <summary>
        /// User id of the logged-in user, re-read from GlobalProperties on every Page_Load and
        /// passed to SaveData and Delete. It reads as 0 when ViewState holds nothing.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set { ViewState["LoginID"] = value; }
        }
        /// <summary>
        /// Page-level business object used by save, delete and the shift and ward lookups.
        /// FillObject declares a local instance with the same name, which hides this field inside
        /// that method.
        /// </summary>
        private BLDoctorSchedule oblObj = new BLDoctorSchedule(); 
        #endregion

        #region "Events Handling"
        /// <summary>
        /// Applies the current user's rights for the form identified by formid, with FormID
        /// assigned before FormAuthority is read. Save visibility follows CanModify when the button
        /// reads Update and CanAdd otherwise. For example, a user who may add but not modify sees
        /// Save on a blank form, but the button is hidden once an existing schedule has switched
        /// its text to Update.
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
        {

            FormID = formid;

            if ((btnSave.Text == "Update" ? FormAuthority.CanModify : FormAuthority.CanAdd) == false)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;

            if (FormAuthority.CanDelete == false)
                this.btnDelete.Visible = false;
            else
                this.btnDelete.Visible = true;

            // Response.Redirect with a single argument ends the response, so nothing after this
            // runs for a user without browse rights.
            if (FormAuthority.CanBrowse == false)
                Response.Redirect("/Default.aspx");
        }
        /// <summary>
        /// Runs on every request, on the first load and on postbacks alike. Rights are therefore
        /// rechecked and LoginID refreshed before any button or selection handler executes.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Doctor Schedule");
            // Resets the master's message area to an empty normal message at the start of each
            // request; btnSave_Click writes into the same control when a save fails.
            Common.Message.ShowMessage(this.Master.MasterMessageControl, "", Common.MessageType.Normal);
           

            // Re-read from the current login on every request, so the ViewState copy holds the
            // current user's id by the time a handler uses it.
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // The ID query-string value must be present and must parse as a 16-bit integer. A
            // missing value makes the ToString call throw NullReferenceException, and non-numeric
            // or out-of-range text makes Convert.ToInt16 throw.
            this.validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            // Dropdown items are bound only on the first load. On postbacks they come back from
            // view state, and rebinding here would discard the user's selection before the change
            // handlers read it.
            if (!this.IsPostBack)
            {
                BindCombobox();
            }
        }

        /// <summary>
        /// Hides Page.Master with a typed version so MasterScriptManager, SetPageTitle and
        /// MasterMessageControl can be reached. The cast throws InvalidCastException if the page
        /// runs under a different master type.
        /// </summary>
        public ObneLix.MasterPages.MasterPageMain Master
        {
            get { return (ObneLix.MasterPages.MasterPageMain)base.Master; }
        }

        /// <summary>
        /// Fills the doctor, room and PRO dropdowns and puts a --Select-- item with value 0 at
        /// index 0 of each. ValidateMaster treats index 0 of ddlDoctor as no selection, and
        /// btnSave_Click saves an unselected room or PRO as id 0 because the placeholder's value
        /// converts to 0.
        /// </summary>
        private void BindCombobox()
        {
            //Doctor
            BLDoctor oblDoc = new BLDoctor();
            // Items show DoctorName and carry ID as their value; FillObject and btnSave_Click
            // convert that value to an int.
            ddlDoctor.DataSource = oblDoc.GetObjectList(1);
            ddlDoctor.DataTextField = "DoctorName";
            ddlDoctor.DataValueField = "ID";
            ddlDoctor.DataBind();
            ddlDoctor.Items.Insert(0, new ListItem("--Select--", "0"));


            //Room No
            BLWard objBll = new BLWard();
            // Only rooms returned by GetActiveRoomList are listed. If a stored room id is not
            // among them, FillObject's SelectedValue assignment throws.
            ddlRoom.DataSource = objBll.GetActiveRoomList();
            ddlRoom.DataTextField = "RoomNo";
            ddlRoom.DataValueField = "RoomId";
            ddlRoom.DataBind();
            ddlRoom.Items.Insert(0, new ListItem("--Select--", "0"));


            //PRO
            BLEmployee oblEmp = new BLEmployee();
            BOEmployee oboEmp = new BOEmployee();
            // Items show EmpName and carry EmpID as their value; btnSave_Click saves the selected
            // value as ProID.
            ddlPro.DataSource = oblEmp.GetObjectList(1, "PRO");

            ddlPro.DataTextField = "EmpName";
            ddlPro.DataValueField = "EmpID";
            ddlPro.DataBind();
            ddlPro.Items.Insert(0, new ListItem("--Select--", "0"));
        }

        /// <summary>
        /// Checks the form before saving and stops at the first problem, showing an alertify log
        /// message and focusing the control at fault. In Shift mode, each ticked day checkbox
        /// requires its From, To and Amount boxes, and days that are not ticked are not checked at
        /// all. In either mode, a positive OPD extra requires a positive OPD limit.
        /// </summary>
        private bool ValidateMaster()
        {
            // Index 0 is the --Select-- placeholder, so this rejects a form with no doctor chosen.
            if (ddlDoctor.SelectedIndex == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                   "alertify.log('Select Doctor')", true);
                ddlDoctor.Focus();
                return false;
            }

            // Each day follows the same pattern: checkbox chkShNDayD pairs with boxes numbered D
            // for shift 1 and D+7 for shift 2. For example, chkSh2Day3 guards txtFrom10, txtTo10
            // and txtAmount10. GetShiftDetails and setShiftSection use the same numbering.
            if (rbOPDType.SelectedValue == "Shift")
            {
                // shift 1

                if (chkSh1Day1.Checked == true)
                {
                    if (txtFrom1.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom1.Focus();
                        return false;
                    }

                    if (txtTo1.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo1.Focus();
                        return false;
                    }

                    if (txtAmount1.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount1.Focus();
                        return false;
                    }

                    // Times go through ValidTime, which needs a live session as well as parseable
                    // text; when the session check fails, every time is reported as invalid.
                    if (ValidTime(txtFrom1.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom1.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo1.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo1.Focus();
                        return false;
                    }
                }
                if (chkSh1Day2.Checked == true)
                {
                    if (txtFrom2.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom2.Focus();
                        return false;
                    }

                    if (txtTo2.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo2.Focus();
                        return false;
                    }
                    if (txtAmount2.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount2.Focus();
                        return false;
                    }

                    if (ValidTime(txtFrom2.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom2.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo2.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo2.Focus();
                        return false;
                    }

                }
                if (chkSh1Day3.Checked == true)
                {
                    if (txtFrom3.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom3.Focus();
                        return false;
                    }
                    if (txtTo3.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo3.Focus();
                        return false;
                    }
                    if (txtAmount3.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount3.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom3.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom3.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo3.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo3.Focus();
                        return false;
                    }
                }
                if (chkSh1Day4.Checked == true)
                {
                    if (txtFrom4.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom4.Focus();
                        return false;
                    }

                    if (txtTo4.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo4.Focus();
                        return false;
                    }
                    if (txtAmount4.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount4.Focus();
                        return false;
                    }

                    if (ValidTime(txtFrom4.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom4.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo4.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo4.Focus();
                        return false;
                    }

                }
                if (chkSh1Day5.Checked == true)
                {
                    if (txtFrom5.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom5.Focus();
                        return false;
                    }
                    if (txtTo5.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo5.Focus();
                        return false;
                    }
                    if (txtAmount5.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount5.Focus();
                        return false;
                    }


                    if (ValidTime(txtFrom5.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom5.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo5.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo5.Focus();
                        return false;
                    }

                }
                if (chkSh1Day6.Checked == true)
                {
                    if (txtFrom6.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom6.Focus();
                        return false;
                    }
                    if (txtTo6.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo6.Focus();
                        return false;
                    }
                    if (txtAmount6.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "", 
                              "alertify.log('Amount is required.')", true);
                        txtAmount6.Focus();
                        return false;
                    }

                    if (ValidTime(txtFrom6.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom6.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo6.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo6.Focus();
                        return false;
                    }

                }
                if (chkSh1Day7.Checked == true)
                {
                    if (txtFrom7.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom7.Focus();
                        return false;
                    }
                    if (txtTo7.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo7.Focus();
                        return false;
                    }
                    if (txtAmount7.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount7.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom7.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom7.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo7.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo7.Focus();
                        return false;
                    }

                }

                // shift 2

                if (chkSh2Day1.Checked == true)
                {
                    // Second-shift checks begin with day 1 of shift 2, which uses the boxes
                    // numbered 8.
                    if (txtFrom8.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom8.Focus();
                        return false;

                    }

                    if (txtTo8.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo8.Focus();
                        return false;
                    }
                    if (txtAmount8.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount8.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom8.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom8.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo8.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo8.Focus();
                        return false;
                    }

                }

                if (chkSh2Day2.Checked == true)
                {

                    if (txtFrom9.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom9.Focus();
                        return false;
                    }

                    if (txtTo9.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo9.Focus();
                        return false;
                    }
                    if (txtAmount9.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount9.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom9.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom9.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo9.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo9.Focus();
                        return false;
                    }

                }
                if (chkSh2Day3.Checked == true)
                {
                    if (txtFrom10.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom10.Focus();
                        return false;
                    }
                    if (txtTo10.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo10.Focus();
                        return false;
                    }
                    if (txtAmount10.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount10.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom10.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom10.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo10.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo10.Focus();
                        return false;
                    }

                }
                if (chkSh2Day4.Checked == true)
                {

                    if (txtFrom11.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom11.Focus();
                        return false;
                    }

                    if (txtTo11.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo11.Focus();
                        return false;
                    }

                    if (txtAmount11.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount11.Focus();
                        return false;
                    }

                    if (ValidTime(txtFrom11.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom11.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo11.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo11.Focus();
                        return false;
                    }

                }
                if (chkSh2Day5.Checked == true)
                {
                    if (txtFrom12.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom12.Focus();
                        return false;
                    }
                    if (txtTo12.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo12.Focus();
                        return false;
                    }
                    if (txtAmount12.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount12.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom12.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom12.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo12.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo12.Focus();
                        return false;
                    }

                }
                if (chkSh2Day6.Checked == true)
                {
                    if (txtFrom13.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom13.Focus();
                        return false;
                    }
                    if (txtTo13.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo13.Focus();
                        return false;
                    }
                    if (txtAmount13.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount13.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom13.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom13.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo13.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo13.Focus();
                        return false;
                    }

                }
                if (chkSh2Day7.Checked == true)
                {
                    if (txtFrom14.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('From Time is required.')", true);
                        txtFrom14.Focus();
                        return false;
                    }
                    if (txtTo14.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('To Time is required.')", true);
                        txtTo14.Focus();
                        return false;
                    }
                    if (txtAmount14.Text.Trim() == "")
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                              "alertify.log('Amount is required.')", true);
                        txtAmount14.Focus();
                        return false;
                    }
                    if (ValidTime(txtFrom14.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtFrom14.Focus();
                        return false;
                    }
                    if (ValidTime(txtTo14.Text.Trim()) == false)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                             "alertify.log('Enter Valid Time')", true);
                        txtTo14.Focus();
                        return false;
                    }

                }
            }

            int num2;
            int.TryParse(txtOPDExtra.Text, out num2);
            if (num2 > 0)
            {
                int num;
                // The limit likewise counts as 0 when blank or non-integer, so it must be a whole
                // number above 0 to pass.
                int.TryParse(txtOPDLimit.Text, out num);
                if (num <= 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                       "alertify.log('Please Fill OPD Limit')", true);
                    txtOPDLimit.Focus();
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region "Web Methods"
        /// <summary>
        /// Exposed as a page web method for client calls and also called directly by
        /// ValidateMaster. It returns false when UserSession.CheckSession fails, and otherwise
        /// reports whether DateTime.TryParse accepts the text under the current culture. '09:30'
        /// passes and '25:00' and '' fail; any text TryParse accepts, including a full date, also
        /// passes, and the parsed value itself is discarded.
        /// </summary>
        [WebMethod]
        public static bool ValidTime(string timee)
        {
            if (UserSession.CheckSession() == false) return false;

            DateTime time;
            return DateTime.TryParse(timee, out time);
        }
        #endregion

        #region "Save"
        /// <summary>
        /// Builds one BODoctorSchedule from the whole form and passes it to SaveData, then rebinds
        /// the dropdowns, clears DoctorId and empties the form. Nothing is saved when
        /// ValidateMaster fails. Any exception, including a FormatException from a non-numeric
        /// field, shows its message in the master message control as critical and leaves the form
        /// as entered.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                BODoctorSchedule boDocSch = new BODoctorSchedule();
                if (ValidateMaster())
                {
                    boDocSch.DoctorId = Convert.ToInt32(ddlDoctor.SelectedValue);
                    // The four service flags are set to true whatever the form holds.
                    boDocSch.IsOPD = true;
                    boDocSch.IsIPD = true;
                    boDocSch.IsService = true;
                    boDocSch.IsOT = true;
                    // Any value other than Days, including no selection, is saved as Shift.
                    boDocSch.OPDChargeType = rbOPDType.SelectedValue == "Days" ? "Days" : "Shift";
                    boDocSch.IPDChargeType = rbIPDType.SelectedValue.ToString();
                    boDocSch.ProID = Convert.ToInt32(ddlPro.SelectedValue);
                    // Flat OPD rates count only in Days mode: in Shift mode, or when blank, they
                    // are saved as 0, and non-numeric text throws FormatException.
                    boDocSch.OPDNormal = txtOPDNormal.Text.Trim() == "" || rbOPDType.SelectedValue == "Shift" ?
                        0 : Convert.ToDouble(txtOPDNormal.Text.Trim());
                    boDocSch.OPDEmergency = txtOPDEmergency.Text.Trim() == "" || rbOPDType.SelectedValue == "Shift" ?
                        0 : Convert.ToDouble(txtOPDEmergency.Text.Trim());
                    boDocSch.OPDNight = txtOPDNight.Text.Trim() == "" || rbOPDType.SelectedValue == "Shift" ?
                        0 : Convert.ToDouble(txtOPDNight.Text.Trim());
                    // Blank counts become 0. Text that is not a whole number, such as '2.5', makes
                    // Convert.ToInt32 throw and aborts the save.
                    boDocSch.ValidityDays = txtValidityDays.Text.Trim() == "" ? 0 : Convert.ToInt32(txtValidityDays.Text.Trim());
                    boDocSch.NoVisit = txtNoVisit.Text.Trim() == "" ? 0 : Convert.ToInt32(txtNoVisit.Text.Trim());
                    boDocSch.CardDay = txtCardDay.Text.Trim() == "" ? 0 : Convert.ToInt32(txtCardDay.Text.Trim());
                    boDocSch.CardVisit = txtCardVisit.Text.Trim() == "" ? 0 : Convert.ToInt32(txtCardVisit.Text.Trim());
                    // The placeholder's value 0 is saved when no room is chosen.
                    boDocSch.OPDRoomId = Convert.ToInt32(ddlRoom.SelectedValue);
                    boDocSch.OPDLimit = txtOPDLimit.Text.Trim() == "" ? 0 : Convert.ToInt32(txtOPDLimit.Text.Trim());
                    // ShiftNo is recomputed here and must be set before GetShiftDetails reads it
                    // below. Days mode leaves it at 0. In Shift mode, one ticked second-shift day
                    // makes it 2 (for example, only chkSh2Day5 ticked); otherwise it is 1, even
                    // when no first-shift day is ticked either.
                    ShiftNo = 0;
                    if (rbOPDType.SelectedValue == "Shift")
                    {
                        if (chkSh2Day1.Checked == true || chkSh2Day2.Checked == true ||
                                chkSh2Day3.Checked == true || chkSh2Day4.Checked == true ||
                                   chkSh2Day5.Checked == true || chkSh2Day6.Checked == true ||
                                      chkSh2Day7.Checked == true)
                            ShiftNo = 2;
                        else
                            ShiftNo = 1;
                    }
                    boDocSch.ShiftNo = ShiftNo;
                    // rbIPDType index 1 is the by-ward option. There the flat IPD rates are saved
                    // as 0, and the per-ward rows from gvIPD are sent instead.
                    boDocSch.IPDNormal = txtIPDNoraml.Text.Trim() == "" || rbIPDType.SelectedIndex == 1 ?
                        0 : Convert.ToDouble(txtIPDNoraml.Text.Trim());
                    boDocSch.IPDEmergency = txtIPDEmergency.Text.Trim() == "" || rbIPDType.SelectedIndex == 1 ?
                        0 : Convert.ToDouble(txtIPDEmergency.Text.Trim());
                    boDocSch.IPDNight = txtIPDNight.Text.Trim() == "" || rbIPDType.SelectedIndex == 1 ?
                        0 : Convert.ToDouble(txtIPDNight.Text.Trim());
                    boDocSch.IPDShowOnBill = chkIPDShowOnBill.Checked;
                    boDocSch.LoginID = LoginID;
                    // Days mode sends an empty shift list rather than null.
                    if (rbOPDType.SelectedValue == "Shift")
                    {
                        boDocSch.BODoctorShiftt = GetShiftDetails();
                    }
                    else
                    {
                        boDocSch.BODoctorShiftt = new List<BODoctorShift>();
                    }

                    if (rbIPDType.SelectedIndex == 1)
                    {
                        boDocSch.BODoctorIPDD = GetIPD_ByWardDetails();
                    }
                    else
                    {
                        boDocSch.BODoctorIPDD = new List<BODoctorIPD>();
                    }
                    // Share figures are sent whatever the OPD and IPD modes are.
                    boDocSch.BODoctorSharee = GetDoctorShareDetails();
                    

                    oblObj.SaveData(boDocSch);
                    // The doctor, room and PRO lists are reloaded after the save, and EmptyRecord
                    // then selects the placeholder in each.
                    BindCombobox();
                    DoctorId = 0;
                    EmptyRecord();
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                       "alertify.success('Record save successfully')", true);
                }
            }
            catch (Exception ex)
            {
                Message.ShowMessage(this.Master.MasterMessageControl, ex.Message, MessageType.Critical);
            }
        }
        /// <summary>
        /// Reads the shift grid into BODoctorShift rows, one per day. ShiftNo 0 or 1 gives 7 rows
        /// (DayId 1 to 7, ShiftId 1), and ShiftNo 2 gives 14 rows, of which rows 8 to 14 carry
        /// ShiftId 2. Controls are found by building their IDs and searching the master's
        /// ContentPlaceHolder1, so renaming any of them makes FindControl return null and the
        /// cast-and-read throw.
        /// </summary>
        private List<BODoctorShift> GetShiftDetails()
        {
            List<BODoctorShift> boDocShiftList = new List<BODoctorShift>();
            BODoctorShift boDocShift;
            int dayCnt = 0;
            // dayCnt is an exclusive bound: 15 yields i from 1 to 14, and 8 yields i from 1 to 7.
            if (ShiftNo == 2)
                dayCnt = 15;
            else
                dayCnt = 8;
            for (int i = 1; i < dayCnt; i++)
            {
                string fromtxt = "txtFrom" + i;
                string totxt = "txtTo" + i;
                string amtxt = "txtAmount" + i;
                string chk = "chkSh";
                boDocShift = new BODoctorShift();
                boDocShift.DoctorShiftId = 0;
                // Example for i = 10: the checkbox is chkSh2Day3, the text boxes stay txtFrom10,
                // txtTo10 and txtAmount10, ShiftId is 2, and DayId stays 10 rather than 3.
                if (i > 7)
                {
                    boDocShift.ShiftId = 2;
                    chk = chk + 2 + "Day" + (i - 7);
                }
                else
                {
                    boDocShift.ShiftId = 1;
                    chk = chk + 1 + "Day" + i;
                }
                boDocShift.DayId = i;
                // The day checkbox is stored as IsDayOff and also decides the other fields. A
                // ticked day copies its trimmed From and To text and its amount, while an unticked
                // day gets empty times and a 0 charge.
                boDocShift.IsDayOff = ((CheckBox)
                   Master.FindControl("ContentPlaceHolder1").FindControl(chk)).Checked;
                // ShiftFrom and ShiftTo are kept as trimmed strings; they are not converted to
                // times here.
                boDocShift.ShiftFrom = ((CheckBox)
                   Master.FindControl("ContentPlaceHolder1").FindControl(chk)).Checked == true ?
                       ((TextBox)Master.FindControl(
                   "ContentPlaceHolder1").FindControl(fromtxt)).Text.Trim() : "";
                boDocShift.ShiftTo = ((CheckBox)
                     Master.FindControl("ContentPlaceHolder1").FindControl(chk)).Checked == true ?
                       ((TextBox)Master.FindControl("ContentPlaceHolder1").FindControl(totxt)).
                       Text.Trim() : "";
                boDocShift.ShiftCharges = ((CheckBox)Master.FindControl("ContentPlaceHolder1").FindControl(chk)).Checked == true ?
                    Convert.ToDouble(((TextBox)
                       Master.FindControl("ContentPlaceHolder1").FindControl(amtxt)).Text.Trim()) : 0;
                boDocShiftList.Add(boDocShift);
            }
            return boDocShiftList;
        }
        /// <summary>
        /// Turns each row in gvIPD into a BODoctorIPD with IPDId 0. Each item gets the ward id from
        /// hidden field hdfWardId and the visit charge, doctor share and share type entered in the
        /// row. setIPDSection fills the grid for DoctorId in by-ward mode, and an empty grid yields
        /// an empty list.
        /// </summary>
        private List<BODoctorIPD> GetIPD_ByWardDetails()
        {
            List<BODoctorIPD> boDocIpdList = new List<BODoctorIPD>();
            BODoctorIPD boDocIpd;
            for (int i = 0; i < gvIPD.Rows.Count; i++)
            {
                boDocIpd = new BODoctorIPD();
                boDocIpd.IPDId = 0;
                // hdfWardId must hold an integer; an empty or non-numeric value makes
                // Convert.ToInt32 throw and aborts the save.
                boDocIpd.WardId = Convert.ToInt32(((HiddenField)gvIPD.Rows[i].Cells[1].FindControl("hdfWardId")).Value);
                boDocIpd.DrVisitCharge = ((TextBox)gvIPD.Rows[i].Cells[3].FindControl("txtVisitCharge")).Text == "" ? 0 :
                    Convert.ToDouble(((TextBox)gvIPD.Rows[i].Cells[3].FindControl("txtVisitCharge")).Text);
                boDocIpd.DrShare = ((TextBox)gvIPD.Rows[i].Cells[3].FindControl("txtDrShare")).Text == "" ? 0 :
                    Convert.ToDouble(((TextBox)gvIPD.Rows[i].Cells[3].FindControl("txtDrShare")).Text);
                boDocIpd.DrShareType = ((DropDownList)gvIPD.Rows[i].Cells[3].FindControl("ddlDrShareType")).SelectedValue.ToString();
                boDocIpdList.Add(boDocIpd);
            }
            return boDocIpdList;
        }
        /// <summary>
        /// Collects the share and extra figures for OPD, IPD, service and OT, each with its type,
        /// into one BODoctorShare with ShareId 0. The type values use ListControl.Text, which
        /// returns the selected item's value.
        /// </summary>
        private BODoctorShare GetDoctorShareDetails()
        {

            BODoctorShare boDocShare = new BODoctorShare();
            boDocShare.ShareId = 0;
            boDocShare.OPDShareType = ddlOPDShareType.Text;
            boDocShare.OPDShare = txtOPDShare.Text == "" ? 0 : Convert.ToDouble(txtOPDShare.Text);
            boDocShare.OPDExtraType = ddlOPDExtraType.Text;
            boDocShare.OPDExtra = txtOPDExtra.Text == "" ? 0 : Convert.ToDouble(txtOPDExtra.Text);
            boDocShare.IPDShareType = ddlIPDShareType.Text;
            boDocShare.IPDShare = txtIPDShare.Text == "" ? 0 : Convert.ToDouble(txtIPDShare.Text);
            boDocShare.IPDExtraType = ddlIPDExtraType.Text;
            boDocShare.IPDExtra = txtIPDExtra.Text == "" ? 0 : Convert.ToDouble(txtIPDExtra.Text);
            boDocShare.SrvcShareType = ddlSrvcShareType.Text;
            boDocShare.SrvcShare = txtSrvcShare.Text == "" ? 0 : Convert.ToDouble(txtSrvcShare.Text);
            boDocShare.SrvcExtraType = ddlSrvcExtraType.Text;
            boDocShare.SrvcExtra = txtSrvcExtra.Text == "" ? 0 : Convert.ToDouble(txtSrvcExtra.Text);
            boDocShare.OTShareType = ddlOTShareType.Text;
            boDocShare.OTShare = txtOTShare.Text == "" ? 0 : Convert.ToDouble(txtOTShare.Text);
            boDocShare.OTExtraType = ddlOTExtraType.Text;
            boDocShare.OTExtra = txtOTExtra.Text == "" ? 0 : Convert.ToDouble(txtOTExtra.Text);

            return boDocShare;
        }
        #endregion

        #region " Combobox Events"
        /// <summary>
        /// Switching the IPD mode registers a call to the client function IPDActive and reloads the
        /// matching panel. Failures are written to the error log and shown as a generic alert.
        /// </summary>
        protected void rbIPDType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "", "IPDActive();", true);
                setIPDSection();
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "", "alertify.error('Some Error Occured !')", true);
            }
        }

        /// <summary>
        /// Shows one of two IPD panels according to rbIPDType.SelectedIndex. Index 1 hides
        /// dvBySchedule, shows dvByWard and binds gvIPD to the ward rows stored for DoctorId. Index
        /// 0 shows the flat-rate panel and copies IPDNormal, IPDEmergency and IPDNight from
        /// tbdoctor for the selected doctor into the three boxes. With no selection (index -1),
        /// nothing changes.
        /// </summary>
        private void setIPDSection()
        {
            if (rbIPDType.SelectedIndex == 1)
            {
                dvBySchedule.Style.Add("display", "none");
                dvByWard.Style.Add("display", "block");
                // The bound rows are what GetIPD_ByWardDetails later reads back, including any
                // charges the user edits in between.
                gvIPD.DataSource = oblObj.GetIPDDetailsByDoctorId(DoctorId);
                gvIPD.DataBind();
            }
            else if (rbIPDType.SelectedIndex == 0)
            {
                dvBySchedule.Style.Add("display", "block");
                dvByWard.Style.Add("display", "none");
                DataTable dtable = new DataTable();
                // When the query returns no row, the three boxes keep their current text.
                dtable = GlobalMethods.GetDataTableByQuery(String.Format("select IPDNormal,IPDEmergency,IPDNight from tbdoctor where id={0}", Convert.ToInt32(ddlDoctor.SelectedValue)));
                if (dtable.Rows.Count > 0)
                {
                    txtIPDNoraml.Text = dtable.Rows[0]["IPDNormal"].ToString();
                    txtIPDEmergency.Text = dtable.Rows[0]["IPDEmergency"].ToString();
                    txtIPDNight.Text = dtable.Rows[0]["IPDNight"].ToString();
                }
            }
        }

        /// <summary>
        /// Puts the OPD section into Days or Shift mode. Days disables every element inside
        /// #dvshift on the client, makes the flat OPD boxes editable and fills them from tbdoctor.
        /// Shift re-enables #dvshift, makes the flat boxes read-only and writes shift rows into the
        /// grid, taking bodocshift when it has entries and otherwise loading the rows stored for
        /// DoctorId. Any other value does nothing.
        /// </summary>
        private void setShiftSection(string opdchargetype, List<BODoctorShift> bodocshift)
        {
            if (opdchargetype == "Days")
            {
                // The attribute is set by script in the browser after the response loads, so the
                // server-side controls keep their own state. Browsers do not submit disabled
                // fields, but Days mode does not save the shift grid anyway.
                ScriptManager.RegisterStartupScript(
                    Page, this.GetType(), "", "$('#dvshift *').attr('disabled', 'disabled');", true);

                // The flat OPD rates are editable only here because btnSave_Click saves them only
                // in Days mode.
                txtOPDNormal.ReadOnly = false;
                txtOPDEmergency.ReadOnly = false;
                txtOPDNight.ReadOnly = false;

                DataTable dtable = new DataTable();
                // Default flat OPD rates are read from tbdoctor for the doctor selected in
                // ddlDoctor and overwrite the boxes only when a row is found.
                dtable = GlobalMethods.GetDataTableByQuery(String.Format("select OPDNormal,OPDEmergency,OPDNight from tbdoctor where id={0}", Convert.ToInt32(ddlDoctor.SelectedValue)));
                if (dtable.Rows.Count > 0)
                {
                    txtOPDNormal.Text = dtable.Rows[0]["OPDNormal"].ToString();
                    txtOPDEmergency.Text = dtable.Rows[0]["OPDEmergency"].ToString();
                    txtOPDNight.Text = dtable.Rows[0]["OPDNight"].ToString();
                }
            }
            else if (opdchargetype == "Shift")
            {

                ScriptManager.RegisterStartupScript(
                    Page, this.GetType(), "", "$('#dvshift *').removeAttr('disabled', 'disabled');", true);

                // Read-only matches btnSave_Click, which saves these rates as 0 in Shift mode.
                txtOPDNormal.ReadOnly = true;
                txtOPDEmergency.ReadOnly = true;
                txtOPDNight.ReadOnly = true;

                List<BODoctorShift> boDocShift;
                // FillObject passes the loaded schedule's rows, while
                // rbOPDType_SelectedIndexChanged passes an empty list to force the database
                // lookup.
                if (bodocshift.Count > 0)
                {
                    boDocShift = new List<BODoctorShift>();
                    boDocShift = bodocshift;
                }
                else
                {
                    boDocShift = new List<BODoctorShift>();
                    boDocShift = oblObj.GetShiftDetailsByDoctorId(DoctorId);
                }
                // Rows are written in list order to positions 1 to Count, using the same numbering
                // as GetShiftDetails. A 7-row list fills only the first shift and leaves the
                // second-shift controls untouched, while a 14-row list fills both. The list must
                // hold at most 14 rows in day order, because position 15 has no controls and
                // FindControl would return null.
                for (int i = 1; i <= boDocShift.Count; i++)
                {
                    string fromtxt = "txtFrom" + i;
                    string totxt = "txtTo" + i;
                    string amtxt = "txtAmount" + i;
                    string chk = "chkSh";
                    if (i > 7)
                        chk = chk + "2Day" + (i - 7);
                    else
                        chk = chk + "1Day" + i;
                    ((CheckBox)Master.FindControl("ContentPlaceHolder1").FindControl(chk)).Checked = boDocShift[i - 1].IsDayOff;
                    ((TextBox)Master.FindControl("ContentPlaceHolder1").FindControl(fromtxt)).Text = boDocShift[i - 1].ShiftFrom;
                    ((TextBox)Master.FindControl("ContentPlaceHolder1").FindControl(totxt)).Text = boDocShift[i - 1].ShiftTo;
                    ((TextBox)Master.FindControl("ContentPlaceHolder1").FindControl(amtxt)).Text = boDocShift[i - 1].ShiftCharges.ToString();
                }
            }
        }
        #endregion

        #region " Doctor Combobox Events"
        /// <summary>
        /// Selecting a doctor loads that doctor's stored schedule into the form.
        /// </summary>
        protected void ddlDoctor_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillObject();
        }
        /// <summary>
        /// Loads the schedule of the doctor selected in ddlDoctor and spreads it over every section
        /// of the form. DoctorId and the two radio lists are set before setShiftSection and
        /// setIPDSection, which read them. Any exception is only written to the error log, so a
        /// failure part-way through leaves earlier fields filled and later ones showing their old
        /// values, with no message on screen.
        /// </summary>
        private void FillObject()
        {
            BLDoctorSchedule oblObj = new BLDoctorSchedule();
            BODoctorSchedule oboObj = new BODoctorSchedule();
            try
            {
                // DoctorId is stored right after the load, so delete and the mode-switch handlers
                // on later postbacks act on this same doctor.
                oboObj = oblObj.GetObject(Convert.ToInt32(ddlDoctor.SelectedValue));
                DoctorId = Convert.ToInt32(ddlDoctor.SelectedValue);
                txtDegree.Text = oboObj.Degree;
                txtSpeciality.Text = oboObj.Speciality;
                txtDesignation.Text = oboObj.Designation;
                txtType.Text = oboObj.DoctorType;
                chkHOD.Checked = oboObj.IsHOD;

                // Setting SelectedValue to a value missing from the list throws
                // ArgumentOutOfRangeException, which the catch below logs. An empty charge type
                // leaves the current selection in place.
                if (oboObj.OPDChargeType != "")
                    rbOPDType.SelectedValue = oboObj.OPDChargeType;
                // A single-shift schedule saved from this page has 7 rows, so setShiftSection does
                // not touch the second-shift controls. This loop unticks the seven second-shift
                // day boxes so that another doctor's ticks do not carry over; their text boxes are
                // not cleared.
                if (oboObj.OPDChargeType == "Shift" && oboObj.ShiftNo == 1)
                {
                    for (int i = 1; i < 8; i++)
                    {
                        string chk = "chkSh2Day" + i;
                        ((CheckBox)(Master.FindControl(
                            "ContentPlaceHolder1").FindControl(chk))).Checked = false;
                    }
                }
                if (oboObj.IPDChargeType != "")
                    rbIPDType.SelectedValue = oboObj.IPDChargeType;
                txtValidityDays.Text = oboObj.ValidityDays.ToString();
                txtNoVisit.Text = oboObj.NoVisit.ToString();
                txtCardDay.Text = oboObj.CardDay.ToString();
                txtCardVisit.Text = oboObj.CardVisit.ToString();
                // The stored room id must exist in ddlRoom; an id of 0 selects the placeholder.
                ddlRoom.SelectedValue = oboObj.OPDRoomId.ToString();
                txtOPDLimit.Text = oboObj.OPDLimit.ToString();
                chkIPDShowOnBill.Checked = oboObj.IPDShowOnBill;

                setShiftSection(oboObj.OPDChargeType, oboObj.BODoctorShiftt);
                setIPDSection();

                // Each stored share type must match an item in its dropdown, as with the other
                // SelectedValue assignments, or the rest of the form is left unfilled.
                ddlOPDShareType.SelectedValue = oboObj.BODoctorSharee.OPDShareType;
                txtOPDShare.Text = oboObj.BODoctorSharee.OPDShare.ToString(); ;
                ddlOPDExtraType.SelectedValue = oboObj.BODoctorSharee.OPDExtraType;
                txtOPDExtra.Text = oboObj.BODoctorSharee.OPDExtra.ToString();
                ddlIPDShareType.SelectedValue = oboObj.BODoctorSharee.IPDShareType;
                txtIPDShare.Text = oboObj.BODoctorSharee.IPDShare.ToString();
                ddlIPDExtraType.SelectedValue = oboObj.BODoctorSharee.IPDExtraType;
                txtIPDExtra.Text = oboObj.BODoctorSharee.IPDExtra.ToString();
                ddlSrvcShareType.SelectedValue = oboObj.BODoctorSharee.SrvcShareType;
                txtSrvcShare.Text = oboObj.BODoctorSharee.SrvcShare.ToString();
                ddlSrvcExtraType.SelectedValue = oboObj.BODoctorSharee.SrvcExtraType;
                txtSrvcExtra.Text = oboObj.BODoctorSharee.SrvcExtra.ToString();
                ddlOTShareType.SelectedValue = oboObj.BODoctorSharee.OTShareType;
                txtOTShare.Text = oboObj.BODoctorSharee.OTShare.ToString();
                ddlOTExtraType.SelectedValue = oboObj.BODoctorSharee.OTExtraType;
                txtOTExtra.Text = oboObj.BODoctorSharee.OTExtra.ToString();
                ddlPro.SelectedValue = oboObj.ProID.ToString();
                // A non-empty ShareId in tbDoctorShare for this doctor marks an existing record.
                // In that case the button becomes Update and its visibility follows CanModify.
                // Otherwise the button reads Save and keeps the visibility set in Page_Load.
                string chkId = GlobalMethods.GetColumnValue("tbDoctorShare", "ShareId", String.Format("DoctorId={0}", Convert.ToInt32(ddlDoctor.SelectedValue)));
                if (chkId != "")
                {
                    btnSave.Text = "Update";
                    if (FormAuthority.CanModify == false)
                        btnSave.Visible = false;
                    else
                        btnSave.Visible = true;
                }
                else
                {
                    btnSave.Text = "Save";
                }
                
            }
            catch (Exception ex)
            {
                // Errors here are only logged; no alert is registered for the user.
                GlobalMethods.WriteError(ex.Message);
            }
        }
        #endregion

        #region " Button Events"
        /// <summary>
        /// Switching the OPD mode reloads the shift grid. An empty list is passed, so Shift mode
        /// reads the rows stored for DoctorId, which is 0 when no doctor is loaded.
        /// </summary>
        protected void rbOPDType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                List<BODoctorShift> boDocShift = new List<BODoctorShift>();
                setShiftSection(rbOPDType.SelectedValue.ToString(), boDocShift);
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "", "alertify.error('Some Error Occured !')", true);
            }
        }
        /// <summary>
        /// Deletes the schedule of the loaded doctor, passing LoginID, and does nothing while
        /// DoctorId is 0, for example right after a save or refresh. On success the lists are
        /// rebound and the form is reset; on failure the error is logged and a generic alert is
        /// shown.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (DoctorId > 0)
                {
                    oblObj.Delete(DoctorId,LoginID);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                    "alertify.success('Record deleted successfully')", true);
                    BindCombobox();
                    DoctorId = 0;
                    EmptyRecord();
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "",
                    "alertify.error('Some Error Occured')", true);
            }
        }
        /// <summary>
        /// Resets the form to a blank Save state, covering the text boxes, checkboxes and dropdowns
        /// of the doctor, OPD, shift, IPD and share sections. It does not touch rbOPDType,
        /// rbIPDType, gvIPD, btnSave visibility or DoctorId, so callers reset DoctorId themselves.
        /// </summary>
        private void EmptyRecord()
        {
            btnSave.Text = "Save";
            txtDesignation.Text = "";
            txtDegree.Text = "";
            txtType.Text = "";
            txtSpeciality.Text = "";
            chkHOD.Checked = false;

            txtOPDNormal.Text = "";
            txtOPDEmergency.Text = "";
            txtOPDNight.Text = "";

            txtValidityDays.Text = "";
            txtNoVisit.Text = "";
            txtCardDay.Text = "";
            txtCardVisit.Text = "";
            // SelectedIndex 0 is the --Select-- placeholder that BindCombobox inserts.
            ddlDoctor.SelectedIndex = 0;
            ddlRoom.SelectedIndex = 0;
            ddlPro.SelectedIndex = 0;
            // After the OPD limit, the shift grid is cleared box by box, 1 to 7 for the first
            // shift and 8 to 14 for the second, matching the numbering used in ValidateMaster and
            // GetShiftDetails.
            txtOPDLimit.Text = "";
            //shift1
            //---day1
            txtFrom1.Text = "";
            txtTo1.Text = "";
            txtAmount1.Text = "";
            chkSh1Day1.Checked = false;
            //---day2
            txtFrom2.Text = "";
            txtTo2.Text = "";
            txtAmount2.Text = "";
            chkSh1Day2.Checked = false;

            //---day3
            txtFrom3.Text = "";
            txtTo3.Text = "";
            txtAmount3.Text = "";
            chkSh1Day3.Checked = false;
            //---day4
            txtFrom4.Text = "";
            txtTo4.Text = "";
            txtAmount4.Text = "";
            chkSh1Day4.Checked = false;
            //---day5
            txtFrom5.Text = "";
            txtTo5.Text = "";
            txtAmount5.Text = "";
            chkSh1Day5.Checked = false;

            //---day6
            txtFrom6.Text = "";
            txtTo6.Text = "";
            txtAmount6.Text = "";
            chkSh1Day6.Checked = false;


            //---day7
            txtFrom7.Text = "";
            txtTo7.Text = "";
            txtAmount7.Text = "";
            chkSh1Day7.Checked = false;


            //shift2

            //---day1
            txtFrom8.Text = "";
            txtTo8.Text = "";
            txtAmount8.Text = "";
            chkSh2Day1.Checked = false;

            //---day2
            txtFrom9.Text = "";
            txtTo9.Text = "";
            txtAmount9.Text = "";
            chkSh2Day2.Checked = false;
            //---day3
            txtFrom10.Text = "";
            txtTo10.Text = "";
            txtAmount10.Text = "";
            chkSh2Day3.Checked = false;

            //---day4
            txtFrom11.Text = "";
            txtTo11.Text = "";
            txtAmount11.Text = "";
            chkSh2Day4.Checked = false;


            //---day5
            txtFrom12.Text = "";
            txtTo12.Text = "";
            txtAmount12.Text = "";
            chkSh2Day5.Checked = false;
            //---day6
            txtFrom13.Text = "";
            txtTo13.Text = "";
            txtAmount13.Text = "";
            chkSh2Day6.Checked = false;

            //---day7
            txtFrom14.Text = "";
            txtTo14.Text = "";
            txtAmount14.Text = "";
            chkSh2Day7.Checked = false;

            //IPD
           
            txtIPDNoraml.Text = "";
            txtIPDEmergency.Text = "";
            txtIPDNight.Text = "";
            chkIPDShowOnBill.Checked = false;

            //Share
            ddlOPDShareType.SelectedIndex = 0;
            txtOPDShare.Text = "";
            ddlOPDExtraType.SelectedIndex = 0;
            txtOPDExtra.Text = "";
            ddlIPDShareType.SelectedIndex = 0;
            txtIPDShare.Text = "";
            ddlIPDExtraType.SelectedIndex = 0;
            txtIPDExtra.Text = "";
            ddlSrvcShareType.SelectedIndex = 0;
            txtSrvcShare.Text = "";
            ddlSrvcExtraType.SelectedIndex = 0;
            txtSrvcExtra.Text = "";
            ddlOTShareType.SelectedIndex = 0;
            txtOTShare.Text = "";
            ddlOTExtraType.SelectedIndex = 0;
            txtOTExtra.Text = "";
        }
        /// <summary>
        /// Reloads the three dropdown lists and returns the form to a blank new-record state. The
        /// loaded doctor is forgotten, so Delete does nothing until a doctor is picked again.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            BindCombobox();
            DoctorId = 0;
            EmptyRecord();
        }
        /// <summary>
        /// Web method returning the same doctor list that fills ddlDoctor. It returns null when the
        /// session check fails and an empty list when loading throws (after logging the message),
        /// so client code can tell the two cases apart.
        /// </summary>
        [WebMethod]
        public static List<BODoctor> GetDoctorList()
        {
            if (UserSession.CheckSession() == false) return null;

            BLDoctor objDoc = new BLDoctor();
            List<BODoctor> objDocList = new List<BODoctor>();
            try
            {
                objDocList = objDoc.GetObjectList(1);
                return objDocList;
            }
            catch (Exception e)
            {
                GlobalMethods.WriteError(e.Message);
                return objDocList;
            }
        }
        #endregion
        /// <summary>
        /// Acts only while a real doctor is selected; with the placeholder at index 0 it does
        /// nothing.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            if (this.ddlDoctor.SelectedIndex > 0)
            {
                EmptyRecord();
                this.FillObject();
            }
        }
}
}

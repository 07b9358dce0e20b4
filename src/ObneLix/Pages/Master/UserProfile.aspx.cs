/*
 * Maintains user accounts through a server-side form holding names, password, contact fields,
 * role, remark and a lock flag. Page load records the logged-in user, sets Save and Delete
 * visibility from form rights and redirects users without browse right. The role list is filled on
 * the first load only. The hidden field hdfUserID names the user to load (btnClose_Click) or
 * delete (btnDelete_Click), and the UserID ViewState value tracks the record being edited, with 0
 * meaning new. Saving validates the fields in order, writes through BLUsers and resets the form.
 * Static web methods return user lists for client script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Collections.Generic;
using Common;

namespace ObneLix.Pages.Master
{
    public partial class UserProfile : PageBase
    {
        #region Properties

        /// <summary>
        /// The ID of the user being edited, kept in ViewState. GetUserById sets it and EmptyRecord
        /// resets it to 0, so a save inserts when it is 0. It is also excluded in the duplicate
        /// login check so a user does not clash with itself.
        /// </summary>
        private int UserID
        {
            get
            {
                if (ViewState["UserID"] != null)
                {
                    return Convert.ToInt32(ViewState["UserID"]);
                }
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["UserID"] = value;
            }
        }

        /// <summary>
        /// Refreshed from the session on each load and passed as the acting user on save and
        /// delete.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return Convert.ToInt32(ViewState["LoginID"]);
                }
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Instance reference to the master's ScriptManager, used for SetFocus. The static
        /// ScriptManager.RegisterStartupScript calls below go through the type, not this field.
        /// </summary>
        ScriptManager scriptManager;
        Masters.BusinessLogic.BLUsers oBLObj = new Masters.BusinessLogic.BLUsers();
        /// <summary>
        /// FormID is assigned first, and the button rules below then read FormAuthority. Save shows
        /// only with add right, Delete only with delete right, and a user without browse right is
        /// redirected to /Default.aspx.
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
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

            if (FormAuthority.CanBrowse == false)
            {
                Response.Redirect("/Default.aspx");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            Master.SetPageTitle("User Profile");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);
            LoginID = GlobalProperties.UserLogin.UserID;
            // The ID query value must parse as a 16-bit integer; a missing ID makes ToString
            // throw.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));
            // The role list is bound only on first load, so the selected role is kept across
            // postbacks.
            if (!IsPostBack)
            {
                BindCombobox();
            }
        }

        private void BindCombobox()
        {
            ddlRole.DataSource = oBLObj.GetRoleList();
            ddlRole.DataTextField = "Role";
            ddlRole.DataValueField = "RoleId";
            ddlRole.DataBind();
            // The "--Select--" item with value 0 sits at index 0; ValidateMaster rejects that
            // index.
            ddlRole.Items.Insert(0, new ListItem("--Select--", "0"));
        }

        #endregion

        #region methods

        public MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows an alertify message, focuses
        /// the field and returns false. Names are trimmed, but the passwords are compared exactly
        /// as typed, so spaces count. Password and confirmation are required even when updating an
        /// existing user.
        /// </summary>
        private bool ValidateMaster()
        {
            if (txtUserName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('User Name is required.')", true);
                scriptManager.SetFocus(txtUserName);
                return false;
            }

            if (txtLoginName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Login Name is required.')", true);
                scriptManager.SetFocus(txtLoginName);
                return false;
            }

            if (txtPassword.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Password is required.')", true);
                scriptManager.SetFocus(txtPassword);
                return false;
            }

            if (txtConfirmPassword.Text == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Confirm Password is required.')", true);
                scriptManager.SetFocus(txtConfirmPassword);
                return false;
            }

            if (txtPassword.Text != txtConfirmPassword.Text)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('confirm password does not match with password')", true);
                scriptManager.SetFocus(txtConfirmPassword);
                return false;
            }

            if (ddlRole.SelectedIndex == 0)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Role is required.')", true);
                scriptManager.SetFocus(ddlRole);
                return false;
            }

            // Quotes in the login name are doubled and the current UserID is excluded. For
            // example, editing user 8 with login "ann" gives LoginName='ann' and UserID<>8, and a
            // new record uses UserID<>0.
            if (GlobalMethods.CheckDuplicateCode("mLogin", string.Format("LoginName='{0}' and UserID<>{1}", txtLoginName.Text.Trim().Replace("'", "''"), UserID)))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('Login Name already exist.')", true);
                scriptManager.SetFocus(txtLoginName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nothing is saved unless ValidateMaster passes. UserID decides which record is written,
        /// and after a successful save the form returns to the new-record state.
        /// </summary>
        private void SaveUser()
        {
            try
            {
                Masters.BusinessObjects.BOUsers oBO = new BOUsers();
                if (ValidateMaster())
                {
                    oBO.UserId = UserID;
                    oBO.UserName = txtUserName.Text.Trim();
                    oBO.LoginName = txtLoginName.Text.Trim();
                    oBO.Password = txtPassword.Text;
                    oBO.Mobile = txtMobile.Text;
                    oBO.Email = txtEmail.Text;
                    // Validation has already ruled out the placeholder, so the selected value is a
                    // role ID.
                    oBO.RoleID = Convert.ToInt32(ddlRole.SelectedValue);
                    oBO.Remark = txtRemark.Text;
                    oBO.IsLock = chkIsLock.Checked;
                    oBO.LoginID = LoginID;

                    oBLObj.SaveData(oBO);


                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.success('Record save successfully')", true);

                    EmptyRecord();
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.error('Some Error Occur')", true);
            }

        }

        /// <summary>
        /// Clears UserID and the hidden field to 0 so the next save inserts. It re-enables the
        /// fields that GetUserById locks for RoleID 1 and restores the Save caption and access key.
        /// Save visibility then follows add right again.
        /// </summary>
        private void EmptyRecord()
        {

            UserID = 0;
            hdfUserID.Value = "0";
            ddlRole.Enabled = true;
            txtUserName.ReadOnly = false;
            txtLoginName.ReadOnly = false;
            chkIsLock.Enabled = true;

            txtUserName.Text = "";
            txtLoginName.Text = "";
            txtPassword.Text = "";
            txtConfirmPassword.Text = "";
            txtMobile.Text = "";
            txtEmail.Text = "";
            ddlRole.SelectedIndex = 0;
            txtRemark.Text = "";
            chkIsLock.Checked = false;
            btnSave.Text = "Save";
            btnSave.AccessKey = "S";
            if (FormAuthority.CanAdd == false)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;

        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            SaveUser();
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            EmptyRecord();
        }

        #endregion

        #region WevMethod

        /// <summary>
        /// Gives null on session failure and an empty list when loading throws, after logging.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOUsers> GetUserList()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLUsers oBLUser = new BLUsers();
            List<BOUsers> oBOUserList = new List<BOUsers>();
            try
            {
                oBOUserList = oBLUser.GetObjectList();
                return oBOUserList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOUserList;
            }
        }

        /// <summary>
        /// Runs only when the hidden field holds a value other than empty or "0". It loads that
        /// user, records UserID and fills the form with the password fields left blank, so saving
        /// needs the password typed again. A null result leaves the form untouched.
        /// </summary>
        public void GetUserById()
        {
            if (hdfUserID.Value != "" && hdfUserID.Value != "0")
            {
                BOUsers oUser = new BOUsers();
                try
                {
                    oUser = oBLObj.GetObject(Convert.ToInt32(hdfUserID.Value));
                    if (oUser != null)
                    {
                        UserID = oUser.UserId;

                        // For a user whose RoleID is 1, the role, user name, login name and lock
                        // flag cannot be changed.
                        if (oUser.RoleID == 1)
                        {
                            ddlRole.Enabled = false;
                            ddlRole.CssClass = "form-control";
                            txtUserName.ReadOnly = true;
                            txtLoginName.ReadOnly = true;
                            chkIsLock.Enabled = false;
                        }
                        else
                        {
                            ddlRole.Enabled = true;
                            txtUserName.ReadOnly = false;
                            txtLoginName.ReadOnly = false;
                            chkIsLock.Enabled = true;
                        }
                        txtUserName.Text = oUser.UserName;
                        txtLoginName.Text = oUser.LoginName;
                        txtPassword.Text = "";
                        txtConfirmPassword.Text = "";
                        txtMobile.Text = oUser.Mobile;
                        txtEmail.Text = oUser.Email;

                        // If the user's role is not in the bound list, an item is added with its
                        // name looked up in mRole. Without it, setting SelectedValue below would
                        // throw.
                        if (ddlRole.Items.FindByValue(oUser.RoleID.ToString()) == null)
                        {
                            ListItem li = new ListItem();
                            li.Text = GlobalMethods.GetColumnValue("mRole", "RoleName", string.Format("RoleID='{0}'", oUser.RoleID.ToString()));
                            li.Value = oUser.RoleID.ToString();
                            ddlRole.Items.Add(li);
                        }
                        ddlRole.SelectedValue = oUser.RoleID.ToString();
                        txtRemark.Text = oUser.Remark;
                        chkIsLock.Checked = oUser.IsLock;

                        // The button becomes Update and is shown only with modify right.
                        btnSave.Text = "Update";
                        btnSave.AccessKey = "U";

                        if (FormAuthority.CanModify == false)
                            btnSave.Visible = false;
                        else
                            btnSave.Visible = true;
                        txtUserName.Focus();
                        // Refreshes the update panel so the filled fields reach the browser during
                        // a partial postback.
                        updPnlMain.Update();
                    }
                }
                catch (Exception ex)
                {
                    GlobalMethods.WriteError(ex.Message);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.error('Some Error Occur')", true);
                }
            }
        }

        protected void btnClose_Click(object sender, EventArgs e)
        {
            // This handler loads the user named by hdfUserID into the form.
            GetUserById();
        }

        /// <summary>
        /// Deletes the user named by the hidden field, recording LoginID, then resets the form. The
        /// catch block rethrows unchanged, so a failure shows no on-page message, unlike SaveUser.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            if (hdfUserID.Value != "" && hdfUserID.Value != "0")
            {
                BOUsers oUser = new BOUsers();
                try
                {
                    oBLObj.Delete(Convert.ToInt32(hdfUserID.Value), LoginID);
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "", "alertify.log('User Deleted/Locked Successfully.')", true);
                    scriptManager.SetFocus(txtLoginName);
                    EmptyRecord();
                }
                catch (Exception)
                {
                    throw;
                }
            }

        }

        /// <summary>
        /// Lets BLUsers filter the list by the session user's role ID and user ID. It gives null on
        /// session failure and an empty list on error.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static List<BOUsers> GetUserListByUserRole()
        {
            if (Security.BusinessLogic.UserAccess.UserSession.CheckSession() == false) return null;
            BLUsers oBLUser = new BLUsers();
            List<BOUsers> oBOUserList = new List<BOUsers>();
            try
            {
                oBOUserList = oBLUser.GetObjectListByUserRole(GlobalProperties.UserLogin.RoleID, GlobalProperties.UserLogin.UserID);
                return oBOUserList;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return oBOUserList;
            }
        }
        #endregion
    }
}

/*
 * Runs a ward master form through server postbacks. One ward is saved through BLWard together with
 * its header fields, an editable room grid and a list of charge heads with amounts. The room and
 * charge lists live in Session under "WardRoomList" and "WardChargesList". Each grid event reads
 * the list, changes it, writes it back and rebinds its grid, and btnSave_Click sends both lists
 * with the header. WardId in ViewState holds the ward being edited, or 0 for a new one.
 * GetWardById sets it from hdfId, and EmptyRecord resets it after a save or refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using System.Web.Services;
using System.Web.Configuration;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master
{
    public partial class Ward : PageBase
    {
        /// <summary>
        /// Shared instance used by deleteitem for the room check and room update calls.
        /// </summary>
        BLWard oblObj = new BLWard();
        ScriptManager scriptManager;

        /// <summary>
        /// The ID of the ward being edited; 0 means a new ward, and that is also the value when
        /// ViewState holds nothing.
        /// </summary>
        private int WardId
        {
            get { if (ViewState["WardId"] != null)return Convert.ToInt32(ViewState["WardId"]); else return Convert.ToInt32(0); }
            set { ViewState["WardId"] = value; }
        }
        private int LoginID
        {
            get { if (ViewState["LoginID"] != null)return Convert.ToInt32(ViewState["LoginID"]); else return Convert.ToInt32(0); }
            set { ViewState["LoginID"] = value; }
        }
        /// <summary>
        /// FormID is assigned before any FormAuthority check reads it. Save is shown only with the
        /// add right and Print only with the print right, and without the browse right the page
        /// redirects. GetWardById later decides Save's visibility again from the modify right.
        /// </summary>
        private void validateFormOnLoad(short formid)
        {
            this.FormID = formid;

            if (FormAuthority.CanAdd == false)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;

            if (FormAuthority.CanPrint == false)
                btnPrint.Visible = false;
            else
                btnPrint.Visible = true;

            if (FormAuthority.CanBrowse == false)
                Response.Redirect("/Default.aspx");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = (ScriptManager)this.Master.MasterScriptManager;
            this.Master.SetPageTitle("Ward");
            Common.Message.ShowMessage(Master.MasterMessageControl, "", Common.MessageType.Normal);

            LoginID = GlobalProperties.UserLogin.UserID;

            // The "ID" query value is required; without it ToString is called on a null and the
            // request fails.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));

            // On the first request the grid gets one blank room row and the charge-head list is
            // filled.
            if (!IsPostBack)
            {
                txtWardName.Focus();
                GridStructureRoom();
                BindAllCombobox();
            }
        }
        /// <summary>
        /// Loads the charge heads with argument 1 and puts a placeholder with HeadSettingID 0 on
        /// top. btnAdd_Click relies on SelectedIndex greater than 0 to skip that placeholder.
        /// </summary>
        private void BindAllCombobox()
        {
            
            BLHeadSetting objHS = new BLHeadSetting();
            BOHeadSetting firstItem = new BOHeadSetting();
            firstItem.HeadSettingID = 0;
            firstItem.Head = "--Select--";
            List<BOHeadSetting> allItems = new List<BOHeadSetting>();
            allItems = objHS.GetObjectList(1);
            allItems.Insert(0, firstItem);
            ddlHead.DataSource = allItems;
            ddlHead.DataTextField = "Head";
            ddlHead.DataValueField = "HeadSettingID";
            ddlHead.DataBind();

        }

        /// <summary>
        /// Static web method: the session is checked first, and if the load throws, the error is
        /// logged and the empty list is returned.
        /// </summary>
        [WebMethod]
        public static List<BOWard> GetWardList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLWard ObjBLWard = new BLWard();
            List<BOWard> ObjBOWard = new List<BOWard>();

            try
            {
                ObjBOWard = ObjBLWard.GetObjectList();

                return ObjBOWard;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ObjBOWard;
            }

        }
        /// <summary>
        /// Loads the ward whose ID was placed in hdfId before this postback.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            GetWardById();
        }
        /// <summary>
        /// Does nothing when hdfId is empty or "0", or when GetObject returns null. Otherwise it
        /// fills the header fields and stores both lists in Session so later grid edits and the
        /// save act on them. It hides dvRoom, relabels Save as "Update" and shows it only with the
        /// modify right. Errors are only logged, so the form keeps whatever was already filled.
        /// </summary>
        public void GetWardById()
        {
            if ((hdfId.Value != "") && (hdfId.Value != "0"))
            {
                BLWard ObjBLWard = new BLWard();
                BOWard ObjBOWard = new BOWard();
                try
                {
                    ObjBOWard = ObjBLWard.GetObject(Convert.ToInt32(hdfId.Value));
                    if (ObjBOWard != null)
                    {
                        hdfId.Value = ObjBOWard.WardID.ToString();
                        WardId = ObjBOWard.WardID;
                        txtWardName.Text = ObjBOWard.WardName;
                        txtCharges.Text = ObjBOWard.Charges.ToString();
                        txtCheckout.Text = ObjBOWard.CheckoutTime;
                        chkHourBasis.Checked = ObjBOWard.HourBasis;
                        chkICURoom.Checked = ObjBOWard.ICURoom;

                        Session["WardRoomList"] = ObjBOWard.WardRoomList;
                        gvRooms.DataSource = ObjBOWard.WardRoomList;
                        gvRooms.DataBind();

                        Session["WardChargesList"] = ObjBOWard.WardChargesList;
                        gvCharges.DataSource = ObjBOWard.WardChargesList;
                        gvCharges.DataBind();


                        dvRoom.Visible = false;
                        btnSave.Text = "Update";

                        if (FormAuthority.CanModify == false)
                            btnSave.Visible = false;
                        else
                            btnSave.Visible = true;
                    }
                }
                catch (Exception ex)
                {
                    GlobalMethods.WriteError(ex.Message);
                }

            }
        }
        /// <summary>
        /// Replaces the room list in Session and discards any earlier edits. With roomno 0 the list
        /// is a single blank row. Otherwise roomno rows are numbered with a prefix taken from the
        /// ward name: "General Ward" with 3 gives GW1, GW2, GW3, "ICU" gives IC1, and "A" gives A1.
        /// </summary>
        private void GridStructureRoom(int roomno = 0)
        {
            Session["WardRoomList"] = null;
            List<BORoom> ObjList = new List<BORoom>();
            if (roomno == 0)
            {
                BORoom objProp = new BORoom();
                ObjList.Add(objProp);
            }
            else
            {
                // RemoveEmptyEntries stops repeated spaces from producing empty words, which would
                // make Substring(0, 1) throw.
                string[] Arr = txtWardName.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string Abbr = Arr.Length > 0 ? Arr[0].Substring(0, 1) : "";
                if (Arr.Length > 1)
                {
                    Abbr += Arr[1].Substring(0, 1);
                }
                else if (Arr.Length > 0 && Arr[0].Length > 1)
                {
                    Abbr += Arr[0].Substring(1, 1);
                }


                for (int i = 0; i < roomno; i++)
                {
                    BORoom objroom = new BORoom();
                    objroom.RoomNo = Abbr.ToUpper() + (i + 1);
                    ObjList.Add(objroom);
                }
            }

            gvRooms.DataSource = ObjList;
            gvRooms.DataBind();

            Session["WardRoomList"] = ObjList;
        }
        /// <summary>
        /// Insert puts a blank room at Index. Delete first runs deleteitem on the stored room and
        /// then removes the row from the list. Nothing happens when the session list is null. The
        /// focus step can target a row past the end, for example after deleting the last of three
        /// rows, which is why its exception is swallowed.
        /// </summary>
        public void InsertDeleteRow(int Index, String funcType)
        {
            List<BORoom> ObjList = null;
            ObjList = (List<BORoom>)Session["WardRoomList"];

            if (ObjList != null)
            {
                switch (funcType)
                {
                    case "Insert":
                        ObjList.Insert(Index, new BORoom());
                        break;
                    case "Delete":
                        deleteitem(ObjList[Index].WardID, ObjList[Index].RoomId);
                        ObjList.RemoveAt(Index);
                        break;
                }

                Session["WardRoomList"] = ObjList;
                gvRooms.DataSource = ObjList;
                gvRooms.DataBind();
                try
                {
                    TextBox txtServiceName = (TextBox)gvRooms.Rows[Index].FindControl("txtRoom");
                    txtServiceName.Focus();
                }
                catch (Exception ex)
                { }
            }
        }
        /// <summary>
        /// A positive result from CheckRoom leads to UpdateDeleteRoom in "keep" mode and a return
        /// of 0. Otherwise "delete" mode is used and 1 is returned.
        /// </summary>
        private int deleteitem(int WardID, int RoomId)
        {
            int ret = oblObj.CheckRoom(WardID, RoomId);
            if (ret > 0)
            {
                oblObj.UpdateDeleteRoom(WardID, RoomId, "keep");
                return 0;
            }
            else
            {

                oblObj.UpdateDeleteRoom(WardID, RoomId, "delete");
                return 1;
            }
        }
        /// <summary>
        /// Insert adds a blank row just below the clicked row and focuses its room box; Del removes
        /// the clicked row.
        /// </summary>
        protected void gvRooms_RowCommand(object sender, GridViewCommandEventArgs e)
        {

            if (e.CommandName == "Insert")
            {
                List<BORoom> ObjList = new List<BORoom>();
                ObjList = (List<BORoom>)Session["WardRoomList"];

                GridViewRow row = (GridViewRow)((ImageButton)e.CommandSource).NamingContainer;
                InsertDeleteRow(row.RowIndex + 1, "Insert");
                TextBox txtServiceName = (TextBox)gvRooms.Rows[row.RowIndex + 1].FindControl("txtRoom");
                txtServiceName.Focus();

            }
            if (e.CommandName == "Del")
            {
                GridViewRow row = (GridViewRow)((ImageButton)e.CommandSource).NamingContainer;
                // Row 0 cannot be deleted, so the grid always keeps at least one room row.
                if (row.RowIndex == 0)
                    return;
                InsertDeleteRow(row.RowIndex, "Delete");
            }
        }
        /// <summary>
        /// The grid is bound to the whole session list in order, so the row index is also the list
        /// index. The typed room number is stored there, the grid is rebound, and focus moves to
        /// the rate box on the same row.
        /// </summary>
        protected void txtRoom_TextChanged(object sender, EventArgs e)
        {
            TextBox txtBox = (TextBox)(sender);
            GridViewRow row = (GridViewRow)(txtBox.NamingContainer);
            int index = row.RowIndex;

            List<BORoom> listOrd;
            BORoom objQty;
            if (Session["WardRoomList"] != null)
            {
                listOrd = (List<BORoom>)Session["WardRoomList"];
                objQty = listOrd[index];
            }
            else
            {
                listOrd = new List<BORoom>();
                objQty = new BORoom();
            }
            objQty.RoomNo = txtBox.Text;

            Session["WardRoomList"] = listOrd;
            gvRooms.DataSource = listOrd;
            gvRooms.DataBind();

            ((TextBox)gvRooms.Rows[index].FindControl("txtRate")).Focus();
        }
        /// <summary>
        /// Text that is not a number is stored as a rate of 0; for example "12a" becomes 0. Focus
        /// then moves to the next row's room box, or to Save on the last row.
        /// </summary>
        protected void txtRate_TextChanged(object sender, EventArgs e)
        {
            TextBox txtBox = (TextBox)(sender);
            GridViewRow row = (GridViewRow)(txtBox.NamingContainer);
            int index = row.RowIndex;

            List<BORoom> listOrd;
            BORoom objQty;
            if (Session["WardRoomList"] != null)
            {
                listOrd = (List<BORoom>)Session["WardRoomList"];
                objQty = listOrd[index];
            }
            else
            {
                listOrd = new List<BORoom>();
                objQty = new BORoom();
            }
            double rate;
            objQty.Rate = double.TryParse(txtBox.Text, out rate) ? rate : 0;
            Session["WardRoomList"] = listOrd;
            gvRooms.DataSource = listOrd;
            gvRooms.DataBind();

            if (gvRooms.Rows.Count - 1 == index)
            {
                scriptManager.SetFocus(btnSave);
            }
            else

                ((TextBox)gvRooms.Rows[index + 1].FindControl("txtRoom")).Focus();
        }
        /// <summary>
        /// Works like the rate handler but on the charges list. An amount that is not a number
        /// becomes 0, and focus moves to the next amount box or to Save.
        /// </summary>
        protected void txtAmount_TextChanged(object sender, EventArgs e)
        {
            TextBox txtBox = (TextBox)(sender);
            GridViewRow row = (GridViewRow)(txtBox.NamingContainer);
            int index = row.RowIndex;

            List<BOWardCharges> listOrd;
            BOWardCharges objAmt;
            if (Session["WardChargesList"] != null)
            {
                listOrd = (List<BOWardCharges>)Session["WardChargesList"];
                objAmt = listOrd[index];
            }
            else
            {
                listOrd = new List<BOWardCharges>();
                objAmt = new BOWardCharges();
            }
            double amount;
            objAmt.ChargeAmount = double.TryParse(txtBox.Text, out amount) ? amount : 0;
            Session["WardChargesList"] = listOrd;
            gvCharges.DataSource = listOrd;
            gvCharges.DataBind();

            if (gvCharges.Rows.Count - 1 == index)
            {
                scriptManager.SetFocus(btnSave);
            }
            else

                ((TextBox)gvCharges.Rows[index + 1].FindControl("txtAmount")).Focus();
        }

        /// <summary>
        /// Builds the ward from the form, using WardId so that 0 saves a new ward. The charges list
        /// from Session may be null when no head was added. After a successful save the form is
        /// reset. Any exception, including charges text that is not a number, is logged and shown
        /// as a generic error.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateMaster())
                {
                    BOWard ObjBO = new BOWard();
                    ObjBO.WardID = WardId;
                    ObjBO.WardName = txtWardName.Text.Trim();
                    ObjBO.Charges =Convert.ToDouble(txtCharges.Text);
                    ObjBO.CheckoutTime = txtCheckout.Text.Trim();
                    ObjBO.HourBasis = chkHourBasis.Checked;
                    ObjBO.ICURoom = chkICURoom.Checked;
                    ObjBO.IsLock = false;
                    ObjBO.LoginID = LoginID;
                    ObjBO.WardRoomList = ((List<BORoom>)Session["WardRoomList"]);
                    ObjBO.WardChargesList = ((List<BOWardCharges>)Session["WardChargesList"]);
                    BLWard ObjBL = new BLWard();

                    ObjBL.SaveData(ObjBO);

                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertSave", "alertify.success('Save Successfully')", true);

                    EmptyRecord();
                }

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertError", "alertify.error('Some Error Occured')", true);
            }
        }
        /// <summary>
        /// Checks in order the ward name, the charges and the room rows. The first failure shows a
        /// message, focuses the field and returns false. The room check reads the rendered text
        /// boxes, not the session list.
        /// </summary>
        private bool ValidateMaster()
        {
            if (txtWardName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertwName", "alertify.log('Ward Name is required.')", true);
                scriptManager.SetFocus(txtWardName);
                return false;
            }
            if (txtCharges.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertcharge", "alertify.log('Charges is required.');", true);
                scriptManager.SetFocus(txtCharges);
                return false;
            }
            // Fails when there are no rows or when any row's room number is blank after trimming.
            if (gvRooms.Rows.Count < 1 || gvRooms.Rows.Cast<GridViewRow>().Any(r => ((TextBox)r.FindControl("txtRoom")).Text.Trim() == ""))
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertgrid", "alertify.log('Ward Rooms are required.')", true);
                scriptManager.SetFocus(gvRooms);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns the form to new-entry state: WardId 0, hdfId "0", room-count entry visible, one
        /// blank room row, and an empty charges grid with its session list cleared.
        /// </summary>
        private void EmptyRecord()
        {
            WardId = 0;
            hdfId.Value = "0";
            dvRoom.Visible = true;
            GridStructureRoom();
            gvCharges.DataSource = null;
            gvCharges.DataBind();

            txtWardName.Text = "";
            txtCharges.Text = "";
            txtCheckout.Text = "";
            txtRoomNo.Text = "";
            chkHourBasis.Checked = false;
            chkICURoom.Checked = false;
            ddlHead.SelectedIndex = 0;
            txtAmount.Text = "";
            btnSave.Text = "Save";
            scriptManager.SetFocus(txtWardName);
            Session["WardChargesList"] = null;
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            EmptyRecord();
        }
        protected void btnPrint_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Generates rooms only for a positive whole-number count. It also needs a ward name,
        /// because the room prefix comes from it; without one the user is prompted, and a bad count
        /// does nothing.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            int roomCount;
            if ((txtRoomNo.Text != "") && int.TryParse(txtRoomNo.Text, out roomCount) && (roomCount > 0))
            {
                if (txtWardName.Text != "")
                {
                    GridStructureRoom(roomCount);
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "alertOK", "alertify.log('Enter Ward Name !')", true);
                    txtWardName.Focus();
                }
            }
        }
        /// <summary>
        /// Needs a head other than the placeholder and an amount above 0. Each head may appear only
        /// once in the list. A new charge gets WardChargeId 0 and the current WardId, and the
        /// inputs are then cleared for the next entry.
        /// </summary>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            if (ddlHead.SelectedIndex > 0)
            {
                if ((txtAmount.Text != "") && (Convert.ToDouble(txtAmount.Text) > 0))
                {
                    List<BOWardCharges> objList = new List<BOWardCharges>();
                    objList = (List<BOWardCharges>)Session["WardChargesList"];

                    if (objList != null)
                    {
                        // Duplicates are matched by HeadSettingID, the same key
                        // gvCharges_RowDeleting uses.
                        if (objList.Any(p => p.HeadSettingID  == Convert.ToInt32(ddlHead.SelectedValue)))
                        {
                            ScriptManager.RegisterStartupScript(this, this.GetType(), "dup", "alertify.log('Already Exist !')", true);
                            return;
                        }

                    }
                    else
                    {
                        objList = new List<BOWardCharges>();
                    }
                    BOWardCharges obj = new BOWardCharges();
                    obj.WardChargeId = 0;
                    obj.HeadSettingID = Convert.ToInt32(ddlHead.SelectedValue);
                    obj.WardID = WardId;
                    obj.ChargeAmount =Convert.ToDouble(txtAmount.Text);
                    obj.IsLock = false;
                    obj.Head = ddlHead.SelectedItem.Text;

                    objList.Add(obj);

                    Session["WardChargesList"] = objList;
                    gvCharges.DataSource = objList;
                    gvCharges.DataBind();

                    ddlHead.SelectedIndex = 0;
                    txtAmount.Text = "";
                    ddlHead.Focus();
                }
            }
        }

        /// <summary>
        /// The grid's data key is read as the charge's HeadSettingID. btnAdd_Click keeps heads
        /// unique, so Single matches one entry, which is removed from the list fetched from Session
        /// before rebinding. Errors are shown through the master page's message control.
        /// </summary>
        protected void gvCharges_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int HeadSettingID = (int)gvCharges.DataKeys[e.RowIndex].Value;

            try
            {
                List<BOWardCharges> listAnaesCharge = new List<BOWardCharges>();
                listAnaesCharge = (List<BOWardCharges>)Session["WardChargesList"];
                BOWardCharges anaesCharge = listAnaesCharge.Single(p => p.HeadSettingID == HeadSettingID);

                listAnaesCharge.Remove(anaesCharge);

                gvCharges.DataSource = listAnaesCharge;
                gvCharges.DataBind();
            }
            catch (Exception ex)
            {
                Message.ShowMessage(Master.MasterMessageControl, ex.Message, Common.MessageType.Critical);
            }
        }
        protected void gvCharges_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
        /// <summary>
        /// Typed access to the master page for MasterScriptManager, SetPageTitle and
        /// MasterMessageControl.
        /// </summary>
        public new MasterPages.MasterPageMain Master
        {
            get
            {
                return (MasterPages.MasterPageMain)base.Master;
            }
        }
    }
}

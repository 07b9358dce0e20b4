/*
 * Backs the inpatient billing page. The page load checks browse rights and fills the dropdowns
 * once. Static web methods, called from the page's script, look up admissions, price charge heads,
 * add, edit and delete patient charges, manage room shifts, save or cancel bills and build report
 * URLs. Every web method first calls UserSession.CheckSession and returns null, false or 0.0 when
 * it fails, so callers must expect those values. Write methods gate on rights from
 * UserFormAuthority, built from the referring page. Pricing in GetHeadDetailByID and GetRate
 * follows the shared static WardWiseChargeApply flag.
 */
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using Security.BusinessLogic.UserAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.Services;
using System.Web.UI;

namespace ObneLix.Pages.Transaction
{
    public partial class IPDBill : PageBase
    {
        /// <summary>
        /// Static, so one value is shared by every request and user in the application. Changing it
        /// at runtime changes pricing for all of them. When true, heads flagged IsShowOnWard take
        /// their rate from tbWardCharges for the ward. When false, that flag is cleared and ward
        /// charges are never read.
        /// </summary>
        public static bool WardWiseChargeApply = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Master.SetPageTitle("IPD Bill");
            // A missing ID query value throws NullReferenceException on ToString, and a
            // non-numeric one throws FormatException, so the page needs ?ID=<number> in its URL.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());


            if (!FormAuthority.CanBrowse)
            {
                // Response.Redirect with a single argument ends the response, so the dropdown
                // binding below does not run for users without browse rights.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {
                // Bound only on the first request, so postbacks do not rebind the lists and reset
                // the user's selections.
                BindAllCombobox();
            }
        }

        [WebMethod]
        public static List<BOIPD> GetActiveIPDList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOIPD> list = new List<BOIPD>();
            BLIPDBill bl = new BLIPDBill();
            list = bl.GetActiveIPDList(GlobalProperties.UserLogin.SessionID);
            return list;
        }

        [WebMethod]
        public static BOResultMsg GetIPDIDByIPDNo(string IPDNo, string IPDDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                DataTable dt = new DataTable();
                // Single quotes in IPDNo are doubled and null is treated as empty. The date is
                // rewritten from dd/MM/yyyy to yyyyMMdd so it compares independently of the server
                // culture. Only the first matching row is read below.
                dt = GlobalMethods.GetDataTableByQuery("select IPDID,IsActive from tbIPD where IPDNo='" + (IPDNo ?? "").Replace("'", "''") + "' and IPDDate='" + DateTime.ParseExact(IPDDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' and SessionID=" + GlobalProperties.UserLogin.SessionID);
                if (dt.Rows.Count > 0)
                {
                    objresult.MsgID = Convert.ToInt32(dt.Rows[0]["IPDID"]);
                    objresult.Msg = dt.Rows[0]["IsActive"].ToString().ToUpper();
                }
                else
                {
                    objresult.MsgID = 0;
                    objresult.Msg = "NONE";
                }
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return objresult;
            }
        }

        [WebMethod]
        public static string GetIPDDetailsByID(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLIPDBill bl = new BLIPDBill(); 
            DataTable dt = bl.GetIPDDetailsByID(ID);
            string json = GlobalMethods.DatatableToJSON(dt);
            return json;
        }

        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            if (BindFor == "ddlHead")
            {
                BLHeadSetting bl = new BLHeadSetting();
                BOHeadSetting bo = new BOHeadSetting();
                bo.HeadSettingID = 0;
                bo.Head = "--Select--";

                List<BOHeadSetting> list = bl.GetHeadList();
                list.Insert(0, bo);
                return list;
            }
            else if (BindFor == "ddlStatus")
            {
                BOMasterDetail bo = new BOMasterDetail();
                bo.MasterDetailID = 0;
                bo.FieldValue = "--Select--";

                BOMasterDetailList list = GlobalMethods.GetMasterDetailList("DischargeStatus");
                list.Insert(0, bo);
                return list;
            }
            else if (BindFor == "ddlDisBy" || BindFor == "ddlDiscBy" || BindFor == "ddlNewDisByID")
            {
                BOMasterDetail bo = new BOMasterDetail();
                bo.MasterDetailID = 0;
                bo.FieldValue = "--Select--";

                BOMasterDetailList list = GlobalMethods.GetMasterDetailList("DiscountBy");
                list.Insert(0, bo);
                return list;
            }
            else if (BindFor == "ddlExtraBy")
            {
                BOMasterDetail bo = new BOMasterDetail();
                bo.MasterDetailID = 0;
                bo.FieldValue = "--Select--";

                BOMasterDetailList list = GlobalMethods.GetMasterDetailList("ExtraBy");
                list.Insert(0, bo);
                return list;
            }
            else if (BindFor == "ddlNewRoom")
            {
                BLWard bl = new BLWard();
                BORoom bo = new BORoom();
                bo.RoomId = 0;
                bo.Room_Ward_Rate = "--Select--";

                // Rooms are limited to the logged-in user's session, the same source GetObjectList
                // uses for its room picker.
                List<BORoom> list = bl.GetActiveAvailableRoomList(GlobalProperties.UserLogin.SessionID);
                list.Insert(0, bo);
                return list;
            }
            return null;
        }

        private void BindAllCombobox()
        {
            ddlHead.DataSource = BindComboBox("ddlHead");
            ddlHead.DataTextField = "Head";
            ddlHead.DataValueField = "HeadSettingID";
            ddlHead.DataBind();

            ddlStatus.DataSource = BindComboBox("ddlStatus");
            ddlStatus.DataTextField = "FieldValue";
            ddlStatus.DataValueField = "MasterDetailID";
            ddlStatus.DataBind();

            ddlExtraBy.DataSource = BindComboBox("ddlExtraBy");
            ddlExtraBy.DataTextField = "FieldValue";
            ddlExtraBy.DataValueField = "MasterDetailID";
            ddlExtraBy.DataBind();

            ddlDisBy.DataSource = BindComboBox("ddlDisBy");
            ddlDisBy.DataTextField = "FieldValue";
            ddlDisBy.DataValueField = "MasterDetailID";
            ddlDisBy.DataBind();

            ddlDiscBy.DataSource = BindComboBox("ddlDiscBy");
            ddlDiscBy.DataTextField = "FieldValue";
            ddlDiscBy.DataValueField = "MasterDetailID";
            ddlDiscBy.DataBind();

            ddlNewRoom.DataSource = BindComboBox("ddlNewRoom");
            ddlNewRoom.DataTextField = "Room_Ward_Rate";
            ddlNewRoom.DataValueField = "RoomId";
            ddlNewRoom.DataBind();

            ddlNewDisByID.DataSource = BindComboBox("ddlNewDisByID");
            ddlNewDisByID.DataTextField = "FieldValue";
            ddlNewDisByID.DataValueField = "MasterDetailID";
            ddlNewDisByID.DataBind();
        }

        [WebMethod]
        public static BOHeadSetting GetHeadDetailByID(int HeadID, int WardID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLHeadSetting bl = new BLHeadSetting();
            BOHeadSetting bobj = new BOHeadSetting();
            try
            {
                bobj = bl.GetObject(HeadID);
                if (!WardWiseChargeApply)
                {
                    bobj.IsShowOnWard = false;
                }
                else if (WardWiseChargeApply && bobj.IsShowOnWard)
                {
                    bobj.Rate = Convert.ToDouble(GlobalMethods.GetColumnValue("tbWardCharges", "isnull(ChargeAmount,0)", "WardID=" + WardID + " and HeadSettingID=" + HeadID));
                }
                return bobj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return bobj;
            }
        }

        [WebMethod]
        public static string GetObjectList(string tbName)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            string str = "";
            DataTable dt = new DataTable();
            try
            {
                if (tbName == "Doctor")
                {
                    BLDoctor objMaster = new BLDoctor();
                    List<BODoctor> list = new List<BODoctor>();
                    list = objMaster.GetObjectList(1);
                    if (list != null)
                    {
                        // The serial number column is 1-based (i + 1), so the third doctor shows
                        // 3.
                        str = "<thead><tr><th style='width:15px' class='center'>Sr.No</th><th style='width:15px' class='center'>Code</th><th>Name</th><th>Print Name</th><th>Phone 1</th><th>Phone 2</th><th>Mobile 1</th><th>Mobile 2</th><th class='center'>Select</th></tr></thead>";
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Doctor fields are HTML-encoded before they go into cells and
                            // attributes. data-rate is the literal 100 for every doctor, not a
                            // value read from the doctor. data-showonbill carries the doctor's
                            // IPDShowOnBill flag.
                            str += "<tr><td class='center'>" + (i + 1) + "</td><td class='center'>" + HttpUtility.HtmlEncode(list[i].DoctorCode) + "</td><td>" + HttpUtility.HtmlEncode(list[i].DoctorName) + "</td><td>" + HttpUtility.HtmlEncode(list[i].PrintName) + "</td><td>" + HttpUtility.HtmlEncode(list[i].Phone1) + "</td><td>" + HttpUtility.HtmlEncode(list[i].Phone2) + "</td><td>" + HttpUtility.HtmlEncode(list[i].Mobile1) + "</td><td>" + HttpUtility.HtmlEncode(list[i].Mobile2) + "</td><td><a class='lnkeditlist' data-id='" + list[i].ID + "' data-rate='" + 100 + "' data-text='" + HttpUtility.HtmlEncode(list[i].DoctorName) + "' data-showonbill='" + list[i].IPDShowOnBill + "' href='javascript:void(0);' title='Edit' class='close' data-dismiss='modal'><i style='font-size: large;' class='fa fa-edit'></i></a></td></tr>";
                        }
                    }
                    else
                    {
                        str = "<thead><tr><th>Doctor List</th></tr></thead><tr><td>There is No List</td></tr>";
                    }
                }
                if (tbName == "Room")
                {
                    BLWard objMaster = new BLWard();
                    List<BORoom> list = new List<BORoom>();
                    list = objMaster.GetActiveAvailableRoomList(GlobalProperties.UserLogin.SessionID);
                    if (list != null)
                    {
                        str = "<thead><tr><th style='width:15px' class='center'>Sr.No</th><th>Ward Name</th><th>Room No.</th><th>Rate</th><th class='center'>Select</th></tr></thead>";
                        for (int i = 0; i < list.Count; i++)
                        {
                            // Room rows carry the room's own Rate in data-rate and the room number
                            // as the display text.
                            str += "<tr><td class='center'>" + (i + 1) + "</td><td class='center'>" + list[i].WardName + "</td><td>" + list[i].RoomNo + "</td><td>" + list[i].Rate + "</td><td><a class='lnkeditlist' data-id='" + list[i].RoomId + "' data-rate='" + list[i].Rate + "' data-text='" + list[i].RoomNo + "' href='javascript:void(0);' title='Edit' class='close' data-dismiss='modal'><i style='font-size: large;' class='fa fa-edit'></i></a></td></tr>";
                        }
                    }
                    else
                    {
                        str = "<thead><tr><th>Room List</th></tr></thead><tr><td>There is No List</td></tr>";
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return str;
        }

        [WebMethod]
        public static double GetRate(int ID, string tablename, bool IsShowOnWard, int WardID, int HeadID)
        {
            if (!UserSession.CheckSession())
            {
                return 0.0;
            }
            double rate = 0;
            if (!WardWiseChargeApply)
            {
                if (tablename.ToUpper() == "DOCTOR")
                {
                    rate = Convert.ToDouble(GlobalMethods.GetColumnValue("tbDoctor", "isnull(IPDNormal,0)", "ID=" + ID));
                }
                else if (tablename.ToUpper() == "DIAGNOSTIC")
                {
                    rate = Convert.ToDouble(GlobalMethods.GetColumnValue("tbBooking", "isnull(Amount,0)", "ID=" + ID));
                }
            }
            else if (WardWiseChargeApply)
            {
                if (IsShowOnWard)
                {
                    string amt = GlobalMethods.GetColumnValue("tbWardCharges", "isnull(ChargeAmount,0)", "WardID=" + WardID + " and HeadSettingID=" + HeadID);
                    // An empty lookup result, meaning no ward charge row, becomes 0 instead of a
                    // FormatException.
                    rate = Convert.ToDouble(amt == "" ? "0" : amt);
                }
                else if (tablename.ToUpper() == "DOCTOR")
                {
                    rate = Convert.ToDouble(GlobalMethods.GetColumnValue("tbDoctor", "isnull(IPDNormal,0)", "ID=" + ID));
                }
                else if (tablename.ToUpper() == "ROOM")
                {
                    rate = Convert.ToDouble(GlobalMethods.GetColumnValue("tbRoom", "isnull(Rate,0)", "RoomId=" + ID));
                }
            }
            return rate;
        }

        [WebMethod]
        public static BOResultMsg SavePatientCharges(BOPatientCharges bobj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (bobj.PCID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    objresult.MsgID = 0;
                    objresult.Msg = "You do not have rights to modify this form";
                    return objresult;
                }
                if (bobj.PCID == 0)
                {
                    // Only new charges get these defaults: not accounted or posted, unpaid, IPD
                    // mode, active and manual. On edit, the client's values for these fields pass
                    // through unchanged.
                    bobj.IsAcc = false;
                    bobj.AccID = 0;
                    bobj.IsPost = false;
                    bobj.IsPaymentDone = false;
                    bobj.IsSentToDD = false;
                    bobj.ModeType = "IPD";
                    bobj.IsActive = true;
                    bobj.IsOpening = false;
                    bobj.AutoEntry = false;
                }
                bobj.LoginID = GlobalProperties.UserLogin.UserID;
                BLPatientCharges bl = new BLPatientCharges();
                
                objresult.MsgID = bl.SaveData(bobj);
                // The message is chosen from bobj.PCID as it stands after SaveData returns.
                if (bobj.PCID > 0)
                {
                    objresult.Msg = "Update Successfully";
                }
                else
                {
                    objresult.Msg = "Save Successfully";
                }
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objresult.MsgID = 0;
                objresult.Msg = ex.Message;
                return objresult;
            }
        }

        [WebMethod]
        public static List<BOPatientCharges> GetPatientChargeList(int IPDID, string ViewType)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOPatientCharges> list = new List<BOPatientCharges>();
            try
            {
                BLPatientCharges bl = new BLPatientCharges();
                if (ViewType == "Summary")
                {
                    list = bl.GetObjectListSummary(IPDID, ViewType);
                }
                else {
                    list = bl.GetObjectList(IPDID);
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return list;
        }

        [WebMethod]
        public static BOPatientCharges GetPatientChargeByID(int PCID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOPatientCharges bobj = new BOPatientCharges();
            try
            {
                BLPatientCharges bl = new BLPatientCharges();
                bobj = bl.GetObject(PCID);

                // Takes the form ID as the text after the last '=' in the referrer's query. For
                // "?ID=42" that is "42". If the query has no '=', LastIndexOf gives -1 and the
                // whole query is used, so Convert.ToInt16 throws. A missing referrer throws
                // NullReferenceException. The catch handles both.
                string formID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(formID));
                bobj.CanModify = objAuthority.CanModify;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return bobj;
        }

        [WebMethod]
        public static string DeletePatientCharges(int PCID, int BillID, int IPDID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLPatientCharges bl = new BLPatientCharges();
            try
            {
                if (!UserFormAuthority.OfReferrer().CanDelete)
                    return null;
                bl.Delete(PCID, BillID, IPDID, GlobalProperties.UserLogin.UserID);
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static string GetAmountDetails(int IPDID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLIPDBill bl = new BLIPDBill();

            string json = "";
            try
            {
                DataTable dt = bl.GetAmountDetailsByID(IPDID);
                json = GlobalMethods.DatatableToJSON(dt);
                return json;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                json = "Some Error Occured";
                return json;
            }
        }

        [WebMethod]
        public static BOIPDBill_Receipt_Refund GetRefundReceiptListByID(int IPDID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLIPDBill bl = new BLIPDBill();
            BOIPDBill_Receipt_Refund bobj = new BOIPDBill_Receipt_Refund ();
            try
            {
                bobj = bl.GetRefundReceiptListByID(IPDID);
                return bobj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return bobj;
            }
        }

        [WebMethod]
        public static bool CheckChargesApplied(int IPDID)
        {
            if (!UserSession.CheckSession())
            {
                return false;
            }
            bool hasdata = false;
            try
            {
                string PatientID = GlobalMethods.GetColumnValue("tbPatientCharges", "PCID", " IsDeleted=0 and IPDID=" + IPDID);
                hasdata = (PatientID == "" ? false : true);
                return hasdata;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return hasdata;
            }
        }

        [WebMethod]
        public static BOResultMsg SaveIPDBill(BOIPDBill bobj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                UserFormAuthority objAuthority = UserFormAuthority.OfReferrer();
                if (bobj.BillID == 0 ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    objresult.MsgID = 0;
                    objresult.Msg = "You do not have rights to modify this form";
                    return objresult;
                }

                if (bobj.BillID == 0)
                {
                    // BillDate must be dd/MM/yyyy, or ParseExact throws and the catch returns
                    // MsgID 0 with the exception text. Any non-blank message from BackDateCheck
                    // rejects the bill before anything is changed or saved.
                    string message = GlobalMethods.BackDateCheck("IPDBill", bobj.BillTypeID, DateTime.ParseExact(bobj.BillDate, "dd/MM/yyyy", CultureInfo.InvariantCulture), GlobalProperties.UserLogin.SessionID);
                    if (message.Trim() != "")
                    {
                        objresult.MsgID = 0;
                        objresult.Msg = message;
                        return objresult;
                    }
                }

                if (bobj.BillID == 0)
                {
                    // The department is looked up by code 'IPD'. If none is found, DeptID is 0.
                    string DeptID = GlobalMethods.GetColumnValue("tbDepartment", "DeptID", " DeptCode='IPD'");
                    bobj.DeptID = (DeptID != "" ? Convert.ToInt32(DeptID) : 0);
                    bobj.IsAcc = false;
                    bobj.AccID = 0;
                    bobj.IsPost = false;
                    bobj.IsSentToDD = false;
                    bobj.IsOpening = false;
                    bobj.ShowReceipt = false;
                    bobj.ApprovedAmt = 0;
                    // The session comes from the login, not the client, so new bills always belong
                    // to the current session.
                    bobj.SessionID = GlobalProperties.UserLogin.SessionID;
                    bobj.IsPrint = false;
                    bobj.IsLock = false;
                }
                bobj.LoginID = GlobalProperties.UserLogin.UserID;
                BLIPDBill bl = new BLIPDBill();
                objresult.MsgID = bl.SaveData(bobj);
                if (bobj.BillID > 0)
                {
                    objresult.Msg = "Update Successfully";
                }
                else
                {
                    objresult.Msg = "Save Successfully";
                }
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objresult.MsgID = 0;
                objresult.Msg = ex.Message;
                return objresult;
            }
        }

        [WebMethod]
        public static List<BOIPDBill> GetBillList(string FromDate, string ToDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOIPDBill> list = new List<BOIPDBill>();
            BLIPDBill bl = new BLIPDBill();
            list = bl.GetBillList(FromDate, ToDate, GlobalProperties.UserLogin.SessionID);
            return list;
        }

        [WebMethod]
        public static string GetBillIDByBillNo(string BillNo, string BillDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            string BillID = GlobalMethods.GetColumnValue("tbBill", "BillID", "BillNo='" + (BillNo ?? "").Replace("'", "''") + "' and BillDate='" + DateTime.ParseExact(BillDate, "dd/MM/yyyy", CultureInfo.InvariantCulture) + "'"
                + " and EntryMode='1' and SessionID=" + GlobalProperties.UserLogin.SessionID + " and IsCancel=0");
            return BillID;
        }

        [WebMethod]
        public static BOIPDBillObject GetBillByID(int BillID, string IDName)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOIPDBillObject bobj = new BOIPDBillObject();
            try
            {
                BLIPDBill bl = new BLIPDBill();
                bobj = bl.GetObject(BillID, IDName);

                string formID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objAuthority = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(formID));
                bobj.CanModify = objAuthority.CanModify;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return bobj;
        }

        [WebMethod]
        public static string CancelBill(int BillID, string Remark)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLIPDBill bl = new BLIPDBill();
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                bl.CancelBill(BillID, Remark, GlobalProperties.UserLogin.UserID);
                return "Cancel Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static List<BORoom> GetActiveAvailableRoomsByIPDID(int IPDID, string BindFor)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLPatientCharges bl = new BLPatientCharges();
            BORoom bo = new BORoom();
            bo.RoomId = 0;
            bo.Room_Ward_Rate = "--Select--";
            List<BORoom> list = bl.GetActiveAvailableRoomsByIPDID(IPDID, BindFor, GlobalProperties.UserLogin.SessionID);
            list.Insert(0, bo);
            return list;
        }

        [WebMethod]
        public static BOIPDRoomDetails GetRoomDetailsByIPDID(int IPDID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOIPDRoomDetails bobj = new BOIPDRoomDetails();
            try
            {
                BLPatientCharges bl = new BLPatientCharges();
                bobj = bl.GetRoomDetailsByIPDID(IPDID);
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return bobj;
        }

        [WebMethod]
        public static BOResultMsg SaveRoomCharges(BOIPDRoomDetails bobj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOResultMsg objresult = new BOResultMsg();
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                bobj.LoginID = GlobalProperties.UserLogin.UserID;
                BLPatientCharges bl = new BLPatientCharges();
                objresult.MsgID = bl.UpdateRoomDetails(bobj);
                if (bobj.SaveFor == "NEW")
                {
                    objresult.Msg = "Save Successfully";
                }
                else
                {
                    objresult.Msg = "Update Successfully";
                } 
                return objresult;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                objresult.MsgID = 0;
                objresult.Msg = ex.Message;
                return objresult;
            }
        }

        [WebMethod]
        public static string UndoRoomDetails(int IPDID, int HeadID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            string msg = "";
            try
            {
                if (!UserFormAuthority.OfReferrer().CanModify)
                    return null;
                BLPatientCharges bl = new BLPatientCharges();
                msg = bl.UndoRoomDetails(IPDID, HeadID, GlobalProperties.UserLogin.UserID);
               
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                msg = "0";
            }
            return msg;
        }

        [WebMethod]
        public static List<BOIPDRoomShifting> GetRoomChargesList(int IPDID, int HeadID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOIPDRoomShifting> list = new List<BOIPDRoomShifting>();
            BLPatientCharges bl = new BLPatientCharges();
            list = bl.GetRoomChargesList(IPDID, HeadID);
            return list;
        }

        [WebMethod]
        public static string PrintProvisionalBill(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                HttpContext.Current.Session["dsReportData"] = null;

                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_ProvisionalBill";
                string ParameterIDs = ID.ToString();
                string QueryString = "@FormID=" + FormID + "&@ID=" + ParameterIDs + "&procName=" + procName;
                // ResolveUrl needs the current handler to be a Page. If it is not, the cast throws
                // and the catch returns the exception text.
                string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return url + "?" + QueryString;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }

        [WebMethod]
        public static string PrintBill(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                if (ID <= 0)
                {
                    return "Error";
                }
                HttpContext.Current.Session["dsReportData"] = null;

                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_PatientBill";
                string ParameterIDs = ID.ToString();
                string QueryString = "@FormID=" + FormID + "&@ID=" + ParameterIDs + "&procName=" + procName;
                string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return url + "?" + QueryString;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
    }
}

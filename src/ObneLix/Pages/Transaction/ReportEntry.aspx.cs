/*
 * Backs a test-result entry page whose browser script drives most of the work through the static
 * web methods. Page_Load sets Save, Delete and Print visibility from form rights, shows the
 * validate checkbox by role, fills default dates and the cell-type list, and copies session search
 * values into hidden fields the script reads. The session key "BOTestResultItemList" is the shared
 * state: GetStructure loads the result items into it, SetInsertHelp edits them in place, and Save
 * and checkISOK read them back. DeleteDetail clears that key. PrintReport builds a report URL from
 * the booking id that Save returns.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Linq;

namespace ObneLix.Pages.Transaction
{
    public partial class ReportEntry : PageBase
    {
        /// <summary>
        /// Set from the logged-in user on every request in Page_Load; the static web methods cannot
        /// see it and read the user again themselves.
        /// </summary>
        private int LoginID;
        private BLTestResult oblObj = new BLTestResult();
        private BLWorkload oblWorkload = new BLWorkload();

        #region PROPERTIES
        /// <summary>
        /// Kept in ViewState so it survives postbacks; reads as 0 until something assigns it.
        /// </summary>
        private int ReportID
        {
            get
            {
                if (ViewState["ReportID"] != null)
                {
                    return Convert.ToInt32(ViewState["ReportID"]);
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["ReportID"] = value;
            }
        }
        /// <summary>
        /// Backed by the ViewState key "BookingID" and reads as 0 when that key is absent.
        /// </summary>
        private int ID
        {
            get
            {
                if (ViewState["BookingID"] != null)
                {
                    return Convert.ToInt32(ViewState["BookingID"]);
                }
                else { return 0; }
            }
            set { ViewState["BookingID"] = value; }
        }
        /// <summary>
        /// Filled from Session["TestGroupID"] on the first load; it must be set before
        /// hdfTestGroupID is copied from it in Page_Load.
        /// </summary>
        private int TestGroupID
        {
            get
            {
                if (ViewState["TestGroupID"] != null)
                {
                    return Convert.ToInt32(ViewState["TestGroupID"]);
                }
                else { return 0; }
            }
            set { ViewState["TestGroupID"] = value; }
        }
        /// <summary>
        /// Filled from Session["SrchCentreID"] on the first load and copied into hdfCentreID for
        /// the client script.
        /// </summary>
        private int SrchCentreID
        {
            get
            {
                if (ViewState["SrchCentreID"] != null)
                {
                    return Convert.ToInt32(ViewState["SrchCentreID"]);
                }
                else { return 0; }
            }
            set { ViewState["SrchCentreID"] = value; }
        }
        #endregion

        #region MENU RIGHTS
        /// <summary>
        /// Save needs CanModify when a result row already exists for the booking and CanAdd
        /// otherwise, so the lookup below decides which right applies. Delete, Print and Browse
        /// each map to their own right.
        /// </summary>
        private void validateFormOnLoad(Int16 formid)
        {
            FormID = formid;

            string ReportID = "";
            int bookingID;
            // On the first request Page_Load calls this before hdfBookingID is filled, so the
            // lookup is skipped and the CanAdd branch applies. A value of "0" or non-numeric text
            // also skips it.
            if (int.TryParse(hdfBookingID.Value, out bookingID) && bookingID != 0)
            {
                ReportID = GlobalMethods.GetColumnValue("tbTestResult", "BookingID", " BookingID=" + bookingID.ToString());
            }

            // A non-empty lookup result is read as a stored result for the booking; an empty
            // string means none.
            if (ReportID != "")
            {
                if (!this.FormAuthority.CanModify)
                    btnSave.Visible = false;
                else
                    btnSave.Visible = true;
            }


            else if (!this.FormAuthority.CanAdd)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }
            if (!FormAuthority.CanDelete)
                this.btnDelete.Visible = false;
            else
                this.btnDelete.Visible = true;

            if (!FormAuthority.CanPrint)
                this.btnPrint.Visible = false;
            else
                this.btnPrint.Visible = true;

            // Without browse rights, a startup script closes the window when the page renders.
            if (!FormAuthority.CanBrowse)
                ScriptManager.RegisterStartupScript(this, this.GetType(), "ShowStatus", "javascript:window.close('reportentry.aspx', 'popUpPage', 'width=1327,height=650px,scrollbars=yes,toolbar=no,left=0');", true);
        }
        #endregion  MENU RIGHTS

        protected void Page_Load(object sender, EventArgs e)
        {
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // The query-string "ID" is the form id and must be present and fit in an Int16, or
            // this line throws before any control is set up.
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));

            if (!IsPostBack)
            {
                // The validate checkbox is shown only for role IDs 1, 2 and 3.
                if (Common.GlobalProperties.UserLogin.RoleID == 1 || Common.GlobalProperties.UserLogin.RoleID == 2 || Common.GlobalProperties.UserLogin.RoleID == 3)
                {
                    chkValidate.Visible = true;
                }
                else
                {
                    chkValidate.Visible = false;
                }

                hdfValidateById.Value = "0";
                // Dates are written as dd/MM/yyyy and the time as 24-hour HH:mm, the same formats
                // that GetPatientDetail returns.
                txtResultDate.Text = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                txtSampleDate.Text = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                txtTime.Text = System.DateTime.Now.ToString("HH:mm");

                // The placeholder item with value "0" is inserted at index 0 after DataBind,
                // because binding replaces the list items.
                System.Web.UI.WebControls.ListItem oblItem = new System.Web.UI.WebControls.ListItem();

                oblItem.Text = "--Select--";
                oblItem.Value = "0";

                ddlCellType.DataSource = GlobalMethods.GetComboItemList("CellType");
                ddlCellType.DataTextField = "ComboItem";
                // The value field is the same as the text field, so the selected value equals the
                // displayed text.
                ddlCellType.DataValueField = "ComboItem";
                ddlCellType.DataBind();
                ddlCellType.Items.Insert(0, oblItem);

                // Each session value is copied only when it is present and non-empty; otherwise
                // the property keeps reading 0.
                if (Session["SrchCentreID"] != null && Session["SrchCentreID"].ToString() != "")
                {
                    SrchCentreID = Convert.ToInt32(Session["SrchCentreID"].ToString());
                }
                if (Session["TestGroupID"] != null && Session["TestGroupID"].ToString() != "")
                {
                    TestGroupID = Convert.ToInt32(Session["TestGroupID"].ToString());
                }
                // The hidden fields are filled only when a booking is in session, so without one
                // the client script gets empty values.
                if (Session["BookingID"] != null && Session["BookingID"].ToString() != "")
                {
                    hdfBookingID.Value = Session["BookingID"].ToString();
                    hdfTestGroupID.Value = TestGroupID.ToString();
                    hdfCentreID.Value = SrchCentreID.ToString();
                    hdfFormID.Value = Request.QueryString["ID"].ToString();
                }
            }
        }
        #region WEB METHOD
        /// <summary>
        /// Returns an empty BOBooking when ID is not positive or no row matches, and returns null
        /// if any conversion fails. Remark carries the current date, AgeType the current time and
        /// BookingType the booking time, all as formatted strings.
        /// </summary>
        [WebMethod]
        public static object GetPatientDetail(int ID)
        {
            try
            {
                BLTestResult objDA = new BLTestResult();
                BOBooking BoUser = new BOBooking();

                if (ID > 0)
                {
                    var dt = new DataTable();
                    dt = objDA.GetPatientDetails(ID);

                    if (dt.Rows.Count > 0)
                    {
                        BoUser.Remark = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                        BoUser.AgeType = System.DateTime.Now.ToString("HH:mm");
                        // The value goes through a string and back to a DateTime, so parsing
                        // follows the server's culture settings.
                        BoUser.BookingDate = Convert.ToDateTime(dt.Rows[0]["BookingDate"].ToString()).ToString("dd/MM/yyyy");
                        BoUser.BookingType = Convert.ToDateTime(dt.Rows[0]["BookingTime"].ToString()).ToString("HH:mm");
                        BoUser.RegNo = Convert.ToInt64(dt.Rows[0]["RegNo"].ToString());
                        BoUser.Barcode = Convert.ToInt32(dt.Rows[0]["Barcode"].ToString());
                        BoUser.InfID = dt.Rows[0]["InfID"].ToString();
                        BoUser.RecordNo = dt.Rows[0]["RecordNo"].ToString();
                        BoUser.Patient = dt.Rows[0]["Name"].ToString();
                        BoUser.Doctor = dt.Rows[0]["DoctorName"].ToString();
                        // A DBNull column gives "" from ToString, which is mapped to 0. For
                        // example, an unvalidated booking yields DoctorID 0.
                        BoUser.DoctorID = Convert.ToInt32(dt.Rows[0]["ValidateDocID"].ToString() == "" ? "0" : dt.Rows[0]["ValidateDocID"].ToString());
                        BoUser.ValidateByID = Convert.ToInt32(dt.Rows[0]["ValidateById"].ToString() == "" ? "0" : dt.Rows[0]["ValidateById"].ToString());                     
                    }
                }
                return BoUser;
            }
            catch (Exception)
            {
                return null;
            }
        }
        [WebMethod]
        public static object GetStructure(int ID, int GroupID)
        {
            // The cached list is cleared first, so a failed load leaves no stale items for Save or
            // SetInsertHelp to use.
            System.Web.HttpContext.Current.Session["BOTestResultItemList"] = null;
            BLTestResult objDA = new BLTestResult();
            BOTestResultItemList BoUser = new BOTestResultItemList();
            BoUser = objDA.GetTestResultItemList(ID, GroupID);
            // The same object returned to the client stays in session, and later calls change and
            // save that instance.
            System.Web.HttpContext.Current.Session["BOTestResultItemList"] = BoUser;
            return BoUser;
        }
        [WebMethod]
        public static BOTestHelpList GetHelpList(int TestID, int ItemID)
        {
            BLTestHelp objDA = new BLTestHelp();
            return objDA.GetObjectList(TestID, ItemID);
        }
        /// <summary>
        /// Errors are logged, and the empty list is returned in place of an exception.
        /// </summary>
        [WebMethod]
        public static BOMasterDetailList GetHelpTest()
        {
            BOMasterDetailList BoUser = new BOMasterDetailList();
            try
            {
                BoUser =   GlobalMethods.GetMasterDetailList("Chief Complaint");
                return BoUser;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return BoUser;
            }
        }
        /// <summary>
        /// Steps run in this order: a rights check, then ValidateMaster, then SaveData, then
        /// ValidateBooking with the id SaveData returns. The booking comes from the first cached
        /// item. An empty or missing list throws, and the catch turns that into a message with
        /// MsgID 0.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Save(
            string infID,
            string sDate,
            string rDocID,
            string rDate,
            string rTime,
            string IsValid)
        {
            var objDA = new BLTestResult();
            BOTestResultItemList BoUserItemList = (BOTestResultItemList)System.Web.HttpContext.Current.Session["BOTestResultItemList"];
            var oblWorkload = new BLWorkload();
            var BoResultMSG = new BOResultMsg();

            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                // With no stored result for the booking, the user needs CanAdd; with an existing
                // one, the user needs CanModify. The rights come from
                // UserFormAuthority.OfReferrer.
                if (GlobalMethods.GetColumnValue("tbTestResult", "BookingID", " BookingID=" + BoUserItemList[0].BookingID) == "" ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    BoResultMSG.MsgID = 0;
                    BoResultMSG.Msg = "You do not have rights to modify this form";
                    return BoResultMSG;
                }
                BoResultMSG = ValidateMaster(BoUserItemList[0].BookingID);

                // ValidateMaster leaves Msg null when every check passes, so a null Msg means the
                // data is ready to save.
                if (BoResultMSG.Msg == null)
                {
                    var boResultMSG = new BOResultMsg();
                    boResultMSG.MsgID = 0;

                    int LoginID = Common.GlobalProperties.UserLogin.UserID;
                    int TestGroupID = 0;
                    if (System.Web.HttpContext.Current.Session["TestGroupID"] != null)
                    {
                        TestGroupID = Convert.ToInt32(System.Web.HttpContext.Current.Session["TestGroupID"].ToString());
                    }

                    var returnObj = new BOTestResultItemList();
                    // This is the same session object as BoUserItemList, so the doctor id set
                    // below is also part of what is cached.
                    returnObj = (BOTestResultItemList)System.Web.HttpContext.Current.Session["BOTestResultItemList"];
                    int rptDocID;
                    int.TryParse(rDocID, out rptDocID);
                    // The report doctor id is stamped on every item only when rDocID parses to a
                    // positive number; empty or non-numeric input leaves the items unchanged.
                    if (rptDocID > 0)
                        returnObj.ForEach(k => k.ValidateDocID = rptDocID);

                    int ReturnVal = objDA.SaveData(returnObj, rDate, rTime, LoginID, TestGroupID);

                    // IsValid "0" passes 0 to ValidateBooking in place of the user id. For
                    // example, user 15 with IsValid "1" gives Msg "15" and MsgID equal to the
                    // saved id, while IsValid "0" gives Msg "0" and MsgID 0.
                    int ValidateLoginID = LoginID;
                    if (IsValid == "0")
                        ValidateLoginID = 0;

                    oblWorkload.ValidateBooking(ReturnVal, ValidateLoginID);

                    boResultMSG.Msg = ValidateLoginID.ToString();

                    if (IsValid != "0")
                    {
                        boResultMSG.Msg = ValidateLoginID.ToString();
                        boResultMSG.MsgID = ReturnVal;
                    }

                    return boResultMSG;
                }
                else
                {
                    return BoResultMSG;
                }

            }
            catch (Exception ex)
            {
                BoResultMSG.MsgID = 0;
                BoResultMSG.Msg = ex.Message;
                return BoResultMSG;
            }
        }
        /// <summary>
        /// Checks in order: a positive booking id, then at least one item marked IsOk. The first
        /// failure returns its message with MsgID 0.
        /// </summary>
        private static BOResultMsg ValidateMaster(int ID)
        {
            BOResultMsg BoResultMSG = new BOResultMsg();

            if (ID <= 0)
            {
                BoResultMSG.MsgID = 0;
                BoResultMSG.Msg = "Enter Patient Name!";
                return BoResultMSG;
            }

            if (!checkISOK())
            {
                BoResultMSG.MsgID = 0;
                BoResultMSG.Msg = "Please Fill atleast one Test Result !";
                return BoResultMSG;
            }
            return BoResultMSG;
        }
        private static bool checkISOK()
        {
            BOTestResultItemList valList = new BOTestResultItemList();
            valList = (BOTestResultItemList)System.Web.HttpContext.Current.Session["BOTestResultItemList"];
            // IsOk is set to 1 by SetInsertHelp. A null session list makes Where throw, and Save's
            // catch reports that exception message.
            BOTestResultItem successObject = valList.Where(e => e.IsOk == 1).FirstOrDefault();
            if (successObject != null)
                return true;
            else
                return false;
        }      
        [WebMethod]
        public static BOResultMsg PrintReport(int ID, int vID=0, string formID="",string TestGroupID="")
        {
            BOResultMsg BoResultMSG = new BOResultMsg();

            if (ID <= 0)
            {
                return null;
            }

            if (vID > 0)
            {
                string reportType = "wr";
                // Clearing the cached report data makes the report page query fresh data and not
                // reuse an earlier dataset.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                string paraCaption = "@FormID=" + formID + ""
                    + "&@ID=" + ID.ToString() + ""
                    + "&@TestGroupID=" + TestGroupID + ""
                    + "&@Type=" + reportType + ""
                    + "&procName=" + "usp_REPORT_TestResult";

                // The path is resolved against the page handling the current request, so the
                // client gets a URL it can open directly.
                string ReportPath = ((System.Web.UI.Page)System.Web.HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");

                BoResultMSG.MsgID = ID;
                BoResultMSG.Msg = ReportPath + "?" + paraCaption;

                return BoResultMSG;
            }
            else
            {
                BoResultMSG.MsgID = 0;
                BoResultMSG.Msg = "Report is not valid for Print !";
                return BoResultMSG;
            }
        }
        /// <summary>
        /// Returns null for an id that does not parse to a positive number, for a user without
        /// CanDelete, or when the delete throws. The acting user comes from the session login. A
        /// non-numeric TestGroupID is passed as 0.
        /// </summary>
        [WebMethod]
        public static object DeleteDetail(string ID, string TestGroupID, string LoginID)
        {
            BLTestResult objDA = new BLTestResult();
            BOResultMsg BoUser = new BOResultMsg();
            int rID;
            int.TryParse(ID, out rID);
            if (rID <= 0)
                return null;

            int tgID;
            int.TryParse(TestGroupID, out tgID);

            int uID = Common.GlobalProperties.UserLogin.UserID;
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanDelete)
                    return null;
                objDA.Delete(rID, tgID, uID);
                // The cached items are dropped after deleting, so a later Save cannot write back
                // the deleted results.
                System.Web.HttpContext.Current.Session["BOTestResultItemList"] = null;
                BoUser.MsgID = 1;
                BoUser.Msg = "Delete Successfully";
                return BoUser;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Updates the cached items that match both testid and itemid according to typee. "Insert"
        /// and "Comment" store a placeholder marker with the rich text. "Help" stores either the
        /// plain help text or a "{Help}" marker, depending on whether the rich text has real
        /// content. Any other typee changes no field except IsOk.
        /// </summary>
        [WebMethod]
        public static object SetInsertHelp(int testid, int itemid, string isfulllength, string typee, string helptext, string helprtf)
        {
            // Any value other than "1" is normalised to "0" before it is converted to Int16.
            isfulllength = isfulllength == "1" ? "1" : "0";
            BOTestResultItemList valList = new BOTestResultItemList();
            valList = (BOTestResultItemList)System.Web.HttpContext.Current.Session["BOTestResultItemList"];
            if (valList != null)
            {
                if (typee == "Insert")
                {
                    valList.Where(e => e.TestID == testid && e.ItemID == itemid)
                        .ToList()
                        .ForEach(l =>
                        {
                            l.DefaultResult = "{Insert}";
                            l.DefaultResultRtf = helprtf;
                            l.IsFullLength = Convert.ToInt16(isfulllength);
                            l.IsFill = 1;
                        });
                }
                else if (typee == "Help")
                {
                    string Plaintextrtf = helprtf;
                    // HTML is detected by a case-insensitive "<html>" prefix on the first six
                    // characters; only then is the body extracted.
                    if (Plaintextrtf.Trim() != "" && Plaintextrtf.Length >= 6 && Plaintextrtf.Substring(0, 6).ToUpper() == "<HTML>")
                    {
                        // Removes literal backslash-r-n-t sequences, then keeps the text between
                        // "<body>" and "</body>" so the emptiness check below sees only the body
                        // content.
                        Plaintextrtf = helprtf.Replace("\\r\\n\\t\\", "").Replace("\\r\\n\\t", "").Trim().Substring(helprtf.IndexOf("<body>") + 6);
                        Plaintextrtf = Plaintextrtf.Substring(0, Plaintextrtf.IndexOf("</body>"));
                    }
                    // For example, "<html><body></body></html>" has an empty body, so the plain
                    // helptext is stored as the result together with the rich text.
                    if (Plaintextrtf.Replace("\\r\\n\\t\\", "").Replace("\\r\\n\\t", "").Trim() == "")
                    {
                        valList.Where(e => e.TestID == testid && e.ItemID == itemid)
                        .ToList()
                        .ForEach(l =>
                        {
                            l.DefaultResult = helptext;
                            l.DefaultResultRtf = helprtf;
                            l.IsFullLength = Convert.ToInt16(isfulllength);
                            l.IsFill = 1;

                        });
                    }
                    else
                    {
                        // Non-blank rich content gets the "{Help}" marker, and the rich text
                        // itself holds the result.
                        if (helprtf != "")
                        {
                            valList.Where(e => e.TestID == testid && e.ItemID == itemid)
                            .ToList()
                            .ForEach(l =>
                            {
                                l.DefaultResult = "{Help}";
                                l.DefaultResultRtf = helprtf;
                                l.IsFullLength = Convert.ToInt16(isfulllength);
                                l.IsFill = 1;

                            });
                        }
                    }
                }
                else if (typee == "Comment")
                {
                    valList.Where(e => e.TestID == testid && e.ItemID == itemid)
                        .ToList()
                        .ForEach(l =>
                        {
                            l.DefaultResult = "{Comment}";
                            l.DefaultResultRtf = helprtf;
                            l.IsFullLength = Convert.ToInt16(isfulllength);
                            l.IsFill = 1;
                        });
                }

                // Every item of the test is marked IsOk, whatever the itemid or typee, and this is
                // what lets checkISOK pass during Save.
                valList.Where(e => e.TestID == testid)
                .ToList()
                .ForEach(l =>
                {
                    l.IsOk = 1;
                });
            }
            // The list is written back even when it was null, so the session and the returned
            // value stay the same object.
            System.Web.HttpContext.Current.Session["BOTestResultItemList"] = valList;
            return valList;
        }
        #endregion
    }
}

/*
 * Backs a lab test result entry page. Page_Load sets button visibility from the user's form rights
 * and copies the booking, test group and centre ids from session into hidden fields; every other
 * action is a static WebMethod called from the browser. The editable result grid lives in the
 * session key "BOTestResultItemList". GetStructure loads it, FillResult, SetInsertHelp and the
 * cell and bio importers change items in it, Save writes it through BLTestResult, and DeleteDetail
 * clears it. GetStructure must therefore run before any method that reads that key. FillResult
 * chains formula evaluation, normal range flagging, number formatting and alarm messages through
 * the private helpers below it.
 */
using System;
using System.Web;
using System.Data;
using System.Linq;
using System.Web.UI;
using Common;
using Masters;
using System.Web.Services;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Masters.BusinessLogic;
using Masters.BusinessObjects;

namespace ObneLix.Pages.Transaction
{
    /// <summary>
    /// FormID is not declared in this class and is inherited; validateFormOnLoad assigns it before
    /// it reads FormAuthority.
    /// </summary>
    public class TestResult : PageBase
    {
        Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();
        Masters.BusinessLogic.BLWorkload oblWorkload = new BLWorkload();
        /// <summary>
        /// Filled from the logged-in user at the start of every request in Page_Load.
        /// </summary>
        int LoginID;

        protected HtmlLink Link1;
        protected HtmlGenericControl Div1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected HiddenField hdfCentreID;
        protected HiddenField hdfBookingID;
        protected HiddenField hdfLoginID;
        protected HiddenField hdfFormID;
        protected HiddenField hdfValidateById;
        protected HiddenField hdfTestGroupID;
        protected TextBox txtResultDate;
        protected TextBox txtTime;
        protected TextBox txtBookingDate;
        protected TextBox txtBookingTime;
        protected TextBox txtRegNo;
        protected TextBox txtCentreNo;
        protected TextBox txtRecordNo;
        protected TextBox txtPatientName;
        protected TextBox txtDoctor;
        protected DropDownList ddlCellType;
        protected TextBox txtInfID;
        protected TextBox txtSampleDate;
        protected CheckBox chkCaptured;
        protected CheckBox chkPOPUP;
        protected Button btnGetCellData;
        protected Button btnGetBioData;
        protected CheckBox chkValidate;
        protected CheckBox chksms;
        protected Button btnSave;
        protected Button btnPrint;
        protected Button btnDelete;
        protected HtmlInputButton btnExit;
        protected HiddenField hdfTestIDPop;
        protected HiddenField hdfItemIDPop;
        protected HiddenField hdfTypeePop;
        protected TextBox txtTestHelp;
        protected CheckBox chkIsFullLength;
        protected TextBox txtHelpInsert;
        protected HiddenField hdfTypee;
        protected HiddenField hdfInfIDD;
        protected TextBox txtInfIDD;

        /// <summary>
        /// Kept in ViewState so it survives postbacks; it reads as 0 until something assigns it.
        /// </summary>
        private int ReportID
        {
            get
            {
                if (ViewState["ReportID"] == null)
                    return Convert.ToInt32(0);
                else
                    return Convert.ToInt32(ViewState["ReportID"]);
            }
            set { ViewState["ReportID"] = value; }
        }
        /// <summary>
        /// Stored under the ViewState key "BookingID" rather than "ID"; it reads as 0 when absent.
        /// </summary>
        private int ID
        {
            get
            {
                if (ViewState["BookingID"] == null)
                    return Convert.ToInt32(0);
                else
                    return Convert.ToInt32(ViewState["BookingID"]);
            }
            set { ViewState["BookingID"] = value; }
        }

        /// <summary>
        /// Seeded from Session["TestGroupID"] on the first request only, then carried in ViewState.
        /// It stays 0 when the session value is missing or empty.
        /// </summary>
        private int TestGroupID
        {
            get
            {
                if (ViewState["TestGroupID"] == null)
                    return Convert.ToInt32(0);
                else
                    return Convert.ToInt32(ViewState["TestGroupID"]);
            }
            set { ViewState["TestGroupID"] = value; }
        }

        /// <summary>
        /// Seeded from Session["SrchCentreID"] on the first request and copied into hdfCentreID; it
        /// defaults to 0.
        /// </summary>
        private int SrchCentreID
        {
            get
            {
                if (ViewState["SrchCentreID"] == null)
                    return Convert.ToInt32(0);
                else
                    return Convert.ToInt32(ViewState["SrchCentreID"]);
            }
            set { ViewState["SrchCentreID"] = value; }
        }

        /// <summary>
        /// Picks which action buttons are shown. Save depends on whether a tbTestResult row already
        /// exists for the booking: with a row the user needs modify rights, without one add rights.
        /// Page_Load calls this before it copies the session booking into hdfBookingID. On the
        /// first request the lookup therefore uses whatever value the field already holds; on
        /// postbacks it uses the posted value.
        /// </summary>
        void validateFormOnLoad(short formid)
        {

           FormID = formid;

            string Result = "";
            int bookingID;
            // "0" and non-numeric values skip the lookup, which leaves Result empty so that add
            // rights decide Save's visibility. Only the parsed integer is placed in the where
            // clause.
            if (hdfBookingID.Value != "0" && int.TryParse(hdfBookingID.Value, out bookingID))
            {
                // An empty string from GetColumnValue is read as no saved result for this booking.
                Result = Common.GlobalMethods.GetColumnValue("tbTestResult", "BookingID", " BookingID=" + bookingID);
            }

            if (Result != "")
            {
                if (!FormAuthority.CanModify)
                {
                    btnSave.Visible = false;
                }
                else
                {
                    btnSave.Visible = true;
                }
            }

            else if (!FormAuthority.CanAdd)
            {
                btnSave.Visible = false;
            }
            else
            {
                btnSave.Visible = true;
            }
            // Delete and Print visibility follow their own rights alone, whether or not a result
            // exists.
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
            // Without browse rights a startup script that closes the window is registered; the
            // rest of Page_Load still runs on the server.
            if (!FormAuthority.CanBrowse)
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "ShowStatus", "javascript:window.close('TestResultt.aspx', 'popUpPage', 'width=1327,height=650px,scrollbars=yes,toolbar=no,left=0');", true);
            }
        }


        /// <summary>
        /// The ID query value is required on every request, postbacks included. A missing value
        /// makes ToString throw, and a value outside the 16-bit range or not numeric makes
        /// Convert.ToInt16 throw. The same value is later copied into hdfFormID.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            validateFormOnLoad(Convert.ToInt16(Request.QueryString["ID"].ToString()));

            // Runs only on the first request; on postbacks the controls and the ViewState
            // properties keep their earlier values.
            if (!IsPostBack)
            {
                // Only these three role ids see the validate checkbox.
                if (Common.GlobalProperties.UserLogin.RoleID == 1 || Common.GlobalProperties.UserLogin.RoleID == 2 || Common.GlobalProperties.UserLogin.RoleID == 3)
                {
                    chkValidate.Visible = true;
                }
                else
                {
                    chkValidate.Visible = false;
                }

                hdfValidateById.Value = "0";
                // Dates are shown as dd/MM/yyyy and the time as HH:mm, the same formats that
                // GetPatientDetail returns and nextbooking parses.
                txtResultDate.Text = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                txtSampleDate.Text = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                txtTime.Text = System.DateTime.Now.ToString("HH:mm");
                ListItem SelectedItem = new ListItem();
                SelectedItem.Text = "--Select--";
                SelectedItem.Value = "0";

                // Both text and value come from the ComboItem column, so the selected value is the
                // visible cell type name itself.
                ddlCellType.DataSource = Common.GlobalMethods.GetComboItemList("CellType");
                ddlCellType.DataTextField = "ComboItem";
                ddlCellType.DataValueField = "ComboItem";
                ddlCellType.DataBind();
                // Inserted after DataBind so binding does not wipe it, which puts a "--Select--"
                // entry with value "0" at the top of the list.
                ddlCellType.Items.Insert(0, SelectedItem);

                if (Session["SrchCentreID"] != null && Session["SrchCentreID"].ToString() != "")
                {
                    SrchCentreID = Convert.ToInt32(Session["SrchCentreID"].ToString());
                }

                if (Session["TestGroupID"] != null && Session["TestGroupID"].ToString() != "")
                {
                    TestGroupID = Convert.ToInt32(Session["TestGroupID"].ToString());
                }

                // The hidden fields are filled only when a booking id is in session. Otherwise
                // they keep their markup values and hdfFormID is not set from the query string.
                if (Session["BookingID"] != null && Session["BookingID"].ToString() != "")
                {
                    hdfBookingID.Value = Session["BookingID"].ToString();
                    hdfTestGroupID.Value = TestGroupID.ToString();
                    hdfCentreID.Value = SrchCentreID.ToString();
                    hdfFormID.Value = Request.QueryString["ID"].ToString();
                    
                }
            }
        }

        


        /// <summary>
        /// Returns a BOBooking used as a carrier for header fields: Remark holds today's date,
        /// AgeType the current time, BookingType the booking time and DoctorID the ValidateDocID
        /// column. Only the first row is read. A non-positive ID or an empty table gives an empty
        /// BOBooking. Any conversion failure, such as a blank RegNo or Barcode, lands in the catch
        /// and returns null.
        /// </summary>
        [WebMethod]
        public static object GetPatientDetail(int ID)
        {
            try
            {
                Masters.BusinessLogic.BLTestResult oblPatientDetail = new Masters.BusinessLogic.BLTestResult();
                Masters.BusinessObjects.BOBooking oboj = new Masters.BusinessObjects.BOBooking();

                if (ID > 0)
                {
                    
                    DataTable dt = new DataTable();
                    dt = oblPatientDetail.GetPatientDetails(ID);
                    if (dt.Rows.Count > 0)
                    {
                        oboj.Remark = System.DateTime.Now.Date.ToString("dd/MM/yyyy");
                        oboj.AgeType = System.DateTime.Now.ToString("HH:mm");
                        oboj.BookingDate = Convert.ToDateTime(dt.Rows[0]["BookingDate"].ToString()).ToString("dd/MM/yyyy");
                        oboj.BookingType = Convert.ToDateTime(dt.Rows[0]["BookingTime"].ToString()).ToString("HH:mm");
                        oboj.RegNo = Convert.ToInt64(dt.Rows[0]["RegNo"].ToString());
                        oboj.Barcode = Convert.ToInt32(dt.Rows[0]["Barcode"].ToString());
                        oboj.InfID = dt.Rows[0]["InfID"].ToString();
                        oboj.RecordNo = dt.Rows[0]["RecordNo"].ToString();
                        oboj.Patient = dt.Rows[0]["Name"].ToString();
                        oboj.Doctor = dt.Rows[0]["DoctorName"].ToString();
                        oboj.DoctorID = Convert.ToInt32(dt.Rows[0]["ValidateDocID"].ToString());
                        int ValidateByID = 0;
                        // A blank ValidateById is mapped to "0" before conversion, so this is the
                        // one numeric column here that tolerates an empty value.
                        ValidateByID = Convert.ToInt32(dt.Rows[0]["ValidateById"].ToString() == "" ? "0" : dt.Rows[0]["ValidateById"].ToString());
                        oboj.ValidateByID = ValidateByID;
                    }
                }
                return oboj;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Drops any list left from an earlier booking, then stores the structure for booking ID
        /// and group GroupID in session and returns the same object. The later WebMethods read and
        /// change this stored list.
        /// </summary>
        [WebMethod]
        public static object GetStructure(int ID, int GroupID)
        {
            HttpContext.Current.Session["BOTestResultItemList"] = null;
            BLTestResult obl = new BLTestResult();
            BOTestResultItemList obj = new BOTestResultItemList();
            obj = obl.GetTestResultItemList(ID, GroupID);
            HttpContext.Current.Session["BOTestResultItemList"] = obj;
            return obj;
        }

        /// <summary>
        /// Applies one edited value to item index of the session list. A non-empty chk only updates
        /// recheck fields and returns at once. Otherwise a formula on the item replaces the entered
        /// result. Next come the flag, display format and alarm message. The item and its test or
        /// profile siblings are then marked IsOk, and the list is stored back. The reply is the
        /// list, a message string when one was produced, or a fixed prompt when no structure is
        /// loaded.
        /// </summary>
        [WebMethod]
        public static object FillResult(int index, string result, string NormalRange, string FormatResult, string chk, short IsRecheck, string Recheck)
        {
            
            new BLTestResult();
            string ErrMsg;
            string Formula;
            string TempColValue;
            string FormulaStr;
            double TempResult;
            int i;
            int j;
            int k;
            bool cntr;
            string strValueToSend;
            double resValue;
            string checkR;
            decimal d;
            bool f;
            string formatRes;
            
            BOTestResultItemList obobj = new BOTestResultItemList();
            obobj = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
            ErrMsg = "";
            if (obobj != null)
            {
                // "ichk" stores IsRecheck and "rchk" stores Recheck, while any other non-empty
                // value only sets IsFill. None of these paths touch DefaultResult, the flag or
                // IsOk.
                if (chk != "")
                {
                    if (chk == "ichk")
                        obobj[index].IsRecheck = IsRecheck;
                    if (chk == "rchk")
                        obobj[index].Recheck = Recheck;

                    obobj[index].IsFill = 1;
                    return obobj;                 
                }

                // A formula is handled in one of three ways: parenthesised groups, an "X=Y"
                // comparison, or a plain expression. The loop body runs once to the break, except
                // in the parenthesis branch while more than one group remains.
                if (obobj[index].Formula.ToString() != "")
                {
                    Formula = obobj[index].Formula.ToString();
                    TempColValue = "";
                    TempResult = 0;
                    FormulaStr = Formula;
                    cntr = true;
                    while (true)
                    {
                        // Groups are resolved innermost first, since j is the first ")" and k the
                        // last "(" before it. Example: in "(A+B)*(C)" there are two groups, so
                        // "A+B" is evaluated, say to 7, giving "7*(C)". That string has one group
                        // left, so its brackets are removed and "7*C" is evaluated left to right.
                        if (FormulaStr.Contains("("))
                        {
                            // Splitting on "(" yields one more part than there are "(" characters,
                            // so i is the count of open parentheses. Once cntr turns false it is
                            // never set back to true.
                            i = FormulaStr.Split('(').Length - 1;
                            if (i == 1)
                                cntr = false;

                            j = FormulaStr.IndexOf(')');
                            k = FormulaStr.LastIndexOf('(', j);
                            TempColValue = FormulaStr.Substring(k + 1, j - k - 1);

                            if (cntr)
                            {
                                strValueToSend = GetFormulaResult(result, TempColValue, obobj, index).Replace("*", "");
                                resValue = Convert.ToDouble(strValueToSend);
                                FormulaStr = FormulaStr.Replace("(" + TempColValue + ")", resValue.ToString());
                                // TempResult sums the group values and serves only as the fallback
                                // text for the final evaluation. That fallback is returned only
                                // when the flattened string contains no operator.
                                TempResult = TempResult + resValue;
                                continue;
                            }
                            // With a single group left, removing both brackets leaves a flat
                            // expression, which GetFormulaResult evaluates strictly left to right.
                            FormulaStr = FormulaStr.Replace("(", "");
                            FormulaStr = FormulaStr.Replace(")", "");
                            result = GetFormulaResult(TempResult.ToString(), FormulaStr, obobj, index);
                        }
                        else if (FormulaStr.Contains("="))
                        {
                            int intequal = FormulaStr.IndexOf('=');
                            TempColValue = FormulaStr.Substring(0, intequal);
                            string resultB = GetFormulaResult(result, TempColValue, obobj, index);
                            TempColValue = FormulaStr.Replace(TempColValue + "=", "");

                            if (resultB.ToString().ToUpper() == TempColValue.ToString().ToUpper())
                                result = "";
                            else
                            {
                                string tempNote = "";
                                if (Convert.ToDouble(resultB.ToString()) > Convert.ToDouble(TempColValue.ToString()))
                                    tempNote = "Your Input " + resultB + " > 100";
                                else
                                    tempNote = "Your Input " + resultB + " < 100";
                                result = "@";
                                ErrMsg = tempNote;
                            }
                        }
                        else
                        {
                            // A formula with no operator, or one only a single character long,
                            // returns the entered result unchanged, because GetFormulaResult hands
                            // back its text argument when nothing was computed.
                            result = GetFormulaResult(result, FormulaStr, obobj, index);
                        }
                        break;
                    }
                }

                // The flag is worked out on the raw computed value, before display formatting
                // rounds it.
                obobj[index].Flag = CheckNormalRange(result, NormalRange);
                // Numeric results are formatted with FormatResult as a custom numeric format,
                // which defaults to "0". Example: "12.346" with "0.00" becomes "12.35", and "7.6"
                // with an empty format becomes "8". Text results are left as entered.
                if (!String.IsNullOrEmpty(result.Trim()))
                {
                    if (decimal.TryParse(result, out d))
                    {
                        formatRes = FormatResult;
                        if (formatRes == "")
                            formatRes = "0";

                        double _num;
                        f = double.TryParse(result, out _num);
                        if (f)
                            result = String.Format("{0:" + formatRes + "}", _num);
                    }
                }


                // The alarm check runs on the formatted value. The first two characters of the
                // code from CheckAlarmRange choose the message. For "L-", "G-" and "U-" the limit
                // after the dash is quoted; for "LR" and "GR" the whole alarm range text is quoted
                // instead.
                if (obobj[index].AlarmRange.Trim() != "")
                {

                    checkR = "";

                    checkR = CheckAlarmRange(result, obobj[index].AlarmRange.Trim().ToUpper());

                    // A code shorter than two characters, including the empty string returned for
                    // a value inside the range, clears the message.
                    if (checkR.Trim().Length > 1)
                    {
                        if (checkR.Substring(0, 2) == "L-")
                            checkR = "Result exceeding your Lower Range " + checkR.Substring(2);
                        else if (checkR.Substring(0, 2) == "G-")
                            checkR = "Result exceeding your Lower Range " + checkR.Substring(2);
                        else if (checkR.Substring(0, 2) == "LR")
                            checkR = "Result exceeding your Lower Range " + obobj[index].AlarmRange.Trim();
                        else if (checkR.Substring(0, 2) == "GR")
                            checkR = "Result exceeding your Upper Range " + obobj[index].AlarmRange.Trim();
                        else if (checkR.Substring(0, 2) == "U-")
                            checkR = "Result exceeding your Upto Range " + checkR.Substring(2);
                        else
                            checkR = "";
                    }
                    else
                        checkR = "";

                    // Whenever an alarm range exists this replaces any message from the "="
                    // comparison, even with an empty string.
                    ErrMsg = checkR;
                }

                // IsOk is set on the edited item even when its result is blank, while IsFill
                // follows only a non-blank result.
                obobj[index].DefaultResult = result;
                obobj[index].IsOk = 1;
                
                if (result.Trim() != "")
                    obobj[index].IsFill = 1;

                // The placeholders that SetInsertHelp writes keep the item's full-length setting,
                // while any other result resets IsFullLength to 0. In both cases every item
                // sharing the edited item's ProfileID, or its TestID when it has no profile, is
                // marked IsOk. That marking is what checkISOK looks for before a save.
                if (obobj[index].DefaultResult == "{Comment}" || obobj[index].DefaultResult == "{Help}" || obobj[index].DefaultResult == "{Insert}")
                {
                    if (obobj[index].ProfileID > 0)
                        obobj.Where(ll => (ll.ProfileID == obobj[index].ProfileID)).ToList().ForEach(l => { l.IsOk = 1; });
                    else
                        obobj.Where(ll => ll.TestID == obobj[index].TestID).ToList().ForEach(l => { l.IsOk = 1; });
                    obobj[index].IsFullLength = Convert.ToInt16(obobj[index].IsFullLength);
                }
                else
                {
                    obobj[index].IsFullLength = 0;
                    if (obobj[index].ProfileID > 0)
                        obobj.Where(ll => (ll.ProfileID == obobj[index].ProfileID)).ToList().ForEach(l => { l.IsOk = 1; });
                    else
                        obobj.Where(ll => ll.TestID == obobj[index].TestID).ToList().ForEach(l => { l.IsOk = 1; });
                }

                // The final result is written again and the list is stored back under the session
                // key, so later WebMethods see this edit.
                obobj[index].DefaultResult = result;
                HttpContext.Current.Session["BOTestResultItemList"] = obobj;

                // A message string replaces the list in the reply, but the updated list is already
                // stored in session.
                if (ErrMsg != "")
                {
                    return ErrMsg;
                }
                return obobj;
            }

            // Reached when no structure is in session, because GetStructure has not run or
            // DeleteDetail cleared it.
            return "Please Select Valid Result Structure!!!";
        }


        /// <summary>
        /// Evaluates a flat expression of the single-character operators + - * / ^ strictly left to
        /// right, with no precedence. Each operand token is resolved by GetColvalue and then
        /// combined by Applyopration. The text argument is returned untouched when the formula is
        /// empty, one character long, or has no operator. Example: "A+B/2" with A at 4 and B at 6
        /// gives (4+6)/2 = 5, not 4+3.
        /// </summary>
        private static string GetFormulaResult(string txt, string Formula, BOTestResultItemList dt, int indx)
        {
            BOTestResultItemList rDt = new BOTestResultItemList();
            string strColValue;
            string strValue = "";
            // strArthop holds the operator waiting for the next operand. Starting it at "+" makes
            // the first operand add onto a running total of 0.
            string strArthop = "+";
            rDt = dt;

            if (rDt != null)
            {
                if (Formula != "")
                {
                    string arthop;
                    string strFormula = Formula.ToString();
                    string strcolvalue = "";
                    double formulaValue = 0;
                    bool noop = false;
                    bool cval = false;
                    int i = 0;
                    if (!String.IsNullOrEmpty(strFormula) && strFormula.Length > 1)
                    {
                        strValue = "";
                        int spos = 0;
                        strArthop = "+";
                        string Strres = strFormula;
                        // A "-" at position 0 is kept as the sign of the first operand. While
                        // isMinus is set, digit characters are appended and bypass the switch; the
                        // first non-digit clears the flag.
                        bool isMinus = false;
                        for (i = 0; i <= Strres.Length - 1; i++)
                        {
                            int j = i + 1;
                            strColValue = Strres.Substring(i, 1);
                            if (i == 0 && strColValue.ToString() == "-")
                            {
                                strValue = strValue + strColValue;
                                isMinus = true;
                            }
                            else
                            {
                                decimal clc;
                                if (isMinus)
                                {
                                    if (!decimal.TryParse(strColValue.ToString(), out clc))
                                        isMinus = false;
                                    else
                                    {
                                        strValue = strValue + strColValue;
                                        continue;
                                    }
                                }
                                // On an operator, the pending token is resolved and folded into
                                // the running total with the previous operator. The new operator
                                // then becomes the pending one, and spos moves just past it.
                                switch (strColValue)
                                {
                                    case "+":
                                        spos = i + 1;
                                        arthop = "+";
                                        strcolvalue = GetColvalue(strValue, rDt, indx);
                                        formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                                        strArthop = arthop;
                                        arthop = "";
                                        cval = true;
                                        break;
                                    case "-":
                                        spos = i + 1;
                                        arthop = "-";
                                        strcolvalue = GetColvalue(strValue, rDt, indx);
                                        formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                                        strArthop = arthop;
                                        arthop = "";
                                        cval = true;
                                        break;
                                    case "*":
                                        spos = i + 1;
                                        arthop = "*";
                                        strcolvalue = GetColvalue(strValue, rDt, indx);
                                        formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                                        strArthop = arthop;
                                        arthop = "";
                                        cval = true;
                                        break;
                                    case "/":
                                        spos = i + 1;
                                        arthop = "/";
                                        strcolvalue = GetColvalue(strValue, rDt, indx);
                                        formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                                        strArthop = arthop;
                                        arthop = "";
                                        cval = true;
                                        break;
                                    case "^":
                                        spos = i + 1;
                                        arthop = "^";
                                        strcolvalue = GetColvalue(strValue, rDt, indx);
                                        formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                                        strArthop = arthop;
                                        arthop = "";
                                        cval = true;
                                        break;
                                    default:
                                        // Any other character stretches the current token from
                                        // just after the last operator up to this character. That
                                        // keeps multi-character names and decimals such as "1.5"
                                        // together as one token.
                                        strValue = Strres.Substring(spos, j - spos);
                                        break;
                                }
                            }
                        }
                    }
                    // The last token is folded in only if at least one operator was seen. The
                    // reply is the double's default string form.
                    if (!noop)
                    {
                        if (cval)
                        {
                            strcolvalue = GetColvalue(strValue, rDt, indx);
                            formulaValue = Applyopration(strcolvalue, strArthop, formulaValue);
                            txt = formulaValue.ToString();
                        }
                    }
                    return txt;
                }
                return txt;
            }
            return txt;
        }
        /// <summary>
        /// For "&gt;x", "&lt;x" and "a-b" ranges this returns "L" below the range, "H" above it and
        /// "" inside it; a range holding "UPTO" flags values above its limit. A non-numeric value
        /// or a blank range gives "". Example: with range "10-20", 5 gives "L", 15 gives "" and 25
        /// gives "H"; with "&gt;4", 3 gives "L".
        /// </summary>
        private static string CheckNormalRange(string txt, string NormalRange)
        {
            string GetSign;
            int CountChr;

            //*******************Start Code For NormalRange Checking*************************

            double Dtext;
            if (double.TryParse(txt.ToString(), out Dtext))
            {
                string strNormalRange = NormalRange;
                if (strNormalRange.Trim() == "")
                    return "";
                else
                {
                    GetSign = strNormalRange.Substring(0, 1);

                    //Equal to or Greter Than or Less than

                    if (GetSign == ">" || GetSign == "<")
                    {
                        if (GetSign == ">")
                        {
                            try
                            {
                                // A limit that does not parse as a number lands in the catch and
                                // produces no flag.
                                double Gtest = Convert.ToDouble(strNormalRange.Replace(">", "").ToString());
                                if (Convert.ToDouble(txt.ToString()) >= Gtest)
                                    txt = "";
                                else
                                    txt = "L";
                            }
                            catch
                            {
                                txt = "";
                            }

                        }
                        else if (GetSign == "<")
                        {
                            try
                            {
                                double Stest = Convert.ToDouble(strNormalRange.Replace("<", "").ToString());
                                if (Convert.ToDouble(txt.ToString()) <= Stest)
                                    txt = "";
                                else
                                    txt = "H";
                            }
                            catch
                            {
                            }

                        }
                    }
                    else
                    {
                        // CountChr > 0 requires the dash after the first character, so a range
                        // that begins with "-" is not split as a span.
                        CountChr = strNormalRange.IndexOf("-");
                        double _num;
                        if (double.TryParse(txt.ToString(), out _num))
                        {
                            if (CountChr > 0)
                            {
                                string[] arrNormal = strNormalRange.Split(char.Parse("-"));
                                // Only a range with exactly one dash is compared, and the lower
                                // bound is tested before the upper.
                                if (arrNormal.Length == 2)
                                {
                                    if (Convert.ToDouble(txt.ToString()) < Convert.ToDouble(arrNormal[0]) || Convert.ToDouble(txt.ToString()) > Convert.ToDouble(arrNormal[1]))
                                    {
                                        if (Convert.ToDouble(txt.ToString()) < Convert.ToDouble(arrNormal[0]))
                                            txt = "L";
                                        else if (Convert.ToDouble(txt.ToString()) > Convert.ToDouble(arrNormal[1]))
                                            txt = "H";
                                    }
                                    else
                                    {
                                        txt = "";
                                    }
                                }
                            }
                            else if (strNormalRange.IndexOf("UPTO") != -1)
                            {
                                // The "UPTO" match is case-sensitive here. FillResult passes
                                // NormalRange as received, whereas it upper-cases the alarm range
                                // before checking it.
                                double tUtest = Convert.ToDouble(strNormalRange.Replace("UPTO", "").ToString());
                                if (Convert.ToDouble(txt.ToString()) > tUtest)
                                    txt = 'H' + txt.ToString();
                                else
                                    txt = "";
                            }
                            else
                            {
                                txt = "";
                            }
                        }
                    }
                }
                return txt;
            }
            return "";
            //*******************end Code For NormalRange Checking***************************
        }
        /// <summary>
        /// Parses ranges the same way as CheckNormalRange but returns a code carrying the limit
        /// that was crossed, with "" meaning no alarm. A value under "&gt;x" gives "L-x", over
        /// "&lt;x" gives "G-x", outside "a-b" gives "LR-a" or "GR-b", and over "UPTO x" gives
        /// "U-x". Example: alarm "50-150" with 200 gives "GR-150", and "&gt;5" with 3 gives "L-5".
        /// </summary>
        private static string CheckAlarmRange(string txt, string AlarmRange)
        {
            string GetSign;
            decimal test;
            int CountChr;

            // The value must parse as a decimal to be checked, so text results never raise an
            // alarm.
            if (decimal.TryParse(txt.ToString(), out test))
            {
                string strAlarmRange = AlarmRange;
                if (strAlarmRange.Trim() == "")
                    return "";
                else
                {
                    GetSign = strAlarmRange.Substring(0, 1);

                    //Equal to or Greter Than or Less than

                    if (GetSign == ">" || GetSign == "<")
                    {
                        if (GetSign == ">")
                        {
                            try
                            {
                                double Gtest = Convert.ToDouble(strAlarmRange.Replace(">", "").ToString());
                                if (Convert.ToDouble(txt.ToString()) >= Gtest)
                                    txt = "";
                                else
                                    txt = "L-" + Gtest;
                            }
                            catch
                            {
                                txt = "";
                            }

                        }
                        else if (GetSign == "<")
                        {
                            try
                            {
                                double Stest = Convert.ToDouble(strAlarmRange.Replace("<", "").ToString());
                                if (Convert.ToDouble(txt.ToString()) <= Stest)
                                    txt = "";
                                else
                                    txt = "G-" + Stest;
                            }
                            catch
                            {
                            }

                        }
                    }
                    else
                    {
                        // A span needs its dash after the first character and exactly two parts,
                        // as in the normal range check.
                        CountChr = strAlarmRange.IndexOf("-");
                        if (CountChr > 0)
                        {
                            string[] arrAlarm = strAlarmRange.Split(char.Parse("-"));
                            if (arrAlarm.Length == 2)
                            {
                                if (Convert.ToDouble(txt.ToString()) < Convert.ToDouble(arrAlarm[0]) || Convert.ToDouble(txt.ToString()) > Convert.ToDouble(arrAlarm[1]))
                                {
                                    if (Convert.ToDouble(txt.ToString()) < Convert.ToDouble(arrAlarm[0]))
                                        txt = "LR-" + Convert.ToDouble(arrAlarm[0]);
                                    else if (Convert.ToDouble(txt.ToString()) > Convert.ToDouble(arrAlarm[1]))
                                        txt = "GR-" + Convert.ToDouble(arrAlarm[1]);
                                }
                                else
                                {
                                    txt = "";
                                }
                            }
                        }
                        else if (strAlarmRange.IndexOf("UPTO") != -1)
                        {
                            double tUtest = Convert.ToDouble(strAlarmRange.Replace("UPTO", "").ToString());
                            if (Convert.ToDouble(txt.ToString()) > tUtest)
                                txt = "U-" + tUtest;
                            else
                                txt = "";
                        }
                    }
                }
                return txt;

            }
            return "";
            //*******************end Code For AlarmRange Checking***************************
        }
        /// <summary>
        /// Resolves one operand token. It looks among items with the same TestID as item indx for
        /// the first whose Formula equals the token, ignoring case, and takes that item's
        /// DefaultResult minus one leading "*". With no such item, FirstOrDefault yields null and
        /// the dereference throws into the empty catch. In that case, and when the found result is
        /// empty, the token itself is returned if numeric, otherwise "".
        /// </summary>
        private static string GetColvalue(string ColString, BOTestResultItemList rDt, int indx)
        {
            string ret_val = "";
            try
            {
                ret_val = rDt.Where(k => k.TestID == rDt[indx].TestID).Where(l => l.Formula.ToUpper() == ColString.ToUpper()).FirstOrDefault().DefaultResult.ToString();
            }
            catch { }
            if (ret_val != "")
            {
                if (ret_val.Substring(0, 1) == "*")
                    ret_val = ret_val.Substring(1, ret_val.Length - 1);

                return ret_val;
            }

            double _num;
            bool str = double.TryParse(ColString, out _num);
            if (str)
                return ColString;

            return "";
        }
        /// <summary>
        /// Combines the running total, as the left side, with one operand. An operand that is not a
        /// number counts as 0. Example: total 2, operand "3" and "^" give Math.Pow(2, 3) = 8.
        /// Double division by zero yields infinity or NaN rather than throwing. An operator outside
        /// the five cases returns the operand and drops the total.
        /// </summary>
        private static double Applyopration(string strcolvalue, string opration, double FormulaValue)
        {
            double NCol;
            if (!double.TryParse(strcolvalue, out NCol))
                strcolvalue = "0";

            double Nformula = Convert.ToDouble(strcolvalue);

            switch (opration)
            {
                case "+":
                    Nformula = FormulaValue + Nformula;
                    break;
                case "-":
                    Nformula = FormulaValue - Nformula;
                    break;
                case "*":
                    Nformula = FormulaValue * Nformula;
                    break;
                case "/":
                    Nformula = FormulaValue / Nformula;
                    break;
                case "^":
                    Nformula = Math.Pow(FormulaValue, Nformula);
                    break;
            }
            return Nformula;
        }

        /// <summary>
        /// Returns the help entries for one test item straight from BLTestHelp.
        /// </summary>
        [WebMethod]
        public static BOTestHelpList GetHelpList(int TestID, int ItemID)
        {
            Masters.BusinessLogic.BLTestHelp obl = new BLTestHelp();
            return obl.GetObjectList(TestID, ItemID);
        }





        /// <summary>
        /// Writes help-dialog text into the items matching testid and itemid. "Insert" and
        /// "Comment" store "{Insert}" or "{Comment}" as the result and keep the rich text in
        /// DefaultResultRtf. "Help" stores helptext itself when the rich text has no visible
        /// content, and "{Help}" otherwise. Every item of the test is then marked IsOk and the list
        /// is stored back and returned. With no list in session, null is stored and returned.
        /// </summary>
        [WebMethod]
        public static object SetInsertHelp(int testid, int itemid, string isfulllength, string typee, string helptext, string helprtf)
        {
            // Any value other than "1" becomes "0", so Convert.ToInt16 always receives a valid
            // number.
            isfulllength = isfulllength == "1" ? "1" : "0";
            BOTestResultItemList rDt = new BOTestResultItemList();
            
            rDt = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];

            if (rDt != null)
            {
                string res;
                if (typee == "Insert")
                {
                    rDt.Where(ll => ll.TestID == testid && ll.ItemID == itemid).ToList().ForEach(l => { l.DefaultResult = "{Insert}"; l.DefaultResultRtf = helprtf; l.IsFullLength = Convert.ToInt16(isfulllength); l.IsFill = 1; });
                }
                else if (typee == "Help")
                {
                    res = helprtf;
                    // For HTML content, only the part between <body> and </body> is kept to decide
                    // whether anything visible remains. The C# literals "\\r\\n\\t" match
                    // backslash-letter text, not real control characters.
                    if (res.Trim() != "" && res.Substring(0, 6).ToUpper() == "<HTML>")
                    {
                        res = helprtf.Replace("\\r\\n\\t\\", "").Replace("\\r\\n\\t", "").Trim().Substring(helprtf.IndexOf("<body>") + 6);
                        res = res.Substring(0, res.IndexOf("</body>"));
                    }
                    // A blank helprtf also leaves the remainder blank, so the plain helptext
                    // becomes the result. An unrecognised typee changes no item but still sets
                    // IsOk for the test.
                    if (res.Replace("\\r\\n\\t\\", "").Replace("\\r\\n\\t", "").Trim() == "")
                        rDt.Where(ll => ll.TestID == testid && ll.ItemID == itemid).ToList().ForEach(l => { l.DefaultResult = helptext; l.DefaultResultRtf = helprtf; l.IsFullLength = Convert.ToInt16(isfulllength); l.IsFill = 1; });
                    else if (helprtf != "")
                        rDt.Where(ll => ll.TestID == testid && ll.ItemID == itemid).ToList().ForEach(l => { l.DefaultResult = "{Help}"; l.DefaultResultRtf = helprtf; l.IsFullLength = Convert.ToInt16(isfulllength); l.IsFill = 1; });
                }
                else if (typee == "Comment")
                    rDt.Where(ll => ll.TestID == testid && ll.ItemID == itemid).ToList().ForEach(l => { l.DefaultResult = "{Comment}"; l.DefaultResultRtf = helprtf; l.IsFullLength = Convert.ToInt16(isfulllength); l.IsFill = 1; });
                rDt.Where(ll => ll.TestID == testid).ToList().ForEach(l => { l.IsOk = 1; });
            }
            HttpContext.Current.Session["BOTestResultItemList"] = rDt;
            return rDt;
        }

        /// <summary>
        /// Saves the session result list. Rights come from the referring page's form authority,
        /// checked against the first item's BookingID: add rights without a saved tbTestResult row,
        /// modify rights with one. ValidateMaster must then return a null Msg. Cell or bio source
        /// records are updated first when typee asks for it, ignoring their errors, and then
        /// SaveData runs. Any exception, including a missing or empty session list, is returned as
        /// MsgID 0 with the exception text.
        /// </summary>
        [WebMethod]
        public static BOResultMsg Save(string typee, string cType, string infID, string sDate, string rDocID, string rDate, string rTime, string IsValid)
        {
            BLTestResult objBLTestResult = new BLTestResult();
            BOTestResultItemList rDt = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];

            BLWorkload objWorkload = new BLWorkload();
            BOResultMsg BOResultMsg = new BOResultMsg();
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (Common.GlobalMethods.GetColumnValue("tbTestResult", "BookingID", " BookingID=" + rDt[0].BookingID) == "" ? !objAuthority.CanAdd : !objAuthority.CanModify)
                {
                    BOResultMsg.MsgID = 0;
                    BOResultMsg.Msg = "You do not have rights to modify this form";
                    return BOResultMsg;
                }
                int rptDocID;

                // A missing or non-numeric rDocID leaves rptDocID at 0, so each item keeps its
                // existing ValidateDocID.
                int.TryParse(rDocID, out rptDocID);
                BOResultMsg = ValidateMaster(rDt[0].BookingID);

                if (BOResultMsg.Msg == null)
                {
                    BOResultMsg obRes = new BOResultMsg();
                    obRes.MsgID = 0;

                    int LoginID = Common.GlobalProperties.UserLogin.UserID;
                    int TestGroupID = 0;
                    // Without a session group id the save uses TestGroupID 0; a non-numeric one
                    // throws into the outer catch.
                    if (HttpContext.Current.Session["TestGroupID"] != null)
                    {
                        TestGroupID = Convert.ToInt32(HttpContext.Current.Session["TestGroupID"].ToString());

                    }
                    if (typee.ToUpper() == "CELL")
                    {
                        try
                        {
                            objBLTestResult.UpdateCellData(infID, sDate, cType);
                        }
                        catch
                        {

                        }
                    }
                    if (typee.ToUpper() == "BIO")
                    {
                        try
                        {
                            objBLTestResult.UpdateBioData(infID, sDate);
                        }
                        catch
                        {
                        }
                    }

                    BOTestResultItemList rDtt = new BOTestResultItemList();
                    rDtt = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];

                    // Applied to every item in the list, not only to items the user edited.
                    if (rptDocID > 0)
                        rDtt.ForEach(k => { k.ValidateDocID = rptDocID; });

                    // SaveData's return value is the id passed to ValidateBooking and reported
                    // back.
                    int objtid = objBLTestResult.SaveData(rDtt, rDate, rTime, LoginID, TestGroupID);

                    // IsValid "0" passes 0 to ValidateBooking; any other value passes the current
                    // user's id.
                    int IsDelv = LoginID;
                    if (IsValid == "0")
                        IsDelv = 0;
                    objWorkload.ValidateBooking(objtid, IsDelv);

                    // Msg carries the value passed to ValidateBooking, while MsgID holds
                    // SaveData's id only when validating and is 0 otherwise. Example: IsValid "1",
                    // user 12 and a SaveData result of 340 give Msg "12" and MsgID 340.
                    obRes.Msg = IsDelv.ToString();
                    if (IsValid != "0")
                    {
                        obRes.Msg = IsDelv.ToString();
                        obRes.MsgID = objtid;
                    }
                    return obRes;
                }
                else
                {
                    return BOResultMsg;
                }
            }
            catch (Exception ex)
            {
                BOResultMsg.MsgID = 0;
                BOResultMsg.Msg = ex.Message;
                return BOResultMsg;
            }
        }

        /// <summary>
        /// Leaves Msg null, which Save treats as passing, when the booking id is positive and at
        /// least one session item is IsOk. The booking check runs first, and each failure sets
        /// MsgID 0 with its own prompt.
        /// </summary>
        private static BOResultMsg ValidateMaster(int ID)
        {
            BOResultMsg objValidate = new BOResultMsg();

            if (ID <= 0)
            {
                objValidate.MsgID = 0;
                objValidate.Msg = "Enter Patient Name!";
                return objValidate;
            }

            if (!checkISOK())
            {
                objValidate.MsgID = 0;
                objValidate.Msg = "Please Fill atleast one Test Result !";
                return objValidate;
            }
            return objValidate;
        }
        /// <summary>
        /// True when any session item has IsOk equal to 1, a flag set by FillResult and
        /// SetInsertHelp. A null session list makes the Where call throw.
        /// </summary>
        private static bool checkISOK()
        {
            BOTestResultItemList rDt = new BOTestResultItemList();
            rDt = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
            BOTestResultItem item = rDt.Where(ll => ll.IsOk == 1).FirstOrDefault();
            if (item != null)
                return true;
            else
                return false;
        }

        [WebMethod]
        public static BOResultMsg PrintReport(int ID, int vID = 0, string formID = "", string TestGroupID = "")
        {
            BOResultMsg oblResultMsg = new BOResultMsg();
            if (ID <= 0)
            {
                return null;
            }
            if (vID > 0)
            {
                string Type = "";
                HttpContext.Current.Session["dsReportData"] = null;
                string ReportID = formID;
                string strProcName = "usp_REPORT_TestResult";
                string strID = ID.ToString();

                string Parameter = "@FormID=" + ReportID + "&@ID=" + strID + "&@TestGroupID=" + TestGroupID  + "&@Type=" + Type + "&procName=" + strProcName;
                // The current handler is cast to Page to resolve the application-relative path, so
                // this call needs the handler to be a Page.
                string UrlPath = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                oblResultMsg.MsgID = ID;
                oblResultMsg.Msg = UrlPath + "?" + Parameter;
                return oblResultMsg;
            }
            else
            {
                oblResultMsg.MsgID = 0;
                oblResultMsg.Msg = "Report is not valid for Print !";
                return oblResultMsg;
            }
        }


        /// <summary>
        /// Deletes the saved results for a booking and test group, taking the deleting user from
        /// the current login. A non-positive booking id, missing delete rights or any exception
        /// returns null. Success clears the session list and returns MsgID 1.
        /// </summary>
        [WebMethod]
        public static object DeleteDetail(string ID, string TestGroupID, string LoginID)
        {
            BLTestResult obl = new BLTestResult();
            BOResultMsg objrstMsg = new BOResultMsg();
            int bookId = 0;
            int.TryParse(ID, out bookId);

            if (bookId <= 0)
            {
                return null;
            }
            
            int testGroupId = 0;
            // A non-numeric TestGroupID becomes 0 and is passed on as such.
            int.TryParse(TestGroupID, out testGroupId);
            int lgnID = Common.GlobalProperties.UserLogin.UserID;
            try
            {
                Security.BusinessLogic.UserAccess.UserFormAuthority objAuthority = Security.BusinessLogic.UserAccess.UserFormAuthority.OfReferrer();
                if (!objAuthority.CanDelete)
                    return null;
                obl.Delete(bookId, testGroupId, lgnID);
                HttpContext.Current.Session["BOTestResultItemList"] = null;
                objrstMsg.MsgID = 1;
                objrstMsg.Msg = "Delete Successfully";
                return objrstMsg;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a neighbouring booking on the same booking date, skipping cancelled ones, and
        /// limited to one centre when CenterID is positive. symbolNext is the id comparison and
        /// symboltext the sort order. Example: "&gt;" with "ASC" gives the next higher booking id,
        /// and "&lt;" with "DESC" gives the previous one. MsgID carries the id found, or 0 with
        /// "Booking not found !".
        /// </summary>
        [WebMethod]
        public static object nextbooking(string symbolNext, string symboltext, string bookingid, string BookingDate, string CenterID)
        {
            new BLTestResult();
            BOResultMsg objrstMsg = new BOResultMsg();

            int intbookingid;
            int.TryParse(bookingid, out intbookingid);

            int CentreID = 0;
            int.TryParse(CenterID, out CentreID);

            string compareOp = symbolNext == null ? "" : symbolNext.Trim();
            string sortOrder = symboltext == null ? "" : symboltext.Trim().ToUpper();
            // Both values are concatenated into the where clause, so only these four comparisons
            // and these sort words get through; anything else is answered as not found. An empty
            // sort order leaves the plain ORDER BY, which SQL treats as ascending.
            if ((compareOp != "<" && compareOp != ">" && compareOp != "<=" && compareOp != ">=") || (sortOrder != "" && sortOrder != "ASC" && sortOrder != "DESC"))
            {
                objrstMsg.MsgID = 0;
                objrstMsg.Msg = "Booking not found !";
                return objrstMsg;
            }

            string FullSearch = "";

            // BookingDate must be exactly dd/MM/yyyy, or ParseExact throws out of the method. A
            // negative centre id matches neither branch and ends as not found.
            if (CentreID == 0)
                FullSearch = Common.GlobalMethods.GetColumnValue("tbBooking", "top(1) BookingID", "BookingID" + compareOp + intbookingid + " and BookingDate='" + DateTime.ParseExact(BookingDate, "dd/MM/yyyy", CultureInfo.InvariantCulture) + "' and IsCancel=0 order by BookingID " + sortOrder);
            else if (CentreID > 0)
                FullSearch = Common.GlobalMethods.GetColumnValue("tbBooking", "top(1) BookingID", "BookingID" + compareOp + intbookingid + " and BookingDate='" + DateTime.ParseExact(BookingDate, "dd/MM/yyyy", CultureInfo.InvariantCulture) + "' and CentreID=" + CentreID + " and IsCancel=0 order by BookingID " + sortOrder);
            // An empty lookup result becomes 0, which is reported as not found.
            int Id = FullSearch != "" ? Convert.ToInt32(FullSearch) : 0;
            if (Id == 0)
            {
                objrstMsg.MsgID = 0;
                objrstMsg.Msg = "Booking not found !";
                return objrstMsg;
            }
            else
            {

                objrstMsg.MsgID = Id;
                objrstMsg.Msg = "Booking  found !";
                return objrstMsg;
            }
        }

        /// <summary>
        /// Returns the cell data rows for the given filters straight from BLTestResult; it carries
        /// no WebMethod attribute.
        /// </summary>
        public static BOCellDataList GetCellDataList(string CellType, int IsCaptured, string SampleDate, string InfID)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();

            return oblObj.GetCellDataList(CellType, IsCaptured, SampleDate, InfID);
        }


        /// <summary>
        /// Loads one set of cell data values into the session list. CellType, InfID and SampleDate
        /// must be non-blank, otherwise null is returned. captured goes through Convert.ToInt32, so
        /// it must be numeric.
        /// </summary>
        [WebMethod]
        public static object GetCellData(string InfID, string CellType, string captured, string SampleDate)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();
            if (CellType.ToString().Trim() != "" && InfID.ToString().Trim() != "" && SampleDate.ToString().Trim() != "")
            {
                DataTable dtINT = oblObj.GetINTDetails(InfID, CellType, Convert.ToInt32(captured), SampleDate);
                return FillResultFromCellData(dtINT);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies one row of imported values into the session list in two passes. First, each
        /// column whose name equals an item's INTCode sets that item's DefaultResult from row 0,
        /// and the test ids of matched items are collected. Then FillResult re-runs on the matched
        /// items of those tests, applying formulas, flags, formatting and IsOk. Any formula
        /// therefore reads sibling results that already hold imported values. FillResult's messages
        /// are discarded. The reply is the list, null without a session list, or "No Result Found!"
        /// for an empty table.
        /// </summary>
        private static object FillResultFromCellData(DataTable dtINT)
        {
            string strTestID = "";
            string result1 = "";
            string Result = "";
            BOTestResultItemList obj = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
            if (dtINT.Rows.Count > 0)
            {
                if (((BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"]) != null)
                {
                    for (int i = 0; i < dtINT.Columns.Count; i++)
                    {
                        for (int j = 0; j < obj.Count; j++)
                        {
                            if (obj[j].INTCode == dtINT.Columns[i].ColumnName.ToString())
                            {
                                obj[j].DefaultResult = dtINT.Rows[0][i].ToString();
                                // result1 remembers the last test id appended, so consecutive
                                // matches from one test add its id only once.
                                if (result1 != obj[j].TestID.ToString())
                                {
                                    strTestID = strTestID.Trim() == "" ? obj[j].TestID.ToString() : strTestID + "," + obj[j].TestID.ToString();
                                    result1 = obj[j].TestID.ToString();
                                }
                            }
                        }
                    }


                    if (strTestID.Length > 0)
                    {
                        string[] chk = strTestID.Split(',');
                        // Each collected id is parsed back to an int and compared against every
                        // item again.
                        for (int i = chk.GetLowerBound(0); i <= chk.GetUpperBound(0); i++)
                        {
                            string abc = chk[i].ToString();
                            int n;
                            int.TryParse(abc.ToString(), out n);
                            for (int j = 0; j < obj.Count; j++)
                            {
                                int testid = obj[j].TestID;
                                if (n == testid)
                                {
                                    bool flag = dtINT.Columns.Contains(obj[j].INTCode.ToString());
                                    if (flag==true)
                                    {
                                        // FillResult reads the session list itself and stores its
                                        // changes there, so the list is read from session again
                                        // afterwards.
                                        FillResult(j, dtINT.Rows[0][obj[j].INTCode.ToString()].ToString(), obj[j].NormalRange, obj[j].FormatResult, "",0,"");                                      
                                    }
                                }
                            }
                        }
                    }
                    BOTestResultItemList rst = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
                    return rst;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                Result = "No Result Found!";
                return Result;
            }
        }


        /// <summary>
        /// Returns the detail rows for one cell data record straight from BLTestResult.
        /// </summary>
        [WebMethod]
        public static BOCellDataDetList GetCellDataDetList(int PatientCellDataID)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();

            return oblObj.GetCellDataDetList(PatientCellDataID);
        }

        /// <summary>
        /// Scans the TestCode column row by row and stops at the first match.
        /// </summary>
        private static bool HasTestCode(DataTable dt, string code)
        {
            foreach (DataRow row in dt.Rows)
            {
                if (row["TestCode"].ToString() == code)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Works like GetCellData but without a cell type; InfID and SampleDate must be non-blank,
        /// otherwise null is returned.
        /// </summary>
        [WebMethod]
        public static object GetBioData(string InfID, string captured, string SampleDate)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();
            if (InfID.ToString().Trim() != "" && SampleDate.ToString().Trim() != "")
            {
                DataTable dtINT = oblObj.GetBIOCellData(InfID,Convert.ToInt32(captured), SampleDate);
                return FillResultFromBioData(dtINT);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the bio data rows for the given filters straight from BLTestResult.
        /// </summary>
        [WebMethod]
        public static BOBioDataList GetBioDataList(int IsCaptured, string SampleDate, string InfID)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();

            return oblObj.GetBioDataList(IsCaptured, SampleDate, InfID);
        }

        /// <summary>
        /// Returns the bio data detail rows for one InfID straight from BLTestResult.
        /// </summary>
        [WebMethod]
        public static BOBioDataDetList GetBioDataDetList(string INFID, int IsCaptured, string SampleDate)
        {
            Masters.BusinessLogic.BLTestResult oblObj = new BLTestResult();

            return oblObj.GetBioDataDetList(INFID, IsCaptured, SampleDate);
        }

        /// <summary>
        /// Follows the same two-pass flow as FillResultFromCellData. Here the table has one row per
        /// test with TestCode and Result columns, so every row is matched instead of each column of
        /// row 0. In the second pass FillResult receives the value already stored on the item.
        /// </summary>
        private static object FillResultFromBioData(DataTable dtINT)
        {
            string strTestID = "";
            string result1 = "";
            string Result = "";
            if (dtINT.Rows.Count > 0)
            {
                if ((BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"] != null)
                {
                    BOTestResultItemList rDt = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
                    for (int i = 0; i < dtINT.Rows.Count; i++)
                    {
                        for (int j = 0; j < rDt.Count; j++)
                        {
                            // A TestCode matching several items sets all of them, and a later row
                            // with the same code overwrites the earlier value.
                            if (dtINT.Rows[i]["TestCode"].ToString() == rDt[j].INTCode)
                            {
                                rDt[j].DefaultResult = dtINT.Rows[i]["Result"].ToString();
                                if (result1 != rDt[j].TestID.ToString())
                                {
                                    strTestID = strTestID.Trim() == "" ? rDt[j].TestID.ToString() : strTestID + "," + rDt[j].TestID.ToString();
                                    result1 = rDt[j].TestID.ToString();
                                }
                            }
                        }
                    }


                    if (strTestID.Length > 0)
                    {
                        string[] chk = strTestID.Split(',');
                        for (int i = chk.GetLowerBound(0); i <= chk.GetUpperBound(0); i++)
                        {
                            string abc = chk[i].ToString();
                            int n = 0;
                            int.TryParse(abc.ToString(), out n);
                            for (int j = 0; j < rDt.Count; j++)
                            {
                                int testid = rDt[j].TestID;
                                // HasTestCode keeps items of the same test that received no
                                // imported code from being refilled.
                                if (n == testid && HasTestCode(dtINT, rDt[j].INTCode))
                                {
                                    FillResult(j, rDt[j].DefaultResult, rDt[j].NormalRange, rDt[j].FormatResult, "",0,"");
                                }
                            }
                        }
                    }
                    BOTestResultItemList rst = (BOTestResultItemList)HttpContext.Current.Session["BOTestResultItemList"];
                    return rst;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                Result = "No Result Found!";
                return Result;
            }



        }
    }
}

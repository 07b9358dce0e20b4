/*
 * Backs the OPD prescription page. Page_Load sets the title, reads the form ID from the query
 * string and redirects users without browse rights; all other work is done by static WebMethods
 * called from client script. Every web method first checks the user session and returns null (or
 * 0) when it fails. Each then either sends a lookup or an SQL filter built from client input to
 * BLOPDPrescription, BLMedicine, BLTest or GlobalMethods, or lists and deletes files under
 * ~/Prescription. Saving, deleting and deleting a document check add, modify or delete rights for
 * the referring page, and string values placed into SQL text pass through SqlEscape first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Security.BusinessLogic.UserAccess;
using System.Web.Services;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using Common;

namespace ObneLix.Pages.Transaction
{
    /// <summary>
    /// Page class. The instance side only runs Page_Load; the client-side behaviour goes through
    /// the static web methods below, which share no instance state.
    /// </summary>
    public class OPDPrescription : PageBase
    {
        #region Controls
        /// <summary>
        /// ASP.NET assigns these fields from the controls with matching IDs in the page markup.
        /// None of them is read or written in this class.
        /// </summary>
        protected HiddenField hdfID;
        protected HiddenField hdfPID;
        protected HiddenField hdfOPDID;
        protected TextBox txtRegNo;
        protected TextBox txtUHID;
        protected TextBox txtPatient;
        protected TextBox txtAgeSex;
        protected TextBox txtAddress;
        protected TextBox txtMobile;
        protected TextBox txtDate;
        protected TextBox txtDoctor;
        protected CheckBox chkIsActive;
        protected CheckBox chkIsAll;
        protected TextBox txtChiefComplaint;
        protected TextBox txtBP;
        protected TextBox txtWt;
        protected TextBox txtHt;
        protected TextBox txtPulse;
        protected TextBox txtSugar;
        protected TextBox txtBg;
        protected TextBox txtPhysicalFinding;
        protected TextBox txtPastHistory;
        protected TextBox txtDiagnose;
        protected HiddenField hdfInvID;
        protected TextBox txtInvCode;
        protected TextBox txtInvName;
        protected TextBox txtInvestigation;
        protected HiddenField hdfMedID;
        protected HiddenField hdfMedIE;
        protected TextBox txtMCode;
        protected TextBox txtMName;
        protected TextBox txtMGeneric;
        protected TextBox txtMType;
        protected DropDownList txtMDosage;
        protected TextBox txtMDays;
        protected TextBox txtMQty;
        protected TextBox txtMDosageRemark;
        protected TextBox txtAMedicine;
        protected TextBox txtNote;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnRefresh;
        protected HtmlInputButton btnSearch;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        protected HtmlInputButton btnView;
        protected HiddenField hdfDocPath;
        protected HtmlInputButton btnOKInvest;
        protected HtmlInputButton btnCancel;
        protected ObneLix.UC.OPDSearch OPDSearch;
        protected HtmlInputButton btnSearchOPDPOP;
        protected HtmlInputButton btnRefreshOPDPOP;
        protected TextBox txtPFDate;
        protected TextBox txtPTDate;
        protected HtmlInputButton btnSearchPres;
        #endregion
        #region Method
        /// <summary>
        /// Hides PageBase.Master with a typed cast. It throws InvalidCastException if the page is
        /// placed on any other master page type.
        /// </summary>
        public new MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            Master.SetPageTitle("OPD Prescription");
            // A missing "ID" query value makes ToString throw NullReferenceException. A
            // non-numeric value, or one above 32767, makes Convert.ToInt16 throw.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
            {
                // Response.Redirect with a single argument ends the current response, so no
                // further page processing runs for a user without browse rights.
                Response.Redirect(Page.ResolveClientUrl("~/Default.aspx"));
            }
        }
        /// <summary>
        /// Doubles single quotes so the value stays inside a T-SQL string literal, e.g. O'Neil
        /// becomes O''Neil. Null passes through unchanged. LIKE wildcards such as % and _ are left
        /// as they are.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Both paths go through Path.GetFullPath, so ".." segments are resolved before the
        /// comparison. The root always ends in exactly one separator, so
        /// "C:\site\Prescription\..\web.config" (which becomes C:\site\web.config), a sibling like
        /// "C:\site\PrescriptionX\a" and the root folder itself without a trailing separator all
        /// return false.
        /// </summary>
        private static bool IsInPrescriptionFolder(string fullPath)
        {
            string root = Path.GetFullPath(HttpContext.Current.Server.MapPath("~/Prescription/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Webservice
        /// <summary>
        /// Returns one BODocs per subfolder of ~/Prescription/{UHID}/, named after that folder,
        /// each listing that folder's files. A missing UHID folder makes GetDirectories throw,
        /// which is logged and yields an empty list. A failure partway through returns the folders
        /// gathered so far.
        /// </summary>
        [WebMethod]
        public static List<BODocs> GetPresImagesList(string UHID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BODocs> list = new List<BODocs>();
            try
            {
                // A UHID with enough ".." segments to climb above the application root makes
                // MapPath throw, which the catch handles. Shallower escapes are refused by the
                // folder check.
                string presPath = HttpContext.Current.Server.MapPath("~/Prescription/" + UHID + "/");
                if (!IsInPrescriptionFolder(presPath))
                {
                    return list;
                }
                var dir = new DirectoryInfo(presPath);
                foreach (DirectoryInfo dirdate in dir.GetDirectories())
                {
                    BODocs dt = new BODocs();
                    dt.Datee = dirdate.Name;
                    dt.BODocument = new List<BODocument>();
                    foreach (FileInfo file in dirdate.GetFiles())
                    {
                        BODocument doc = new BODocument();
                        doc.Namee = file.Name;
                        doc.Target = "frame";
                        // The file path is made relative to the site root and prefixed with two
                        // parent steps, one for each folder level in Pages/Transaction. For
                        // example, C:\site\Prescription\P1\D1\a b.jpg becomes
                        // "../../Prescription/P1/D1/a%20b.jpg", because Uri escapes spaces.
                        doc.URL = "../../" + new Uri(HttpContext.Current.Server.MapPath("~/")).MakeRelativeUri(new Uri(file.FullName)).ToString();
                        dt.BODocument.Add(doc);
                    }
                    list.Add(dt);
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// Resolves a PRN (trimmed, non-deleted patients only) to its PID, then loads the patient
        /// through the business layer. An unknown PRN returns an empty BOOPDPrescriptionPatient
        /// rather than null.
        /// </summary>
        [WebMethod]
        public static BOOPDPrescriptionPatient GetPatientByPRN(string PRN)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOOPDPrescriptionPatient obj = new BOOPDPrescriptionPatient();
            try
            {
                string PID = GlobalMethods.GetColumnValue("tbPatient", "PID", " PRN='" + SqlEscape(PRN.Trim()) + "' and IsDeleted=0");
                // A non-empty value that is not an integer makes Convert.ToInt32 throw. That
                // exception is logged, and the empty object is returned.
                if (PID != "")
                {
                    BLOPDPrescription objBL = new BLOPDPrescription();
                    obj = objBL.GetPatientByPID(Convert.ToInt32(PID));
                }
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        [WebMethod]
        public static string SaveOPDPrescription(BOOPDPrescription obj)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }

            string output;
            try
            {
                UserFormAuthority objUserFormAuthorityCollection = UserFormAuthority.OfReferrer();
                // A record with ID 0 is treated as new and needs CanAdd; any other ID needs
                // CanModify. Lacking the right returns null, the same value as an expired session.
                if (obj.ID == 0 ? !objUserFormAuthorityCollection.CanAdd : !objUserFormAuthorityCollection.CanModify) { return null; }
                BLOPDPrescription objBL = new BLOPDPrescription();
                obj.LoginID = GlobalProperties.UserLogin.UserID;
                var dt = GlobalMethods.GetDataTableByQuery("SELECT isnull(d.ValidityDays,0) as ValidityDays,o.ValidTill from tbOPD o inner join tbdoctor d on d.ID=o.DoctorID where OPDID=" + obj.OPDID);
                if (dt.Rows.Count > 0)
                {
                    // Sets the prescription validity to the visit's ValidTill plus the doctor's
                    // ValidityDays (0 when null). For example, ValidTill on day D with
                    // ValidityDays 7 gives D+7. It is formatted with the current culture's month
                    // abbreviation and date separator. When no row matches, PresValidTill keeps
                    // whatever the client sent. A null ValidTill becomes "", which
                    // Convert.ToDateTime rejects, so the save never happens.
                    obj.PresValidTill = Convert.ToDateTime(dt.Rows[0]["ValidTill"].ToString()).AddDays(Convert.ToInt32(dt.Rows[0]["ValidityDays"].ToString())).ToString("dd/MMM/yyyy");
                }
                objBL.SaveData(obj);
                output = obj.ID == 0 ? "Save Successfully" : "Update Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // The exception text is returned in place of the success message, so the client
                // receives it as an ordinary string result.
                output = ex.Message;
            }
            return output;
        }
        /// <summary>
        /// Thin pass-through to the business layer. IsALL is forwarded untouched, and an exception
        /// yields an empty list.
        /// </summary>
        [WebMethod]
        public static List<BOOPDPrescription> GetPresListByPID(int PID, bool IsALL)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOOPDPrescription> list = new List<BOOPDPrescription>();
            try
            {
                BLOPDPrescription objBL = new BLOPDPrescription();
                list = objBL.GetPresListByPID(PID, IsALL);
                return list;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return list;
            }
        }
        [WebMethod]
        public static BOOPDPrescription GetObject(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOOPDPrescription obj = new BOOPDPrescription();
            try
            {
                BLOPDPrescription objBL = new BLOPDPrescription();
                obj = objBL.GetObject(ID);
                // The form ID is taken as everything after the last "=" in the referrer query;
                // "?ID=12" gives "12". A missing referrer or a non-numeric tail throws. The catch
                // then returns the already loaded record with CanModify left at its default.
                var FormID = HttpContext.Current.Request.UrlReferrer.Query
                .Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                UserFormAuthority objUserFormAuthorityCollection = new UserFormAuthority(GlobalProperties.UserLogin.UserID, Convert.ToInt16(FormID));
                obj.CanModify = objUserFormAuthorityCollection.CanModify;
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        /// <summary>
        /// Builds a WHERE fragment in which every piece starts with " and ". It uses the aliases o,
        /// p, d and ds from the business-layer query, and the fragment is handed to
        /// BLOPDPrescription.GetOPDList.
        /// </summary>
        [WebMethod]
        public static List<BOOPDPrescriptionPatient> GetOPDList(string FDate, string TDate, bool ALL, string OPDNo, string UHID, string Patient, string AgeY, string AgeM, string AgeD, string Sex, string Consultant, string Disease, string Mobile, string Address)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOOPDPrescriptionPatient> list = new List<BOOPDPrescriptionPatient>();
            try
            {
                string Criteria = "";
                // With ALL set, visits are filtered by OPDDate between FDate and TDate. Otherwise
                // only visits whose ValidTill is on or after FDate are kept, and TDate is ignored.
                // Dates must be dd/MM/yyyy and are rewritten as yyyyMMdd; any other shape makes
                // ParseExact throw, and an empty list is returned.
                if (ALL)
                {
                    Criteria += " and o.OPDDate between '" + DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "' and '" + DateTime.ParseExact(TDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
                }
                else
                {
                    Criteria += " and o.ValidTill >= '" + DateTime.ParseExact(FDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
                }
                // Each text filter is skipped when blank after trimming and otherwise becomes a
                // prefix LIKE match. The untrimmed value is what gets inserted, so " 12" only
                // matches values beginning with a space. A null argument makes Trim throw, which
                // ends in an empty list.
                if (OPDNo.Trim() != "")
                {
                    Criteria += " and o.OPDNo like '" + SqlEscape(OPDNo) + "%'";
                }
                if (UHID.Trim() != "")
                {
                    Criteria += " and p.PRN like '" + SqlEscape(UHID) + "%'";
                }
                if (Patient.Trim() != "")
                {
                    Criteria += " and p.PatientName like '" + SqlEscape(Patient) + "%'";
                }
                if (AgeY.Trim() != "")
                {
                    Criteria += " and o.AgeY like '" + SqlEscape(AgeY) + "%'";
                }
                if (AgeM.Trim() != "")
                {
                    Criteria += " and o.AgeM like '" + SqlEscape(AgeM) + "%'";
                }
                if (AgeD.Trim() != "")
                {
                    Criteria += " and o.AgeD like '" + SqlEscape(AgeD) + "%'";
                }
                if (Sex.Trim() != "")
                {
                    Criteria += " and P.Sex like '" + SqlEscape(Sex) + "%'";
                }
                if (Consultant.Trim() != "")
                {
                    Criteria += " and d.DoctorName like '" + SqlEscape(Consultant) + "%'";
                }
                if (Disease.Trim() != "")
                {
                    Criteria += " and ds.Name like '" + SqlEscape(Disease) + "%'";
                }
                if (Mobile.Trim() != "")
                {
                    Criteria += " and p.Mobile1 like '" + SqlEscape(Mobile) + "%'";
                }
                if (Address.Trim() != "")
                {
                    Criteria += " and p.Address like '" + SqlEscape(Address) + "%'";
                }
                BLOPDPrescription objBL = new BLOPDPrescription();
                list = objBL.GetOPDList(Criteria);
                return list;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return list;
            }
        }
        /// <summary>
        /// Fetches the master detail entries for the "Chief Complaint" category. On error it
        /// returns an empty BOMasterDetailList; GetPastHistoryList and GetDiagnoseList follow the
        /// same pattern with other category names.
        /// </summary>
        [WebMethod]
        public static BOMasterDetailList GetChiefComplaintList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOMasterDetailList obj = new BOMasterDetailList();
            try
            {
                obj = GlobalMethods.GetMasterDetailList("Chief Complaint");
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        /// <summary>
        /// Same pattern as GetChiefComplaintList, using the "Past History" category.
        /// </summary>
        [WebMethod]
        public static BOMasterDetailList GetPastHistoryList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOMasterDetailList obj = new BOMasterDetailList();
            try
            {
                obj = GlobalMethods.GetMasterDetailList("Past History");
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        /// <summary>
        /// Returns the investigation list from the business layer, or an empty list on error.
        /// </summary>
        [WebMethod]
        public static List<BOOPDPresTestList> GetTestList()
        {
            if (!UserSession.CheckSession()) { return null; }
            List<BOOPDPresTestList> list = new List<BOOPDPresTestList>();
            try
            {
                BLOPDPrescription objBL = new BLOPDPrescription();
                list = objBL.GetTestList();
                return list;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return list;
            }
        }
        /// <summary>
        /// SearchBy must be exactly "Code" or "Name" (case-sensitive). Any other value, an unknown
        /// medicine, or a locked or deleted one leaves MedID empty and returns an empty BOMedicine.
        /// </summary>
        [WebMethod]
        public static BOMedicine GetMedicineByCodeName(string Medicine, string SearchBy)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOMedicine obj = new BOMedicine();
            try
            {
                string MedID = "";
                if (SearchBy == "Code")
                {
                    MedID = GlobalMethods.GetColumnValue("tbMedicine", "MedID", " MedCode='" + SqlEscape(Medicine.Trim()) + "' and IsLock=0 and IsDeleted=0");
                }
                else if (SearchBy == "Name")
                {
                    MedID = GlobalMethods.GetColumnValue("tbMedicine", "MedID", " MedName='" + SqlEscape(Medicine.Trim()) + "' and IsLock=0 and IsDeleted=0");
                }
                if (MedID != "")
                {
                    BLMedicine objBL = new BLMedicine();
                    obj = objBL.GetObject(Convert.ToInt32(MedID));
                }
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        /// <summary>
        /// The date strings go to the business layer unchanged, unlike GetOPDList, which parses
        /// them here.
        /// </summary>
        [WebMethod]
        public static List<BOOPDPrescription> GetOPDPresList(string FDate, string TDate)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOOPDPrescription> list = new List<BOOPDPrescription>();
            try
            {
                BLOPDPrescription objBL = new BLOPDPrescription();
                list = objBL.GetOPDPresList(FDate, TDate);
                return list;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return list;
            }
        }
        /// <summary>
        /// The client can get four outcomes: null for no session, "FALSE" for missing delete rights
        /// or a refused delete, "Delete Successfully", or an exception message.
        /// </summary>
        [WebMethod]
        public static string Delete(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLOPDPrescription objBL = new BLOPDPrescription();
            try
            {
                UserFormAuthority objUserFormAuthorityCollection = UserFormAuthority.OfReferrer();
                if (!objUserFormAuthorityCollection.CanDelete) { return "FALSE"; }
                bool output = objBL.Delete(ID, GlobalProperties.UserLogin.UserID);
                if (output == false) { return "FALSE"; }
                return "Delete Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        [WebMethod]
        public static string Print(int ID)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            try
            {
                // Non-positive IDs return "Error" before the session report data is touched.
                if (ID <= 0)
                {
                    return "Error";
                }
                HttpContext.Current.Session["dsReportData"] = null;
                var FormID = HttpContext.Current.Request.UrlReferrer.Query
                .Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string pname = "usp_REPORT_OPDPrescription";
                string pval = ID.ToString();
                string arg = "@FormID=" + FormID + "&@ID=" + pval + "&procName=" + pname;
                string Report = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveUrl("~/Report/DisplayReport.aspx");
                return Report + "?" + arg;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }
        }
        /// <summary>
        /// Returns the name of every unlocked, undeleted medicine, with no filtering by what the
        /// user typed. Unlike most methods here, it has no try/catch, so a query failure reaches
        /// the client call.
        /// </summary>
        [WebMethod]
        public static string[] AutoCompleteMedName()
        {
            if (!UserSession.CheckSession()) { return null; }
            var dt = new DataTable();
            dt = GlobalMethods.GetDataTableByQuery("select MedID,MedCode,MedName from tbMedicine where isLock=0 and IsDeleted=0");
            return (from k in dt.Rows.OfType<DataRow>() select k["MedName"].ToString()).ToArray();
        }
        /// <summary>
        /// Deletes one prescription document given as an application-relative path. It returns 1 on
        /// success and 0 for no session, missing delete rights, an empty path, a path outside
        /// ~/Prescription, or any exception.
        /// </summary>
        [WebMethod]
        public static int DeletePresDoc(string filepath)
        {
            if (!UserSession.CheckSession())
            {
                return 0;
            }
            try
            {
                UserFormAuthority objUserFormAuthorityCollection = UserFormAuthority.OfReferrer();
                if (!objUserFormAuthorityCollection.CanDelete) { return 0; }
                if (filepath == "")
                {
                    return 0;
                }
                string fullPath = Path.GetFullPath(HttpContext.Current.Server.MapPath(filepath));
                if (!IsInPrescriptionFolder(fullPath))
                {
                    return 0;
                }
                // File.Delete does not throw when the file is already gone, so a missing file
                // inside an existing folder still returns 1.
                File.Delete(fullPath);
                var dirName = Path.GetDirectoryName(fullPath);
                // Removes the containing folder once it holds no files. The ~/Prescription root
                // itself fails the folder check, so it is never removed. Only files are counted,
                // so a folder with subfolders left throws in the non-recursive Directory.Delete;
                // the catch then returns 0 even though the file was already deleted.
                if (IsInPrescriptionFolder(dirName) && !Directory.EnumerateFiles(dirName).Any())
                {
                    Directory.Delete(dirName);
                }
                return 1;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Same lookup rules as GetMedicineByCodeName, applied to tbTest. A matching active test is
        /// loaded through BLTest.GetObject; otherwise an empty BOTest is returned.
        /// </summary>
        [WebMethod]
        public static BOTest GetInvByCodeName(string inv, string SearchBy)
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOTest obj = new BOTest();
            try
            {
                string TestID = "";
                if (SearchBy == "Code")
                {
                    TestID = GlobalMethods.GetColumnValue("tbTest", "TestID", " TestCode='" + SqlEscape(inv.Trim()) + "' and IsLock=0 and IsDeleted=0");
                }
                else if (SearchBy == "Name")
                {
                    TestID = GlobalMethods.GetColumnValue("tbTest", "TestID", " TestName='" + SqlEscape(inv.Trim()) + "' and IsLock=0 and IsDeleted=0");
                }
                if (TestID != "")
                {
                    BLTest objBL = new BLTest();
                    obj = objBL.GetObject(Convert.ToInt32(TestID), 0);
                }
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        /// <summary>
        /// Returns every unlocked, undeleted test name for autocomplete. Like AutoCompleteMedName,
        /// it has no exception handling.
        /// </summary>
        [WebMethod]
        public static string[] AutoCompleteInvName()
        {
            if (!UserSession.CheckSession()) { return null; }
            var dt = new DataTable();
            dt = GlobalMethods.GetDataTableByQuery("Select TestID,TestCode,TestName From tbTest where isLock=0 and IsDeleted=0");
            return (from k in dt.Rows.OfType<DataRow>() select k["TestName"].ToString()).ToArray();
        }
        /// <summary>
        /// Same pattern as GetChiefComplaintList, using the "OPD Diagnosis" category.
        /// </summary>
        [WebMethod]
        public static BOMasterDetailList GetDiagnoseList()
        {
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BOMasterDetailList obj = new BOMasterDetailList();
            try
            {
                obj = GlobalMethods.GetMasterDetailList("OPD Diagnosis");
                return obj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return obj;
            }
        }
        #endregion Webservice
    }
}

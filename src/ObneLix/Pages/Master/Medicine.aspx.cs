/*
 * Backs a medicine master page that also maintains the salt list, with nearly all work done by
 * static page methods called from client script. On first load the type, salt and company
 * dropdowns are filled by calling BindComboBox on the server. Each list is headed by a
 * "--Select--" entry with ID 0. The page methods check the session first and return null when it
 * has expired. Medicine and salt saves and deletes also check the add, modify or delete rights of
 * the referring form, then hand off to BLMedicine or BLSalt. Code checks build SQL filter text for
 * GlobalMethods.CheckDuplicateCode, and Print returns a report URL rather than producing output.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using Common;
using System.Web.Services;
using Security.BusinessLogic.UserAccess;

namespace ObneLix.Pages.Master


{
    public class Medicine : PageBase
    {
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {             
                BindAllCombobox();
            }
        }
        #endregion


        protected HiddenField hdfMedID;
        protected HiddenField hdfSaltID;
        protected DropDownList ddlSalt;
        protected DropDownList ddlType;
        protected DropDownList ddlDosage;
        protected DropDownList ddlCompany;
        protected RadioButton RadioButton1;
        protected RadioButton RadioButton2;
        protected CheckBox chkLock;
        protected HtmlInputButton btnSave;
        protected HtmlInputButton btnPrint;
        protected HtmlInputButton btnDelete;
        protected CheckBox chkSaltLock;
        protected HtmlInputButton btnSaveSalt;
        protected HtmlInputButton btnDeleteSalt;

        /// <summary>
        /// Reuses the BindComboBox page method on the server. The DataTextField and DataValueField
        /// names must match the properties of the objects it returns: BOMasterDetail for type and
        /// company, BOSalt for salt.
        /// </summary>
        private void BindAllCombobox()
        {
            ddlType.DataSource = BindComboBox("ddlType");
            ddlType.DataTextField = "FieldValue";
            ddlType.DataValueField = "MasterDetailID";
            ddlType.DataBind();

            ddlSalt.DataSource = BindComboBox("ddlSalt");
            ddlSalt.DataTextField = "SaltName";
            ddlSalt.DataValueField = "SaltID";
            ddlSalt.DataBind();

            ddlCompany.DataSource = BindComboBox("ddlCompany");
            ddlCompany.DataTextField = "FieldValue";
            ddlCompany.DataValueField = "MasterDetailID";
            ddlCompany.DataBind();
        }

        [WebMethod]
        public static object BindComboBox(string BindFor)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            if (BindFor == "ddlType")
            {
                BOMasterDetail objMasterDetail = new BOMasterDetail();
                objMasterDetail.MasterDetailID = 0;
                objMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList objmasterdetaillist = new BOMasterDetailList();
                objmasterdetaillist = GlobalMethods.GetMasterDetailList("Medicine Type");
                // Inserting after the fetch puts the placeholder first, so index 0 is "--Select--"
                // with ID 0 and the real entries follow.
                objmasterdetaillist.Insert(0, objMasterDetail);
                return objmasterdetaillist;
            }
            else if (BindFor == "ddlSalt")
            {
                BLSalt blSalt = new BLSalt();
                BOSalt saltobj = new BOSalt();
                saltobj.SaltID = 0;
                saltobj.SaltName = "--Select--";
                // Salts here come from GetObjectList(1), while GetSaltMaster uses
                // GetObjectList(0). The argument is passed straight to BLSalt.
                BOSaltList saltlist = blSalt.GetObjectList(1);
                saltlist.Insert(0, saltobj);
                return saltlist;
            }
            else if (BindFor == "ddlCompany")
            {
                BOMasterDetail objMasterDetail = new BOMasterDetail();
                objMasterDetail.MasterDetailID = 0;
                objMasterDetail.FieldValue = "--Select--";
                BOMasterDetailList objmasterdetaillist = new BOMasterDetailList();
                // Same as the type list, but fetched under the "Medicine Company" master name.
                objmasterdetaillist = GlobalMethods.GetMasterDetailList("Medicine Company");
                objmasterdetaillist.Insert(0, objMasterDetail);
                return objmasterdetaillist;
            }
            else
            { return null; }

        }


        [WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            // Trims the code and doubles single quotes before embedding it in the filter. For
            // example, ID 5 and code " O'X " give MedCode='O''X' and MedID<>5, so a record never
            // clashes with itself. ID 0 checks against every row whose MedID is not 0.
            if (Common.GlobalMethods.CheckDuplicateCode("tbMedicine", "MedCode='" + Code.Trim().Replace("'", "''") + "' and MedID<>" + ID + ""))
            {
                return "1"; //Already Exists
            }
            else
            {
                return "0"; //NotExists
            }



        }

        [WebMethod]
        public static string  GetMedicineIDByCode(string Code)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }


            // Only rows with IsDeleted=0 are searched, so a deleted medicine's code is reported as
            // not found.
            string ID = Common.GlobalMethods.GetColumnValue("tbMedicine", "MedID", "IsDeleted=0 and MedCode='" + Code.Trim().Replace("'", "''") + "'");
            // An empty result means no match and maps to "0". Otherwise the found MedID is
            // returned as text.
            if (ID != "")
            {
                return ID; //Already Exists
            }
            else
            {
                return "0"; //NotExists
            }



        }

        [WebMethod]
        public static BOMedicine GetMedicineById(int MedID)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLMedicine blmed = new BLMedicine();
            BOMedicine medobj = new BOMedicine();
            try
            {
                // If GetObject throws, medobj still holds the empty object made above, so the
                // caller gets a blank medicine rather than null.
                medobj = blmed.GetObject(MedID);
                return medobj;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return medobj;
            }

        }

        [WebMethod]
        public static string SaveMedicine(BOMedicine obj)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            try
            {
                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                // A zero MedID means a new medicine and needs the add right; otherwise the modify
                // right is needed. Without it the caller gets null, the same as on an expired
                // session.
                if (obj.MedID == 0 ? !formAuthority.CanAdd : !formAuthority.CanModify)
                    return null;
                BLMedicine blmed = new BLMedicine();

                // LoginID comes from the session user, not from the client.
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;

                blmed.SaveData(obj);

                // The message depends on the MedID the client sent: zero reports a save, anything
                // else an update.
                if (obj.MedID == 0)
                {
                    return "Save Successfully";
                }
                else
                {
                    return "Update Successfully";
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // The exception text goes back in place of the success message, so the client
                // displays it as the result.
                return ex.Message;
            }

        }

        [WebMethod]
        public static List<BOMedicine> GetMedicineList()
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }
            List<BOMedicine> medLst = new List<BOMedicine>();
            BLMedicine blmedicine = new BLMedicine();
            medLst = blmedicine.GetObjectList(0);
            return medLst;


        }

        [WebMethod]
        public static string DeleteMed(int MedID)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLMedicine blmedicine = new BLMedicine();
            try
            {
                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                // Rights are read inside the try, so a failure to resolve them is logged and its
                // message returned like any delete error.
                if (!formAuthority.CanDelete)
                    return null;
                blmedicine.Delete(MedID, Common.GlobalProperties.UserLogin.UserID);
                return "Deleted Successfully";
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
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            try
            {
                // IDs of zero or below return "Error" instead of a URL, so the client has to
                // compare against that string.
                if (ID <= 0)
                {
                    return "Error";
                }

                // Clears any report dataset left in the session before the caller is sent to the
                // report page.
                System.Web.HttpContext.Current.Session["dsReportData"] = null;
                // The form ID is the text after the last '=' in the referrer's query, as in
                // FillDetails. For example, a referrer of "?ID=12" gives "12".
                string formid = System.Web.HttpContext.Current.Request.UrlReferrer.Query.Substring(System.Web.HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_Medicine";
                string ID1 = ID.ToString();
                // With form 12 and ID 7 this yields
                // "@FormID=12&@ID=7&procName=usp_REPORT_Medicine", which is appended after "?" to
                // the resolved DisplayReport.aspx address.
                string Parameters = "@FormID=" + formid + "&@ID=" + ID1 + "&procName=" + procName;

                // Resolves the path through the current handler cast to Page. If the handler is
                // not a Page, the cast throws and the catch returns the exception message.
                string ResolveReportUrl = ((Page)System.Web.HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");

                string url = ResolveReportUrl + "?" + Parameters;

                return url;
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                // Errors come back as plain message text, in the same string slot as the URL.
                return ex.Message;
            }

        }


        #region WebMethods
        [WebMethod]
        public static BOSaltList GetSaltMaster()
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOSaltList blSalt = new BOSaltList();
            BLSalt objsalt = new BLSalt();
            blSalt = objsalt.GetObjectList(0);
            return blSalt;

        }

        [WebMethod]
        public static BOResultMsg SaveSalt(BOSalt obj)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOResultMsg res = new BOResultMsg();
            try
            {
                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                // Denied rights return null, not a BOResultMsg, so the client sees the same result
                // as for an expired session.
                if (obj.SaltID == 0 ? !formAuthority.CanAdd : !formAuthority.CanModify)
                    return null;
                BLSalt blsalt = new BLSalt();
                obj.LoginID = Common.GlobalProperties.UserLogin.UserID;
                // MsgID holds whatever BLSalt.SaveSalt returns. The catch sets it to 0 alongside
                // the error text.
                res.MsgID = blsalt.SaveSalt(obj);
                if (obj.SaltID == 0)
                {
                    res.Msg = "Save Successfully";
                }
                else
                {
                    res.Msg = "Update Successfully";
                }
                return res;

            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                res.MsgID = 0;
                res.Msg = ex.Message;
                return res;
            }

        }

        [WebMethod]
        public static BOSalt GetSaltById(int SaltID)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BOSalt salt = new BOSalt();
            BLSalt objSalt = new BLSalt();
            salt = objSalt.GetObject(SaltID);
            return salt;

        }

        [WebMethod]
        public static string DeleteSalt(int SaltID)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }

            BLSalt objSalt = new BLSalt();
            try
            {
                UserFormAuthority formAuthority = UserFormAuthority.OfReferrer();
                // Same rule as DeleteMed: only the delete right of the referring form is checked.
                if (!formAuthority.CanDelete)
                    return null;
                objSalt.Delete(SaltID, Common.GlobalProperties.UserLogin.UserID);
                return "Deleted Successfully";
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                return ex.Message;
            }

        }

        [WebMethod]
        public static string CheckSaltExist(int ID, string Salt)
        {
            //check if session is out
            if (!UserSession.CheckSession())
            {
                return null;
            }
            // Same filter pattern as CheckCodeExist, on SaltName, with the current SaltID
            // excluded. For example, ID 0 and "Zinc" give SaltName='Zinc' and SaltID<>0.
            if (Common.GlobalMethods.CheckDuplicateCode("tbSalt", "SaltName='" + Salt.Trim().Replace("'", "''") + "' and SaltID<>" + ID))
            {
                return "1"; //Already Exists
            }
            else
            {
                return "0"; //NotExists
            }



        }

        #endregion

        #region Properties

        public MasterPageMain Master
        {
            // Typed access to the master page. It throws InvalidCastException if the page runs
            // under another master type.
            get { return (MasterPageMain)base.Master; }

        }
        #endregion


    }
}

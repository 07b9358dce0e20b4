/*
 * Imports items and vendors from an uploaded Excel workbook into the database. Page_Load records
 * the current user and form ID and enforces browse rights. btnsave_Click then saves the upload
 * under ~/Files and reads the item sheet, then the vendor sheet, through the ACE OLE DB provider.
 * For each new name it generates a code and inserts a row through a stored procedure. itemexist
 * looks up existing names and codes, and saveTest and SaveVendor do the inserts using the LoginID
 * that Page_Load stored in view state earlier in the page life cycle.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace ObneLix.Pages.Master
{
    public class UtilityMaster : PageBase
    {
        int i = 1;
        private ScriptManager ScriptManager;
        protected FileUpload file;
        protected Button btnsave;
        protected Panel show;
        protected Panel Panel1;
        #region Properties

        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                    return Convert.ToInt32(ViewState["LoginID"]);
                else
                    return Convert.ToInt32(0);
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }

        #endregion
        
        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // A missing or non-numeric ID query value throws here, before the rights check.
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());
            if (!FormAuthority.CanBrowse)
            {
                // Response.Redirect ends the request, so users without browse rights never reach
                // the upload handler.
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            if (!IsPostBack)
            {
            }
        }
        #endregion
        #region Controls Event



        #endregion
        #region Methods

        #endregion

        #region WebMethods

        #endregion

        protected void btnsave_Click(object sender, EventArgs e)
        {
            try

            {
                int id = 0;
                string itemcode;
                int vendorint = 0;
                string filename = Path.GetFileName(file.FileName);
                // Spaces are removed from the name, which is also the name used for the saved
                // copy, so "stock list.xlsx" is stored as "stocklist.xlsx".
                filename = filename.Replace(" ", "");
                // Anything but .xls, .xlsx, .xlsm or .xlsb returns silently, with no message
                // shown.
                if (!IsSpreadsheetFile(filename))
                {
                    return;
                }
                file.SaveAs(Server.MapPath(this.Page.ResolveClientUrl("~/Files/")) + filename);
                string filepath = Server.MapPath(this.Page.ResolveClientUrl("~/Files/")) + filename;
                //Importing Item in Database
                OleDbConnection excelCon = new OleDbConnection("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = " + filepath + "; Extended Properties=" + ExcelVersion(filename) + "; Persist Security Info = False");
                // The connection's Extended Properties come from ExcelVersion, so the provider
                // opens the file in the format its extension names.
                excelCon.Open();
                // Reads the sheet named item. Columns are taken by position, with column 2 as the
                // item name.
                OleDbCommand oda = new OleDbCommand("select * from [item$]", excelCon);


                OleDbDataReader dr = oda.ExecuteReader();
                while (dr.Read())
                {
                    itemcode = dr[1].ToString();
                    String itemname = dr[2].ToString();

                    // A row is imported only if it has a name and no tbitem row already has that
                    // ItemName.
                    if (itemname.Length > 0 && !itemexist(itemname, "tbitem", "itemcode", "ItemName"))
                    {
                        // The code is the first three characters of the name (fewer for short
                        // names) plus the running counter. For example, "Paracetamol" with id 0
                        // gives "Par0", and if that code exists the loop tries "Par1", "Par2" and
                        // so on.
                        itemcode = itemname.Substring(0, Math.Min(3, itemname.Length)) + id;
                        while (itemexist(itemcode, "tbitem", "itemcode", "itemcode"))
                        {
                            id = id + 1;
                            itemcode = itemname.Substring(0, Math.Min(3, itemname.Length)) + id;
                        }
                        saveTest(itemcode, itemname);
                        // The counter is shared across all rows and only grows. The next item
                        // continues from the following number, so "Aspirin" after "Par1" starts at
                        // "Asp2".
                        id = id + 1;
                    }
                }
                excelCon.Close();
                excelCon.Dispose();



                //Reading Vendor From Excel Sheet and dumping in Database

                OleDbConnection excelCon2 = new OleDbConnection("Provider = Microsoft.ACE.OLEDB.12.0; Data Source = " + filepath + "; Extended Properties=" + ExcelVersion(filename) + "; Persist Security Info = False");
                excelCon2.Open();
                // The vendor sheet is read only after the item sheet has been fully processed, so
                // an error during the item import skips the vendors entirely.
                OleDbCommand oda2 = new OleDbCommand("select * from [vendor$]", excelCon2);
                OleDbDataReader drl = oda2.ExecuteReader();
                while (drl.Read())
                {
                    String vendorname = drl[2].ToString();
                    // Vendors are matched on VendorName, and names already present are skipped.
                    if (vendorname.Length > 0 && !itemexist(vendorname, "tbvendor", "vendorid", "VendorName"))
                    {
                        // The code is the name's first letter plus a counter that starts at 0 on
                        // each upload and advances only after a vendor is saved. The first two new
                        // vendors "Alpha" and "Beta" therefore give "A0" and "B1".
                        string vendorcode = vendorname.Substring(0, 1) + vendorint;
                        SaveVendor(vendorname, vendorcode);
                        vendorint = vendorint + 1;
                    }
                }
                excelCon2.Close();
                excelCon2.Dispose();




                Panel1.Visible = true;
                // The success notice is written into the response as a script that calls alertify
                // in the browser.
                Response.Write("<script>alertify.success('Your Item Has Been Upload Successfully')</script>");
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and control characters so the exception
                // text stays inside the script's quoted string.
                Response.Write("<script>alertify.error('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')</script>");
            }
        }
        /// <summary>
        /// Maps the extension to the ACE Extended Properties value: Excel 12.0 variants for the
        /// newer formats, and Excel 8.0 for .xls, any other extension or a null name.
        /// </summary>
        private static string ExcelVersion(string filename)
        {
            switch (Path.GetExtension(filename ?? "").ToLowerInvariant())
            {
                case ".xlsx": return "Excel 12.0 Xml";
                case ".xlsm": return "Excel 12.0 Macro";
                case ".xlsb": return "Excel 12.0";
                default: return "Excel 8.0";
            }
        }
        private static bool IsSpreadsheetFile(string filename)
        {
            // The comparison is case-insensitive, so "DATA.XLSX" passes. A name without an
            // extension gives "" and fails.
            string extension = Path.GetExtension(filename ?? "").ToLowerInvariant();
            return extension == ".xls" || extension == ".xlsx" || extension == ".xlsm" || extension == ".xlsb";
        }
        private bool itemexist(string item, string tablename, string colname, string col)
        {
            string name = "";
            SqlDataAdapter adapter = new SqlDataAdapter();
            SqlDataReader reader;

            string strcon = Common.AppConfiguration.ConnectionString();
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("usp_MASTERS_GetValue", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@TableName", tablename);
            cmd.Parameters.AddWithValue("@ColumnName", colname);
            // The lookup value is embedded in the WHERE text with single quotes doubled, so O'Neil
            // becomes col='O''Neil'.
            cmd.Parameters.AddWithValue("@WhereClause", col + "='" + item.Replace("'", "''") + "'");
            con.Open();
            reader = cmd.ExecuteReader();
            // Only the last row's first column is kept. The result is true when that value is
            // non-empty, so a match whose returned column is NULL or empty counts as absent.
            while (reader.Read())
            {
                name = reader[0].ToString();
            }
            con.Close();
            if (name == "")
            {
                return false;
            }

            return true;
        }
        private void saveTest(string code, string name)
        {


            string strcon =Common.AppConfiguration.ConnectionString();
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("usp_MASTERS_InsertItem", con);
            cmd.CommandType = CommandType.StoredProcedure;

            // ItemID 0 with ItemCode and ItemName from the sheet. The name doubles as PrintName,
            // and every other field is a fixed default.
            cmd.Parameters.AddWithValue("@ItemID", 0);
            cmd.Parameters.AddWithValue("@ItemCode", code);
            cmd.Parameters.AddWithValue("@ItemName", name);
            cmd.Parameters.AddWithValue("@PrintName", name);
            cmd.Parameters.AddWithValue("@LedgerID", 1);
            cmd.Parameters.AddWithValue("@ItemCompanyID", 1);
            cmd.Parameters.AddWithValue("@Packing", "");
            cmd.Parameters.AddWithValue("@Conversions", "");
            cmd.Parameters.AddWithValue("@BoxQty", "");
            cmd.Parameters.AddWithValue("@Tax", "");
            cmd.Parameters.AddWithValue("@HSNID", 1);
            cmd.Parameters.AddWithValue("@GST", 0);
            cmd.Parameters.AddWithValue("@TypeID", 1);
            cmd.Parameters.AddWithValue("@Location", "");
            cmd.Parameters.AddWithValue("@IsDecimal", "");
            cmd.Parameters.AddWithValue("@Negative", "");
            cmd.Parameters.AddWithValue("@Unit", "");
            cmd.Parameters.AddWithValue("@Deal", "");
            cmd.Parameters.AddWithValue("@Free", 0);
            cmd.Parameters.AddWithValue("@MinStock", 0);

            cmd.Parameters.AddWithValue("@SaltID", 1);
            cmd.Parameters.AddWithValue("@Narcotic", "No");
            cmd.Parameters.AddWithValue("@ScheduleH1", "No");
            cmd.Parameters.AddWithValue("@ScheduleH", "No");


            cmd.Parameters.AddWithValue("@MRP", 0);
            cmd.Parameters.AddWithValue("@PRate", 0);
            cmd.Parameters.AddWithValue("@SRate", 0);
            cmd.Parameters.AddWithValue("@ApplyBatch", "Yes");
            cmd.Parameters.AddWithValue("@MinExp", 0);
            cmd.Parameters.AddWithValue("@IsLock", 0);



            // LoginID is the view-state value that Page_Load set for the current user.
            cmd.Parameters.AddWithValue("@LoginID", LoginID);


            con.Open();
            int ass = cmd.ExecuteNonQuery();
            con.Close();


            i++;
        }
        private void SaveVendor(string Name, string code)
        {



            string strcon = Common.AppConfiguration.ConnectionString();
            SqlConnection con = new SqlConnection(strcon);
            SqlCommand cmd = new SqlCommand("usp_MASTERS_InsertVendor", con);
            cmd.CommandType = CommandType.StoredProcedure;

            // As with items, only the code and name come from the sheet, and the remaining fields
            // are fixed.
            cmd.Parameters.AddWithValue("@VendorID", 0);
            cmd.Parameters.AddWithValue("@Category", "90");
            cmd.Parameters.AddWithValue("@VendorCode", code);
            cmd.Parameters.AddWithValue("@VendorName", Name);
            cmd.Parameters.AddWithValue("@GroupID", 90);
            cmd.Parameters.AddWithValue("@NatureID", 66);
            cmd.Parameters.AddWithValue("@Address", "");
            cmd.Parameters.AddWithValue("@Pin", "");
            cmd.Parameters.AddWithValue("@StateID", 1);
            cmd.Parameters.AddWithValue("@CityID", 1);
            cmd.Parameters.AddWithValue("@Mobile", "");
            cmd.Parameters.AddWithValue("@Mobile2", "");
            cmd.Parameters.AddWithValue("@Email", "");
            cmd.Parameters.AddWithValue("@GSTIN", "");
            cmd.Parameters.AddWithValue("@PANNo", "");
            cmd.Parameters.AddWithValue("@DLNo", "");
            cmd.Parameters.AddWithValue("@CrLimit", 0);
            cmd.Parameters.AddWithValue("@Opening", 0);
            cmd.Parameters.AddWithValue("@Discount", 0);
            cmd.Parameters.AddWithValue("@Type", "");
            cmd.Parameters.AddWithValue("@PayMode", "");


            cmd.Parameters.AddWithValue("@IsLock", 0);
            cmd.Parameters.AddWithValue("@LoginId", LoginID);


            con.Open();
            int ass = cmd.ExecuteNonQuery();
            con.Close();


            i++;
        }
    }
}

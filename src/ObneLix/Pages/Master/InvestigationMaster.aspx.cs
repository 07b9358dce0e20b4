/*
 * Drives a web form for creating, loading, editing and deleting one test record, with a header of
 * fields and a grid of item rows beneath it. The grid's rows live in a list kept in
 * Session["BOTestItemList"], and most grid text boxes have a TextChanged handler that writes one
 * field into the list entry at the row's index, rebinds the grid from the list and moves the
 * cursor to the next box. The grid's Select command stores the chosen row in ViewState["RIndex"],
 * which the add-row, delete-row and font buttons read on later postbacks. Save validates the
 * header, builds a BOTest from the controls and the session list, and hands it to BLTest. Loading
 * runs from the ID held in hdfTestID, and static page methods answer client script after a session
 * check.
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
using Security.BusinessLogic.UserAccess;
using Common;
using System.Data.SqlClient;
using System.Web.Services;
using System.Drawing;

namespace ObneLix.Pages.Master
{
    public partial class InvestigationMaster : PageBase
    {
        /// <summary>
        /// Row index read from ViewState["RIndex"] by the button handlers and set by the Select
        /// command; as a plain field it lasts only for one request, so ViewState is what carries
        /// the selection between postbacks.
        /// </summary>
        int Index;
        string Columns;
        /// <summary>
        /// Taken from the master page in Page_Load and used for SetFocus, so it is null in any code
        /// that runs before Page_Load.
        /// </summary>
        ScriptManager scriptManager;
        /// <summary>
        /// Hides the base Master with a typed cast; if the page were placed on a different master
        /// page, the cast would throw InvalidCastException on first use.
        /// </summary>
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }
        /// <summary>
        /// A single business-logic instance per page object, and so per request; it is shared by
        /// row deletion, code expansion, save, load and delete.
        /// </summary>
        BLTest oblObj = new BLTest();

        /// <summary>
        /// Kept in ViewState and reads as 0 when absent; Page_Load overwrites it from the global
        /// user login on every request, so the stored value never outlives one request in practice.
        /// </summary>
        private int LoginID
        {
            get
            {
                if (ViewState["LoginID"] != null)
                {
                    return (Convert.ToInt32(ViewState["LoginID"]));
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["LoginID"] = value;
            }
        }
        /// <summary>
        /// Identifies the loaded test: 0 means a new record. It is set when a record is loaded or
        /// deleted and reset by EmptyRecord. Save uses it to decide whether to renumber the print
        /// serial and to send the ID, and the duplicate-code check uses it to exclude the record
        /// itself.
        /// </summary>
        private int TestID
        {
            get
            {
                if (ViewState["TestID"] != null)
                {
                    return (Convert.ToInt32(ViewState["TestID"]));
                }
                else
                {
                    return Convert.ToInt32(0);
                }
            }
            set
            {
                ViewState["TestID"] = value;
            }
        }

        /// <summary>
        /// Page method for client script. It returns null when the session check fails, otherwise
        /// the full test list from GetObjectList(0, 0); being static, it can't touch any control or
        /// ViewState.
        /// </summary>
        [WebMethod]
        public static BOTestList BindGrid()
        {
            if (!UserSession.CheckSession())
                return null;
            BLTest objTest = new BLTest();
            BOTestList objList = objTest.GetObjectList(0, 0);
            return objList;
        }

        /// <summary>
        /// Records the form ID and then sets the visibility of the save, delete and print buttons
        /// from the matching FormAuthority flags. Each button is set both ways on every request, so
        /// nothing depends on its earlier state. A user without browse rights is redirected, and
        /// Response.Redirect with one argument ends the response, so the rest of Page_Load doesn't
        /// run for them.
        /// </summary>
        private void validateFormOnLoad(short formid)
        {
            FormID = formid;
            if (!FormAuthority.CanAdd)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;

            if (!FormAuthority.CanDelete)
                btnDelete.Visible = false;
            else
                btnDelete.Visible = true;

            if (!FormAuthority.CanPrint)
                btnPrint.Visible = false;
            else
                btnPrint.Visible = true;

            if (!FormAuthority.CanBrowse)
                Response.Redirect("/Default.aspx");
        }
        /// <summary>
        /// Runs on every request, postbacks included, so the query-string ID and permissions are
        /// checked each time. Only the first request binds the drop-downs, creates the one blank
        /// grid row and proposes a print serial number, because repeating these on a postback would
        /// wipe the user's selections and grid edits.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            scriptManager = Master.MasterScriptManager;
            this.Master.SetPageTitle("Investigation Master");
            LoginID = Common.GlobalProperties.UserLogin.UserID;
            // The query string must carry a numeric ID that fits in a short: a missing key makes
            // ToString throw NullReferenceException, and non-numeric text makes Convert.ToInt16
            // throw FormatException.
            validateFormOnLoad(Convert.ToInt16((Request.QueryString["ID"].ToString())));
            if (!IsPostBack)
            {
                BindComboBoxs();
                GridStructure();
                // Proposes a print serial from GetMaxNo over tbTest.PrintSNo; btnSave_Click
                // compares the typed value against this number again for new records, because
                // another user may have saved in the meantime.
                txtSNo.Text = Convert.ToString(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));
                txtCode.Focus();
            }
        }

        /// <summary>
        /// Fills the four drop-downs and puts one "--Select--" item with value "0" at index 0 of
        /// each, which ValidateMaster and EmptyRecord rely on by treating index 0 as "nothing
        /// chosen". It is called on the first load and by EmptyRecord; DataBind replaces the bound
        /// items, so any extra items added while loading a record are dropped.
        /// </summary>
        private void BindComboBoxs()
        {
            ListItem item = new ListItem();
            item.Text = "--Select--";
            item.Value = "0";

            BLTestGroup objBLG = new BLTestGroup();
            ddlGroup.DataSource = objBLG.GetObjectList(1);
            ddlGroup.DataTextField = "GroupName";
            ddlGroup.DataValueField = "GroupID";
            ddlGroup.DataBind();
            ddlGroup.Items.Insert(0, item);

            BLSample objBLS = new BLSample();
            ddlSample.DataSource = objBLS.GetObjectList(1);
            ddlSample.DataTextField = "SampleName";
            ddlSample.DataValueField = "SampleId";
            ddlSample.DataBind();
            ddlSample.Items.Insert(0, item);

            BLCompliment objBLC = new BLCompliment();
            BOComplimentList objBLCL = new BOComplimentList();
            objBLCL = objBLC.GetObjectList(1);
            // Rewrites each fetched object's CompCategory as "category|type|value" before binding,
            // so the shown text carries the type and amount that ValidateMaster later parses. For
            // example, category Staff, type Flat and value 50 become "Staff|Flat|50".
            objBLCL.ForEach(u =>
            {
                u.CompCategory = u.CompCategory.ToString() + '|' + u.CompType + '|' + u.CompValue.ToString();
            });
            ddlCompCat.DataSource = objBLCL;
            ddlCompCat.DataTextField = "CompCategory";
            ddlCompCat.DataValueField = "ComplimentID";
            ddlCompCat.DataBind();
            ddlCompCat.Items.Insert(0, item);

            ddlAnalyzer.DataSource = GlobalMethods.GetComboItemList("Analyzer");
            ddlAnalyzer.DataTextField = "ComboItem";
            ddlAnalyzer.DataValueField = "ComboID";
            ddlAnalyzer.DataBind();
            ddlAnalyzer.Items.Insert(0, item);
        }

        /// <summary>
        /// Resets the session list to a single empty item and binds it, so the grid shows one row
        /// of input boxes to type into; an empty list would bind no rows and leave nothing to edit.
        /// </summary>
        private void GridStructure()
        {
            Session["BOTestItemList"] = null;
            BOTestItemList testItemList = new BOTestItemList();
            BOTestItem BOTI = new BOTestItem();
            testItemList.Add(BOTI);
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            Session["BOTestItemList"] = testItemList;
        }

        /// <summary>
        /// Inserts a blank item just below the selected row: for example, with ViewState["RIndex"]
        /// 2, Index becomes 3 and the new item lands at list position 3. With no row selected, the
        /// null ViewState value converts to 0 and the blank row goes below the first row.
        /// </summary>
        protected void btnAddRow_Click(object sender, EventArgs e)
        {
            Index = Convert.ToInt32(ViewState["RIndex"]);
            InsertDeleteRow(Index + 1, "Insert");
        }

        /// <summary>
        /// An Index of 0 returns early, so the first row can't be removed, and neither can anything
        /// when no row has been selected (null converts to 0). The +1 matches InsertDeleteRow,
        /// which treats the delete index as one-based.
        /// </summary>
        protected void btnDeleteRow_Click(object sender, EventArgs e)
        {
            Index = Convert.ToInt32(ViewState["RIndex"]);
            if (Index == 0)
                return;
            InsertDeleteRow(Index + 1, "Delete");
        }

        /// <summary>
        /// Index is a zero-based insert position for "Insert" but a one-based row number for
        /// "Delete", which is why the delete branch works with Index - 1. When the session list is
        /// missing, nothing changes and the grid isn't rebound. The selection in ViewState isn't
        /// moved, so after a delete it points at the row that slid up into the removed row's place.
        /// </summary>
        public void InsertDeleteRow(int Index, string funcType)
        {
            BOTestItemList tempTestItemList = null;
            tempTestItemList = (BOTestItemList)Session["BOTestItemList"];
            if (tempTestItemList != null)
            {
                switch (funcType)
                {
                    case "Insert":
                        tempTestItemList.Insert(Index, new BOTestItem());
                        break;
                    case "Delete":
                        // A delete index past the end removes nothing, but the list is still
                        // stored and the grid is still rebound.
                        if (Index - 1 >= tempTestItemList.Count)
                            break;
                        // The database side is handled before the item leaves the list, using the
                        // row's own TestID and ItemID rather than the page's.
                        deleteitem(tempTestItemList[Index - 1].TestID, tempTestItemList[Index - 1].ItemID);
                        tempTestItemList.RemoveAt(Index - 1);
                        break;
                }
                Session["BOTestItemList"] = tempTestItemList;
                gvTestItem.DataSource = tempTestItemList;
                gvTestItem.DataBind();
            }
        }
        /// <summary>
        /// The TestID parameter hides the page's TestID property, so the value comes from the row.
        /// A row with TestID 0 (never saved) skips the existence check, leaving AllCount at 0, so
        /// "delete" is sent. When CheckTestItemExist reports a positive count, "keep" is sent
        /// instead. The return value mirrors the mode: 0 for "keep" and 1 for "delete".
        /// </summary>
        private int deleteitem(int TestID, int ItemID)
        {
            int AllCount = 0;
            if (TestID > 0)
                AllCount = oblObj.CheckTestItemExist(TestID, ItemID);
            if (AllCount > 0)
            {
                oblObj.UpdateTestItem(TestID, ItemID, LoginID, "keep");
                return 0;
            }
            else
            {
                oblObj.UpdateTestItem(TestID, ItemID, LoginID, "delete");
                return 1;
            }
        }

        /// <summary>
        /// Handles the first box in the row chain ISN, Name, DefaultResult, Unit, NRange, Male,
        /// Female, Day, Month, 1Year, 6Year, 12Year, Format, ARange, Formula, INTCodee, and then
        /// the next row's ISN. The row's RowIndex matches the list position because the grid is
        /// always bound straight from the session list in list order.
        /// </summary>
        protected void txtISN_TextChanged(object sender, EventArgs e)
        {
            TextBox txtISN = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtISN.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                // Without a session list, the text goes into a new item that no list holds, and an
                // empty list is stored and bound.
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.ISN = txtISN.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            // The control is looked up again through gvTestItem.Rows because DataBind rebuilt the
            // row controls, so references taken before the bind no longer belong to the rendered
            // grid.
            TextBox txtName = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtName");
            txtName.Focus();
        }

        /// <summary>
        /// Handles three cases. Blank text stores nothing and moves on to the default-result box;
        /// text starting with "@" replaces the row with the items of another test; any other text
        /// becomes the item name, and a spare blank row is added when the last row is named.
        /// </summary>
        protected void txtName_TextChanged(object sender, EventArgs e)
        {
            TextBox txtName = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtName.NamingContainer;
            int RIndex = gr.RowIndex;
            // Blank or whitespace-only text leaves the stored ItemName as it was; the empty catch
            // keeps a focus failure from breaking the postback.
            if (txtName.Text.Trim() == "")
            {
                try
                {
                    TextBox txtDefaultResult = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtDefaultResult");
                    txtDefaultResult.Focus();
                }
                catch { }
                return;
            }
            // Safe to take the first character here, since whitespace-only text returned above.
            // Text with a leading space, such as " @T01", goes to the plain-name branch.
            if (txtName.Text.Substring(0, 1) == "@")
            {
                BOTestItemList tempTestItemList = (BOTestItemList)Session["BOTestItemList"];
                // Strips the "@" to get the test code, for example "@T01" gives "T01".
                string TestCode = txtName.Text.Substring(1, txtName.Text.Length - 1);
                BOTestItemList newTestItemList = new BOTestItemList();
                newTestItemList = oblObj.GetTestItemByTestCode(TestCode);
                bool AddRow = false;
                BOTestItem TI = null;
                // Example: with the edited row at index 2 and three items A, B, C returned, i=0
                // removes row 2 and inserts A at 2, i=1 inserts B at 3, and i=2 inserts C at 4.
                // Rows that followed the edited row shift down by two. When the lookup returns
                // nothing, AddRow stays false, the list is unchanged and focus isn't moved.
                for (int i = 0; i < newTestItemList.Count; i++)
                {
                    TI = new BOTestItem();
                    TI = newTestItemList[i];
                    if (i == 0)
                    {
                        // Only the first copied item removes the "@" row, so that row is replaced
                        // rather than kept above the copied items.
                        tempTestItemList.RemoveAt(RIndex);
                    }
                    else
                    {
                        RIndex = RIndex + 1;
                    }
                    tempTestItemList.Insert(RIndex, TI);
                    AddRow = true;
                }
                // A blank row is appended at the end of the list, not after the inserted items.
                // RIndex becomes the position just past the last inserted item (5 in the example),
                // which is where focus goes, so when the edited row wasn't last, focus lands on
                // the row that followed it.
                if (AddRow)
                {
                    tempTestItemList.Add(new BOTestItem());
                    RIndex = RIndex + 1;
                }
                Session["BOTestItemList"] = tempTestItemList;
                gvTestItem.DataSource = tempTestItemList;
                gvTestItem.DataBind();
                if (AddRow)
                {
                    TextBox txtItemName = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtName");
                    txtItemName.Focus();
                }
            }
            else
            {
                BOTestItemList tempTestItemList = (BOTestItemList)Session["BOTestItemList"];
                BOTestItem TI = tempTestItemList[RIndex];
                TI.ItemName = txtName.Text;
                Session["BOTestItemList"] = tempTestItemList;
                gvTestItem.DataSource = tempTestItemList;
                gvTestItem.DataBind();
                // Naming the last row appends a blank one at position Count through
                // InsertDeleteRow, which rebinds again, so there is always a spare row to type
                // into. ValidateMaster depends on this when it demands at least two rows.
                if (RIndex == gvTestItem.Rows.Count - 1)
                {
                    InsertDeleteRow(RIndex + 1, "Insert");
                }
                TextBox txtDefaultResult = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtDefaultResult");
                txtDefaultResult.Focus();
            }

        }

        /// <summary>
        /// Stores DefaultResult for the row, rebinds, and then moves the cursor to the unit box in
        /// the same row.
        /// </summary>
        protected void txtDefaultResult_TextChanged(object sender, EventArgs e)
        {
            TextBox txtDefaultResult = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtDefaultResult.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.DefaultResult = txtDefaultResult.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtUnit");
            txt.Focus();
        }

        /// <summary>
        /// Stores Unit and then moves the cursor to the normal-range box.
        /// </summary>
        protected void txtUnit_TextChanged(object sender, EventArgs e)
        {
            TextBox txtUnit = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtUnit.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.Unit = txtUnit.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtNRange");
            txt.Focus();

        }

        /// <summary>
        /// Stores NormalRange and then moves on to the male box.
        /// </summary>
        protected void txtNRange_TextChanged(object sender, EventArgs e)
        {
            TextBox txtNRange = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtNRange.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.NormalRange = txtNRange.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtMale");
            txt.Focus();
        }

        /// <summary>
        /// Stores NormalMale and then moves on to the female box.
        /// </summary>
        protected void txtMale_TextChanged(object sender, EventArgs e)
        {
            TextBox txtMale = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtMale.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.NormalMale = txtMale.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtFemale");
            txt.Focus();
        }

        /// <summary>
        /// Stores NormalFemale and then moves on to the day box.
        /// </summary>
        protected void txtFemale_TextChanged(object sender, EventArgs e)
        {
            TextBox txtFemale = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtFemale.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.NormalFemale = txtFemale.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtDay");
            txt.Focus();
        }

        /// <summary>
        /// Stores NormalDay and then moves on to the month box.
        /// </summary>
        protected void txtDay_TextChanged(object sender, EventArgs e)
        {
            TextBox txtDay = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtDay.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.NormalDay = txtDay.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtMonth");
            txt.Focus();
        }

        /// <summary>
        /// The month box writes into NormalQuater, not into a field named for months; the cursor
        /// then goes to the 1-year box.
        /// </summary>
        protected void txtMonth_TextChanged(object sender, EventArgs e)
        {
            TextBox txtMonth = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtMonth.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.NormalQuater = txtMonth.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txt1Year");
            txt.Focus();
        }

        /// <summary>
        /// The 1-year box fills Normal1 and then moves on to the 6-year box.
        /// </summary>
        protected void txt1Year_TextChanged(object sender, EventArgs e)
        {
            TextBox txt1Year = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txt1Year.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.Normal1 = txt1Year.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txt6Year");
            txt.Focus();
        }

        /// <summary>
        /// The 6-year box fills Normal6 and then moves on to the 12-year box.
        /// </summary>
        protected void txt6Year_TextChanged(object sender, EventArgs e)
        {
            TextBox txt6Year = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txt6Year.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.Normal6 = txt6Year.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txt12Year");
            txt.Focus();
        }

        /// <summary>
        /// The 12-year box fills Normal12 and then moves on to the format box.
        /// </summary>
        protected void txt12Year_TextChanged(object sender, EventArgs e)
        {
            TextBox txt12Year = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txt12Year.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.Normal12 = txt12Year.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtFormat");
            txt.Focus();
        }

        /// <summary>
        /// The format box fills FormatResult and then moves on to the alarm-range box.
        /// </summary>
        protected void txtFormat_TextChanged(object sender, EventArgs e)
        {
            TextBox txtFormat = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtFormat.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.FormatResult = txtFormat.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtARange");
            txt.Focus();
        }

        /// <summary>
        /// The alarm-range box fills AlarmRange and then moves on to the formula box.
        /// </summary>
        protected void txtARange_TextChanged(object sender, EventArgs e)
        {
            TextBox txtARange = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtARange.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.AlarmRange = txtARange.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtFormula");
            txt.Focus();
        }

        /// <summary>
        /// Stores Formula and then moves on to the txtINTCodee box, the last in the row.
        /// </summary>
        protected void txtFormula_TextChanged(object sender, EventArgs e)
        {
            TextBox txtFormula = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtFormula.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.Formula = txtFormula.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtINTCodee");
            txt.Focus();
        }

        /// <summary>
        /// The last box in the chain stores INTCode and moves the cursor to the next row's ISN box.
        /// On the last row it stops without moving focus and without adding a row; new rows come
        /// from naming the last row.
        /// </summary>
        protected void txtINTCodee_TextChanged(object sender, EventArgs e)
        {
            TextBox txtINTCodee = (TextBox)sender;
            GridViewRow gr = (GridViewRow)txtINTCodee.NamingContainer;
            int RIndex = gr.RowIndex;
            BOTestItemList testItemList;
            BOTestItem TI;
            if (Session["BOTestItemList"] != null)
            {
                testItemList = (BOTestItemList)Session["BOTestItemList"];
                TI = testItemList[RIndex];
            }
            else
            {
                testItemList = new BOTestItemList();
                TI = new BOTestItem();
            }
            TI.INTCode = txtINTCodee.Text;
            Session["BOTestItemList"] = testItemList;
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
            // Checked after rebinding, because Rows[RIndex + 1] would be out of range on the last
            // row.
            if (gvTestItem.Rows.Count - 1 == RIndex)
            {
                return;
            }
            TextBox txt = (TextBox)gvTestItem.Rows[RIndex + 1].FindControl("txtISN");
            txt.Focus();
        }

        /// <summary>
        /// Flips one flag on the row's item, chosen by FontName, and then styles that row's name
        /// box according to FontType. MakeBold is true only when the flag was just turned on, and
        /// it drives every style, not only bold. The five button handlers pass matching pairs such
        /// as ("IsBold", "B"); a mismatched pair would flip one flag but style another. The grid
        /// isn't rebound here, so the style is applied to the current row controls, and the list is
        /// stored back to the session.
        /// </summary>
        private void ChangeFont(string FontName, string FontType, int RIndex)
        {
            BOTestItemList testItemList = (BOTestItemList)Session["BOTestItemList"];
            BOTestItem TI = testItemList[RIndex];
            bool MakeBold = false;
            if (FontName == "IsBold")
            {
                bool Bold = TI.IsBold;
                if (TI.IsBold)
                {
                    TI.IsBold = false;
                }
                else
                {
                    TI.IsBold = true;
                    MakeBold = true;
                }
            }
            else if (FontName == "IsItalic")
            {
                bool Italic = TI.IsItalic;
                if (TI.IsItalic)
                {
                    TI.IsItalic = false;
                }
                else
                {
                    TI.IsItalic = true;
                    MakeBold = true;
                }
            }
            else if (FontName == "IsUnderline")
            {
                bool Underline = TI.IsUnderLine;
                if (TI.IsUnderLine)
                {
                    TI.IsUnderLine = false;
                }
                else
                {
                    TI.IsUnderLine = true;
                    MakeBold = true;
                }
            }
            else if (FontName == "IsHeading")
            {
                bool Heading = TI.IsHeading;
                if (TI.IsHeading)
                {
                    TI.IsHeading = false;
                }
                else
                {
                    TI.IsHeading = true;
                    MakeBold = true;
                }
            }
            else if (FontName == "IsMethod")
            {
                bool Methodd = TI.IsMethod;
                if (TI.IsMethod)
                {
                    TI.IsMethod = false;
                }
                else
                {
                    TI.IsMethod = true;
                    MakeBold = true;
                }
            }
            // The "1"/"0" text written into the row's flag boxes mirrors the item flag, so the
            // row's controls show whether the flag is now on.
            TextBox btnN = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtName");
            TextBox txt1 = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtIsBold");
            TextBox txt2 = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtIsItalic");
            TextBox txt3 = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtIsUnderLine");
            TextBox txt4 = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtIsHeading");
            TextBox txt5 = (TextBox)gvTestItem.Rows[RIndex].FindControl("txtIsMethod");
            switch (FontType) {
                case "B":
                    btnN.ControlStyle.Font.Bold = MakeBold;
                    txt1.Text = MakeBold ? "1" : "0";
                    break;
                case "I":
                    btnN.ControlStyle.Font.Italic = MakeBold;
                    txt2.Text = MakeBold ? "1" : "0";
                    break;
                case "U":
                    btnN.ControlStyle.Font.Underline = MakeBold;
                    txt3.Text = MakeBold ? "1" : "0";
                    break;
                // Heading on sets the name font to 12 points and method on sets it to 7; turning
                // either off sets it to 10, because both share Font.Size, so the last toggle
                // decides the size.
                case "H":
                    if (MakeBold) { btnN.ControlStyle.Font.Size = 12; } else { btnN.ControlStyle.Font.Size = 10; }
                    txt4.Text = MakeBold ? "1" : "0";
                    break;
                case "M":
                    if (MakeBold) { btnN.ControlStyle.Font.Size = 7; } else { btnN.ControlStyle.Font.Size = 10; }
                    txt5.Text = MakeBold ? "1" : "0";
                    break;
            }
            Session["BOTestItemList"] = testItemList;
        }
        /// <summary>
        /// Uses the row saved by the grid's Select command; with no selection, the null converts to
        /// 0 and the first row is styled.
        /// </summary>
        protected void btnBold_Click(object sender, EventArgs e)
        {
            ChangeFont("IsBold", "B", Convert.ToInt32(ViewState["RIndex"]));
        }

        protected void btnItalic_Click(object sender, EventArgs e)
        {
            ChangeFont("IsItalic", "I", Convert.ToInt32(ViewState["RIndex"]));
        }

        protected void btnUnderline_Click(object sender, EventArgs e)
        {
            ChangeFont("IsUnderline", "U", Convert.ToInt32(ViewState["RIndex"]));
        }

        protected void btnHead_Click(object sender, EventArgs e)
        {
            ChangeFont("IsHeading", "H", Convert.ToInt32(ViewState["RIndex"]));
        }

        protected void btnMethod_Click(object sender, EventArgs e)
        {
            ChangeFont("IsMethod", "M", Convert.ToInt32(ViewState["RIndex"]));
        }

        /// <summary>
        /// Saves the clicked row in ViewState["RIndex"] so that later postbacks (add or delete row,
        /// font buttons) act on it; the Index field alone would be lost after this request. The
        /// cast requires the Select command to come from an ImageButton, otherwise it throws
        /// InvalidCastException.
        /// </summary>
        protected void gvTestItem_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                gvTestItem.EditRowStyle.Reset();
                ImageButton imgDel = ((ImageButton)e.CommandSource);
                GridViewRow gvr = (GridViewRow)imgDel.NamingContainer;
                Index = gvr.RowIndex;
                ViewState["RIndex"] = gvr.RowIndex;
                TextBox txt = (TextBox)gvTestItem.Rows[Index].FindControl("txtName");
                txt.Focus();
            }
        }

        /// <summary>
        /// Only rebinds from the session list and removes nothing, because row removal goes through
        /// btnDeleteRow_Click. Handling the event also stops GridView from throwing for an
        /// unhandled RowDeleting when it has no data source control.
        /// </summary>
        protected void gvTestItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            BOTestItemList testItemList = (BOTestItemList)Session["BOTestItemList"];
            gvTestItem.DataSource = testItemList;
            gvTestItem.DataBind();
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, showing an alertify
        /// message under the script key "msg" and focusing the faulty control. The order is code,
        /// initial, name, group, items, sample when the group needs one, duplicate code, and then
        /// the rate against the chosen compliment.
        /// </summary>
        private bool ValidateMaster()
        {
            if (txtCode.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Code is required')", true);
                scriptManager.SetFocus(txtCode);
                return false;
            }
            if (txtInitial.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Initial is required')", true);
                scriptManager.SetFocus(txtInitial);
                return false;
            }
            if (txtTestName.Text.Trim() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Test Name is required')", true);
                scriptManager.SetFocus(txtTestName);
                return false;
            }
            if (ddlGroup.SelectedIndex == 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Group is required')", true);
                scriptManager.SetFocus(ddlGroup);
                return false;
            }
            // A single row counts as no items, because that row is the blank one the grid starts
            // with; naming one item appends a spare row and brings the count to 2.
            if (gvTestItem.Rows.Count < 2 || gvTestItem.Rows[0].Cells[2].ToString() == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Test Items required')", true);
                scriptManager.SetFocus(gvTestItem);
                return false;
            }
            // The stored procedure answers per group; a result of 1 makes a sample mandatory, and
            // index 0 of ddlSample is the "--Select--" item.
            int SampleReq = GlobalMethods.GetResultInt("usp_MASTERS_GetSampleRequiredOrNot", "@GroupId", Convert.ToInt32(ddlGroup.SelectedValue));            
            if (SampleReq == 1 && ddlSample.SelectedIndex <= 0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Sample is required')", true);
                scriptManager.SetFocus(ddlSample);
                return false;
            }
            // Excluding the current TestID lets an edited record keep its own code, while a new
            // record (TestID 0) is compared against every row the filter matches. Single quotes
            // are doubled, so a code such as O'B is sent as 'O''B'.
            if (GlobalMethods.CheckDuplicateCode("tbTest", "TestCode='" + txtCode.Text.Trim().Replace("'", "''") + "' and TestID<>" + TestID))
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Test Code is already exist')", true);
                scriptManager.SetFocus(txtCode);
                return false;
            }
            // Parses the "category|type|value" text built in BindComboBoxs. For "Staff|Flat|50",
            // the text after the first '|' is "Flat|50", which is cut at the next '|' to "Flat";
            // because it isn't "%", the rate must be above 0 and at least 50, so 40 fails and 50
            // passes. A "%" type skips both rate checks.
            if (ddlCompCat.SelectedIndex>0)
            {
                string CompType = ddlCompCat.SelectedItem.Text.Substring(ddlCompCat.SelectedItem.Text.IndexOf('|') + 1);
                CompType = CompType.Substring(0, CompType.IndexOf('|'));
                if(CompType != "%")
                {
                    if (txtRate.Text == "" || Convert.ToDouble(txtRate.Text) <= 0)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Test Rate required')", true);
                        scriptManager.SetFocus(txtRate);
                        return false;
                    }
                    string ComplimentValue = ddlCompCat.SelectedItem.Text.Substring(ddlCompCat.SelectedItem.Text.LastIndexOf('|') + 1);
                    if (Convert.ToDouble(txtRate.Text) < Convert.ToDouble(ComplimentValue))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.log('Test Rate can not be less than compliment value.')", true);
                        scriptManager.SetFocus(txtRate);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills two defaults before validating: a blank initial takes the code, and for a new
        /// record the print serial is raised to the current maximum. Then a BOTest is built from
        /// the controls and the session item list, saved, and the form is reset for the next
        /// record. Any exception, including number parsing in ValidateMaster or here, is logged and
        /// answered with a generic alert.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                BOTest t = new BOTest();
               
                if (txtInitial.Text == "")
                {
                    txtInitial.Text = txtCode.Text;
                }
                if (TestID <= 0)
                {
                    // Example with a maximum of 15: a typed 12 becomes 15, a typed 20 stays 20,
                    // and blank or "0" becomes 15. Edited records (TestID > 0) keep whatever
                    // serial is typed.
                    int SNo = Convert.ToInt32(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));
                    if (txtSNo.Text != "" && txtSNo.Text!="0")
                    {
                        txtSNo.Text = Convert.ToInt32(txtSNo.Text) >= SNo ? txtSNo.Text : SNo.ToString();                        
                    }
                    else
                    {
                        txtSNo.Text = SNo.ToString();
                    }
                }
                if (ValidateMaster())
                {
                    t.TestID = TestID;
                    t.TestCode = txtCode.Text;
                    t.TestInitial = txtInitial.Text == "" ? t.TestCode : txtInitial.Text;
                    t.TestName = txtTestName.Text;
                    t.TestGroupID = Convert.ToInt32(ddlGroup.SelectedValue);
                    t.CompID = Convert.ToInt32(ddlCompCat.SelectedValue);
                    t.Analyzer = Convert.ToString(ddlAnalyzer.SelectedValue);
                    t.Rate = txtRate.Text == "" ? 0 : Convert.ToDouble(txtRate.Text);
                    t.RptDays = txtReportDays.Text == "" ? 0 : Convert.ToInt32(txtReportDays.Text);
                    t.PrintSNo = txtSNo.Text == "" ? 0 : Convert.ToInt32(txtSNo.Text);
                    t.PrintComment = Convert.ToBoolean(chkPrintFootNote.Checked);
                    t.SampleID = Convert.ToInt32(ddlSample.SelectedValue);
                    t.SampleDetail = txtSDetails.Text;
                    t.PrintNewPage = Convert.ToBoolean(chkPrintNewPage.Checked);
                    t.ShowInList =Convert.ToBoolean(chkShowInList.Checked == true ? 1 : 0);
                    t.TestWorksheet = hdfTestWorksheet.Value.ToString();
                    t.TestFor = ddlTestFor.SelectedValue.ToString();
                    t.ReportType = ddlReportType.SelectedValue.ToString();
                    t.DueDays = txtDueDays.Text == "" ? 0 : Convert.ToInt32(txtDueDays.Text);
                    t.IsNabl = Convert.ToBoolean(chkIsNABL.Checked == true ? 1 : 0);
                    t.IsBlank = Convert.ToBoolean(chkBlankStructure.Checked == true ? 1 : 0);
                    // This page always saves tests with IsProfile false.
                    t.IsProfile = Convert.ToBoolean(0);
                    t.IsHideLable = Convert.ToBoolean(chkHideLabel.Checked == true ? 1 : 0);
                    t.IsOutsource = Convert.ToBoolean(chkOutsource.Checked == true ? 1 : 0);
                    t.IsLock = Convert.ToBoolean(chkIsLock.Checked == true ? 1 : 0);
                    t.LoginID = LoginID;
                    t.TestItemList = new BOTestItemList();
                    // The session list is passed as it stands, including any blank rows left for
                    // typing; those rows are handed to SaveData with the rest.
                    t.TestItemList = (BOTestItemList)Session["BOTestItemList"];
                    oblObj.SaveData(t);
                    ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.success('Record save successfully')", true);
                    // After a successful save, the form goes back to a new-record state, with
                    // TestID 0 and one blank grid row.
                    EmptyRecord();
                }
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.error('Some Error Occured !')", true);
            }
        }

        /// <summary>
        /// Page method for the client: it returns the TestID of a non-deleted test with that code,
        /// "0" when the lookup gives an empty string, and null when the session check fails. Quotes
        /// in the code are doubled before being put into the filter.
        /// </summary>
        [WebMethod]
        public static string GetTestIDByTestCode(string Code)
        {
            if (!UserSession.CheckSession())
                return null;
            string ID = GlobalMethods.GetColumnValue("tbTest", "TestID", "IsDeleted=0 and TestCode='" + Code.Trim().Replace("'", "''") + "'");
            if (ID != "")
            {
                return ID;
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Loads the test whose ID is in hdfTestID into the form and grid; an empty or "0" value
        /// does nothing. For a drop-down whose bound items lack the stored value, an item is added
        /// with the name looked up by ID, because setting SelectedValue to a value missing from the
        /// list throws ArgumentOutOfRangeException. ddlTestFor and ddlReportType are set without
        /// that step, so a value absent from their items ends in the catch.
        /// </summary>
        protected void btnClose_Click(object sender, EventArgs e)
        {
            if (hdfTestID.Value != "" && hdfTestID.Value != "0")
            {
                BOTest t = null;
                try
                {
                    TestID = Convert.ToInt32(hdfTestID.Value);
                    t = oblObj.GetObject(TestID, 0);
                    hdfTestID.Value = TestID.ToString();
                    txtCode.Text = t.TestCode;
                    txtInitial.Text = t.TestInitial;
                    txtTestName.Text = t.TestName;
                    if (ddlGroup.Items.FindByValue(t.TestGroupID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbTestGroup", "GroupName", "GroupID='" + t.TestGroupID.ToString() + "'");
                        item.Value = t.TestGroupID.ToString();
                        ddlGroup.Items.Add(item);
                    }
                    ddlGroup.SelectedValue = t.TestGroupID.ToString();
                    if (ddlSample.Items.FindByValue(t.SampleID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbSample", "SampleName", "SampleId='" + t.SampleID.ToString() + "'");
                        item.Value = t.SampleID.ToString();
                        ddlSample.Items.Add(item);
                    }
                    ddlSample.SelectedValue = t.SampleID.ToString();
                    txtSDetails.Text = t.SampleDetail;
                    txtRate.Text = t.Rate.ToString();
                    if (ddlCompCat.Items.FindByValue(t.CompID.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbCompliment", "CompCategory", "ComplimentID='" + t.CompID.ToString() + "'");
                        item.Value = t.CompID.ToString();
                        ddlCompCat.Items.Add(item);
                    }
                    ddlCompCat.SelectedValue = t.CompID.ToString();                    
                    chkPrintFootNote.Checked = t.PrintComment;
                    chkPrintNewPage.Checked = t.PrintNewPage;
                    hdfComment.Value = "";
                    hdfTestWorksheet.Value = t.TestWorksheet.ToString();
                    txtReportDays.Text = t.RptDays.ToString();
                    txtDueDays.Text = t.DueDays.ToString();
                    txtSNo.Text = t.PrintSNo.ToString();
                    ddlTestFor.SelectedValue = t.TestFor.ToString();
                    if (ddlAnalyzer.Items.FindByValue(t.Analyzer.ToString()) == null)
                    {
                        ListItem item = new ListItem();
                        item.Text = GlobalMethods.GetColumnValue("tbComboList", "ComboItem", "ComboGp='Analyzer' and ComboID='" + t.Analyzer.ToString().Replace("'", "''") + "'");
                        item.Value = t.Analyzer.ToString();
                        ddlAnalyzer.Items.Add(item);
                    }
                    ddlAnalyzer.SelectedValue = t.Analyzer.ToString();
                    ddlReportType.SelectedValue = t.ReportType.ToString();
                    chkIsLock.Checked = t.IsLock;
                    chkHideLabel.Checked = t.IsHideLable;
                    chkShowInList.Checked = t.ShowInList;
                    chkIsNABL.Checked = t.IsNabl;
                    chkOutsource.Checked = t.IsOutsource;
                    chkBlankStructure.Checked = t.IsBlank;

                    // A loaded record is an update, so the save button now follows the modify
                    // right instead of the add right applied in Page_Load.
                    if (!FormAuthority.CanModify)
                        btnSave.Visible = false;
                    else
                        btnSave.Visible = true;

                    scriptManager.SetFocus(txtCode);
                    btnSave.Text = "Update";
                    // UpdatePanel.Update throws InvalidOperationException when the panel's
                    // UpdateMode is Always, so this call depends on the panel being conditional.
                    updPnlMain.Update();
                    // The loaded item list replaces the grid's list as it is; no blank row is
                    // added here, but naming the last row adds one.
                    Session["BOTestItemList"] = t.TestItemList;
                    gvTestItem.DataSource = t.TestItemList;
                    gvTestItem.DataBind();
                }
                catch (Exception ex)
                {
                    GlobalMethods.WriteError(ex.Message);
                    ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.error('Some Error Occured !')", true);
                }
            }
        }

        /// <summary>
        /// Returns the form to a new record. It rebinds the drop-downs, which drops any items added
        /// while loading, sets TestID to 0 and hdfTestID to "0", and clears every field. It then
        /// rebuilds the one-row grid and proposes the next print serial. It is used after save,
        /// after delete and by the refresh button.
        /// </summary>
        private void EmptyRecord()
        {
            BindComboBoxs();
            TestID = 0;
            hdfTestID.Value = "0";
            txtCode.Text = "";
            txtSNo.Text ="";
            txtInitial.Text = "";
            txtTestName.Text = "";
            ddlGroup.SelectedIndex = 0;
            ddlSample.SelectedIndex = 0;
            txtSDetails.Text = "";
            txtRate.Text = "";
            ddlCompCat.SelectedIndex = 0;           
            hdfComment.Value = "";
            hdfTestWorksheet.Value = "";
            txtReportDays.Text = "";
            txtDueDays.Text = "";
            txtSNo.Text = "";
            ddlTestFor.SelectedIndex = 0;
            ddlAnalyzer.SelectedIndex = 0;
            ddlReportType.SelectedIndex = 0;
            chkPrintFootNote.Checked = false;
            chkPrintNewPage.Checked = false;
            chkIsLock.Checked = false;
            chkHideLabel.Checked = false;
            chkShowInList.Checked = false;
            chkIsNABL.Checked = false;
            chkOutsource.Checked = false;
            chkBlankStructure.Checked = false;
            btnSave.Text = "Save";
            updPnlMain.Update();
            // The grid is cleared first; GridStructure then replaces the session list and binds
            // the single blank row.
            gvTestItem.DataSource = null;
            gvTestItem.DataBind();
            GridStructure();
            txtSNo.Text = Convert.ToString(GlobalMethods.GetMaxNo("tbTest", "PrintSNo", ""));           
            scriptManager.SetFocus("txtCode");
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            EmptyRecord();
        }

        /// <summary>
        /// Page method for duplicate checks from the client: "1" when another test with the same
        /// code exists, "0" otherwise, and null when the session check fails. Passing the record's
        /// own ID excludes it, so an edit isn't reported as its own duplicate; ID is an int, so it
        /// goes into the filter as digits.
        /// </summary>
        [WebMethod]
        public static string CheckCodeExist(int ID, string Code)
        {
            if (!UserSession.CheckSession())
                return null;
            if (GlobalMethods.CheckDuplicateCode("tbTest", "TestCode='" + Code.Trim().Replace("'", "''") + "' and TestID<>" + ID))
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }


        private void PrintReport(int ID)
        {
            if (ID <= 0)
                return;
            Session["dsReportData"] = null;
            // This local string takes the form ID from the query string again and hides the FormID
            // member for the rest of the method.
            string FormID = Request.QueryString["ID"].ToString();
            string procName = "usp_REPORT_InvestigationMaster";
            string strID = ID.ToString();
            string paraList = "@FormID=" + FormID + "&@ID=" + strID + "&procName=" + procName;
            ScriptManager.RegisterStartupScript(this, GetType(), "displayReport", "window.open('../../report/DisplayReport.aspx?" + paraList + "','_blank');", true);
        }
        /// <summary>
        /// Prints the test held in TestID, which is set only by loading a record; after a save or
        /// refresh TestID is 0 and PrintReport returns without opening anything. It also reapplies
        /// the modify right to the save button.
        /// </summary>
        protected void btnPrint_Click(object sender, EventArgs e)
        {
            if (!FormAuthority.CanModify)
                btnSave.Visible = false;
            else
                btnSave.Visible = true;
            PrintReport(TestID);
        }

        /// <summary>
        /// Deletes the record whose ID is in hdfTestID, which loading sets and EmptyRecord resets
        /// to "0". On success the form is reset; on failure the exception is logged and a generic
        /// alert is shown. Parsing the ID happens before the try, so it isn't covered by that
        /// catch.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            TestID = Convert.ToInt32(hdfTestID.Value);
            try
            {
                oblObj.Delete(TestID, LoginID);
                BindGrid();
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.success('Record deleted successfully')", true);
                EmptyRecord();
                updPnlMain.Update();
            }
            catch (Exception ex)
            {
                GlobalMethods.WriteError(ex.Message);
                ScriptManager.RegisterStartupScript(this, GetType(), "msg", "alertify.error('Some Error Occured !')", true);
            }
        }

        /// <summary>
        /// Only asks the browser to run searchtests(); nothing is looked up on the server during
        /// this postback.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "bSearchTests", "searchtests();", true);
        }
    }
}

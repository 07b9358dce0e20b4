/*
 * Builds the room status page. After checking browse rights, Page_Load fills a filter list with
 * All, Fill and Empty. The page script calls GetRoom to get table rows as an HTML string and Print
 * to get a report link. GetRoom groups rooms by ward and lays them out four to a row, with the
 * ward name in a first cell spanning all of that ward's rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using System.Web.Services;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using System.Collections.Generic;
using System.Linq;

namespace ObneLix.Pages.Transaction
{
    public partial class RoomStatus : PageBase
    {
        public MasterPages.MasterPageMain Master
        {
            get { return (MasterPages.MasterPageMain)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            FormID = Convert.ToInt16(Request.QueryString["ID"].ToString());

            if (!FormAuthority.CanBrowse)
            {
                Response.Redirect(this.Page.ResolveClientUrl("~/Default.aspx"));
            }

            ListItem l1 = new ListItem();
            l1.Value = "0";
            l1.Text = "All";
            ddlRoomType.Items.Add(l1);

            ListItem l2 = new ListItem();
            l2.Value = "1";
            l2.Text = "Fill";
            ddlRoomType.Items.Add(l2);

            ListItem l3 = new ListItem();
            l3.Value = "2";
            l3.Text = "Empty";
            ddlRoomType.Items.Add(l3);

            ddlRoomType.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the joined table rows, an empty string when there are no rooms, or null when the
        /// session has ended.
        /// </summary>
        [WebMethod]
        public static string GetRoom(int All = 0)
        {
            string v = "";

            #region Session Check
            if (!Security.BusinessLogic.UserAccess.UserSession.CheckSession())
                return null;
            #endregion

            List<BOWardRoomList> objlist = new List<BOWardRoomList>();
            List<BOWardRoomList> objWardList = new List<BOWardRoomList>();

            BLWard objBLObj = new BLWard();
            objlist = objBLObj.GetRoomStatusList(All);

            int i = 0;
            int count = 0;
            int cnt = 0; int noRequireRow = 0;

            int wID = 0;
            // Wards appear in the order they first occur in the returned list.
            var wardList = objlist.Select(p => p.WardID).Distinct().ToList();
            foreach (var item in wardList)
            {
                wID = item; count = 0; cnt = 0; noRequireRow = 0;

                count = objlist.Where(s => s.WardID == wID).Count();
                objWardList = objlist.Where(s => s.WardID == wID).ToList();

                // Rows per ward are count divided by 4, rounded up; for example 9 rooms give 2,
                // plus 1 for the remainder, so 3 rows.
                noRequireRow = count / 4;
                if (count % 4 > 0)
                { noRequireRow = noRequireRow + 1; }

                // i is the total number of rooms in wards already written, so objlist[i] is the
                // entry at that position, and its WardName labels the spanning cell.
                v = v + "<tr><td rowspan=" + (noRequireRow == 0 ? 1 : noRequireRow) + " class='designgrd' >" + objlist[i].WardName + "</td>";

                cnt = 0;
                foreach (BOWardRoomList obj in objWardList)
                {
                    // Before the 5th, 9th and later rooms, the current row is closed and a new one
                    // opened.
                    if (cnt > 0 && (cnt % 4) == 0)
                    {
                        v = v + "</tr><tr>";
                    }

                    // Occupied rooms show the encoded room number and patient, with Title as the
                    // tooltip.
                    if (obj.Patient != "")
                    {
                        v = v + "<td class='designfill' title='" + HttpUtility.HtmlEncode(obj.Title) + "'>" + HttpUtility.HtmlEncode(obj.RoomNo) + "<br/>" + HttpUtility.HtmlEncode(obj.Patient) + "</td>";
                    }
                    else
                    {
                        v = v + "<td class='designfree' >" + obj.RoomNo + "</td>";
                    }

                    cnt++;

                }

                if (cnt > 0)
                { i = i + cnt; }
                else if (cnt == 0)
                { i = i + 1; }

                int res = 0;
                res = (count % 4);
                // Pads the last row to four cells; for example 9 rooms leave 9 % 4 = 1, so 3 empty
                // cells are added.
                if (res > 0)
                {
                    res = (4 - res);
                    for (int j = 0; j < res; j++)
                    {
                        v = v + "<td class='designfree'></td>";
                    }
                }

                v = v + "</tr>";
            }
            return v;
        }

        [WebMethod]
        public static string Print(int All)
        {
            try
            {
                HttpContext.Current.Session["dsReportData"] = null;

                string FormID = HttpContext.Current.Request.UrlReferrer.Query.Substring(HttpContext.Current.Request.UrlReferrer.Query.LastIndexOf("=") + 1).ToString();
                string procName = "usp_REPORT_RoomStatus";
                string IDValue = All.ToString();

                string strPara = "@FormID=" + FormID + "&@ID=" + IDValue + "&procName=" + procName;
                string url = ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveClientUrl("~/report/DisplayReport.aspx");
                
                return url + "?" + strPara;
            }
            catch (Exception ex)
            {
                Common.GlobalMethods.WriteError(ex.Message);
                return ex.Message;             
            }
        }
    }
}

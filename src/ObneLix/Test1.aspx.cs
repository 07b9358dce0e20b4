/*
 * Page whose static GetRoom web method builds HTML table rows showing each ward's rooms, four to a
 * row. A room with a patient gets a filled cell with a tooltip, and a free room gets an
 * empty-style cell. The ward name sits in a first cell that spans all of that ward's rows, and a
 * short last row is padded with blank cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Masters.BusinessLogic;
using Masters.BusinessObjects;
using ObneLix.MasterPages;
using Security.BusinessLogic.UserAccess;
using System.Web.Services;
using System.Data;

namespace ObneLix
{
    public partial class Test1 : System.Web.UI.Page 
    {
        /// <summary>
        /// Callable from page script as a static page method; returns null when the user session
        /// check fails.
        /// </summary>
        [WebMethod]
        public static string GetRoom()
        {
            string ward = "";
            if (!UserSession.CheckSession())
            {
                return null;
            }
            BLWard blWard = new BLWard();
            int count = 0;
            List<BOWardRoomList> boListAll = new List<BOWardRoomList>();
            List<BOWardRoomList> boList = new List<BOWardRoomList>();
            boListAll = blWard.GetRoomStatusList(0);
            int totRow = 0;
            int totalCount = 0;
            int rows = 0;
            int Eqrow = 0;
            // Ward IDs come back in order of first appearance, and each ward's rooms are filtered
            // out of the full list again.
            List<int> WardList = boListAll.Select(p => p.WardID).Distinct().ToList();
            foreach (int wardID in WardList)
            {

                totalCount = boListAll.Where(s => s.WardID == wardID).Count();
                boList = boListAll.Where(s => s.WardID == wardID).ToList();

                // Lays out 4 room cells per row, so the ward cell spans one row per 4 rooms.
                rows = totalCount / 4;
                // For example, 10 rooms give 2 full rows plus 1 partial row, so totRow is 3; a
                // count of 0 would fall back to a rowspan of 1.
                totRow = rows + ((totalCount % 4) > 0 ? 1 : 0);
                // Reads the ward name at index count, the first room of this ward, which is
                // correct only if boListAll keeps each ward's rooms together and in ward order.
                ward = ward + "<tr><td rowspan=" + (totRow == 0 ? 1 : totRow) + " class='designgrd' >" + HttpUtility.HtmlEncode(boListAll[count].WardName) + "</td>";
                int i = 0;
                foreach (BOWardRoomList bo in boList)
                {

                    // Closes the row and starts a new one before the 5th, 9th and later cells.
                    if (i > 0 && i % 4 == 0)
                    {
                        ward = ward + "</tr><tr>";
                    }
                    if (bo.Patient != "")
                        ward = ward + "<td class='designfill' title='" + HttpUtility.HtmlEncode(bo.Title) + "'>" + HttpUtility.HtmlEncode(bo.RoomNo) + "<br/>" + HttpUtility.HtmlEncode(bo.Patient) + "</td>";
                    else
                        ward = ward + "<td class='designfree' >" + HttpUtility.HtmlEncode(bo.RoomNo) + "</td>";

                    i = i + 1;
                }

                // Advances count by the rooms just written, so it points at the next ward's first
                // entry.
                if (i > 0)
                    count = count + i;
                else if (i == 0)
                    count = count + 1;

                Eqrow = 0;
                // For example, 10 rooms leave a remainder of 2, so 2 blank cells fill the last row
                // out to four.
                Eqrow = totalCount % 4;

                if (Eqrow > 0)
                {
                    Eqrow = 4 - Eqrow;

                    for (int j = 0; j < Eqrow; j++)
                    {
                        ward = ward + "<td class='designfree'></td>";
                    }
                }
                ward = ward + "</tr>";

            }
            return ward;
        }
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        public new MasterPageMain Master
        {
            get { return (MasterPageMain)base.Master; }
        }


    }
}

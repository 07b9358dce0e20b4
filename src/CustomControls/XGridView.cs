/*
 * Turns the data cells of a GridView into click targets that post back to the server. Each data
 * cell gets an onclick script whose postback argument carries the row and column. On postback,
 * RaisePostBackEvent parses that argument back into indexes and raises CellClicked with the cell
 * and its column header. Any other argument goes to the normal GridView handling, so paging,
 * sorting and row commands keep working.
 */
using System;
using System.Web.UI.WebControls;

namespace CustomControls
{
    /// <summary>
    /// The cell a user clicked in an XGridView, with the header text of its column.
    /// </summary>
    public class GridViewCellClickedEventArgs : EventArgs
    {
        public TableCell Cell { get; set; }

        public string HeaderText { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }

    /// <summary>
    /// A GridView whose data cells post back when clicked and raise CellClicked.
    /// </summary>
    public class XGridView : GridView
    {
        /// <summary>
        /// Marks the cell-click arguments so RaisePostBackEvent can tell them apart from the
        /// GridView's own arguments.
        /// </summary>
        private const string CellClickPrefix = "CellClick$";

        public event EventHandler<GridViewCellClickedEventArgs> CellClicked;

        protected override void OnRowDataBound(GridViewRowEventArgs e)
        {
            base.OnRowDataBound(e);
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                // Row index 3 and cell 1 give the argument "CellClick$3$1".
                e.Row.Cells[i].Attributes["onclick"] = Page.ClientScript.GetPostBackEventReference(this, CellClickPrefix + e.Row.RowIndex + "$" + i);
                e.Row.Cells[i].Style["cursor"] = "pointer";
            }
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == null || !eventArgument.StartsWith(CellClickPrefix))
            {
                base.RaisePostBackEvent(eventArgument);
                return;
            }
            // "CellClick$3$1" leaves "3$1", which splits into the row "3" and the column "1".
            string[] parts = eventArgument.Substring(CellClickPrefix.Length).Split('$');
            int row = Convert.ToInt32(parts[0]);
            int column = Convert.ToInt32(parts[1]);
            GridViewCellClickedEventArgs args = new GridViewCellClickedEventArgs();
            args.RowIndex = row;
            args.ColumnIndex = column;
            args.Cell = Rows[row].Cells[column];
            // The header text is an empty string when the grid has no header row.
            args.HeaderText = HeaderRow != null ? HeaderRow.Cells[column].Text : "";
            if (CellClicked != null) CellClicked(this, args);
        }
    }
}

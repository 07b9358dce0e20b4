/*
 * Holds one result line for a test item within a booking: ids, order and name, result text and
 * format, unit, ranges, a flag string and short status flags. It stores values only, and
 * BOTestResultItemList is a plain list.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{    
    public class BOTestResultItem
    {
        
        public int  BookingID { get; set; }
        public int ProfileID { get; set; }
        public int TestID  { get; set; }
        public int ItemID { get; set; }
        public string ISN { get; set; }
        public int ItemOrder { get; set; }
        public string ItemName  { get; set; }
        public string DefaultResult { get; set; }
        public string FormatResult { get; set; }
        public string Formula  { get; set; }
        /// <summary>
        /// Status flags are short rather than bool, so any short value can appear in them.
        /// </summary>
        public short IsOk { get; set; }
        public short IsFill { get; set; }
        public short IsPrint  { get; set; }
        public short IsHelp { get; set; }
        public short IsDescriptive { get; set; }
        public short IsFullLength { get; set; }
        public string DefaultResultRtf { get; set; }
        public string Unit { get; set; }
        public string NormalRange { get; set; }
        public string Flag { get; set; }
        public string AlarmRange  { get; set; }
        public int ValidateDocID { get; set; }
        public int LoginID { get; set; }

        /// <summary>
        /// showImage is the only bool in this class; every other flag is short.
        /// </summary>
        public bool showImage { get; set; }
        /// <summary>
        /// IsRecheck and Recheck are independent; setting one does not change the other.
        /// </summary>
        public short IsRecheck { get; set; }
        public string Recheck { get; set; }
        public string INTCode { get; set; }
    }

    public class BOTestResultItemList : List<BOTestResultItem>
    {
    }
}

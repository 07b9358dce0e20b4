/*
 * Defines one item within a test: order, name, default result in plain and Rtf form, unit, several
 * normal-range strings, alarm range, formula and formatting, and bool display flags. Ranges and
 * the formula are plain strings, so nothing here parses or evaluates them.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOTestItem
    {
        public int TestItemID { get; set; }
        public int TestID { get; set; }
        public int ItemID { get; set; }
        public int ItemOrder { get; set; }
        public string ISN { get; set; }
        public string ItemName { get; set; }
        public string DefaultResult { get; set; }
        public string DefaultResultRtf { get; set; }
        /// <summary>
        /// These flags are bool here, but BOTestResultItem holds IsDescriptive, IsFullLength and
        /// IsHelp as short, so copying an item into a result needs a conversion.
        /// </summary>
        public bool IsDescriptive { get; set; }
        public bool IsFullLength { get; set; }
        public string Unit { get; set; }
        /// <summary>
        /// Each range variant is its own string; this class picks none of them for a given case.
        /// </summary>
        public string NormalRange { get; set; }
        public string NormalMale { get; set; }
        public string NormalFemale { get; set; }
        public string Normal1 { get; set; }
        public string Normal6 { get; set; }
        public string Normal12 { get; set; }
        public string NormalQuater { get; set; }
        public string NormalDay { get; set; }
        public string AlarmRange { get; set; }
        public string Formula { get; set; }
        public string FormatResult { get; set; }
        public string INTCode { get; set; }
        public bool IsHelp { get; set; }
        /// <summary>
        /// The style flags are independent bools, so an item can be bold, italic and underlined at
        /// once.
        /// </summary>
        public bool IsBold { get; set; }
        public bool IsMethod { get; set; }
        public bool IsItalic { get; set; }
        public bool IsHeading { get; set; }
        public bool IsUnderLine { get; set; }
        /// <summary>
        /// IsDeleted comes with DeleteUserID, but this class sets neither.
        /// </summary>
        public bool IsDeleted { get; set; }
        public int DeleteUserID { get; set; }
        public string HelpCode { get; set; }
        public string TestCode { get; set; }
        public int LoginID { get; set; }
    }

    public class BOTestItemList : List<BOTestItem>
    {
    }
}

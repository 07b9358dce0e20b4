/*
 * Defines a test record: codes and names, group and sample ids, a double rate, report and print
 * options, plain and Rtf text pairs, many bool flags, audit fields, and nested item and profile
 * objects. It holds values only, and BOTestList is a bare List<BOTest>.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOTest
    {
        public int TestID { get; set; }
        public string TestCode { get; set; }
        public string TestInitial { get; set; }
        public string TestName { get; set; }
        public int TestGroupID { get; set; }
        public int CompID { get; set; }
        public string Analyzer { get; set; }
        /// <summary>
        /// Rate is a double here, as in BOTestRate, so the two can be copied without conversion.
        /// </summary>
        public double Rate { get; set; }
        public int RptDays { get; set; }
        public int PrintSNo { get; set; }
        public string Comment { get; set; }
        public string CommentRtf { get; set; }
        public bool PrintComment { get; set; }
        public int SampleID { get; set; }
        public string SampleDetail { get; set; }
        public string SpecialRpt { get; set; }
        public bool PrintNewPage { get; set; }
        public bool ShowInList { get; set; }
        public string TestWorksheet { get; set; }
        public string TestWorksheetRtf { get; set; }
        public string TestFor { get; set; }
        public string ReportType { get; set; }
        public int DueDays { get; set; }
        public bool IsNabl { get; set; }
        public bool IsBlank { get; set; }
        public bool IsProfile { get; set; }
        public bool IsHideLable { get; set; }
        public bool IsOutsource { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// CreatedAt and ModfiedAt are DateTime values, not strings, and hold DateTime.MinValue
        /// until set.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public int CreatedById { get; set; }
        public DateTime ModfiedAt { get; set; }
        public int ModifiedById { get; set; }
        /// <summary>
        /// NewTestID is separate from TestID, and this class does not relate them.
        /// </summary>
        public int NewTestID { get; set; }
        public int LoginID { get; set; }

        /// <summary>
        /// GroupName and SampleName are names carried next to TestGroupID and SampleID; nothing
        /// here keeps each name matched to its id.
        /// </summary>
        public string GroupName { get; set; }

        public string SampleName { get; set; }
        


        /// <summary>
        /// Both a single item and an item list are held, each starting null; the profile pair below
        /// works the same way.
        /// </summary>
        public BOTestItem TestItem { get; set; }
        public BOTestItemList TestItemList { get; set; }
        public BOProfileItem ProfileItem { get; set; }
        public BOProfileItemList ProfileItemList { get; set; }
        /// <summary>
        /// DeliveryDate is a string, unlike the DateTime audit fields above.
        /// </summary>
        public string DeliveryDate { get; set; }
    }
    public class BOTestList : List<BOTest>
    {
    }
}

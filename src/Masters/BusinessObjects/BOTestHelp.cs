/*
 * Help entry linked to an item and a test, with an order number, text, detail and Rtf forms and
 * short flags, plus a list type.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOTestHelp
    {
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int TestID { get; set; }
        public int SNo { get; set; }
        public string HelpText { get; set; }
        public string HelpDetail { get; set; }
        public string HelpRtf { get; set; }
        /// <summary>
        /// These flags are short, as in BOReportingDoctor, not the bool used in BOTestItem.
        /// </summary>
        public short IsHelpFullLength { get; set; }
        public short IsLock { get; set; }
        public short IsDeleted { get; set; }
        public int LoginID { get; set; }
    }

    public class BOTestHelpList : List<BOTestHelp>
    {
    }
}

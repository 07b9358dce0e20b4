/*
 * Holds one head setting as settable properties, with BOHeadSettingList as a plain list of them.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOHeadSetting
    {
        public BOHeadSetting()
        { }
        public int HeadSettingID { get; set; }
        public int HeadSNO { get; set; }
        public string HeadType { get; set; }
        public string MainHead { get; set; }
        public string Head { get; set; }
        public string HeadCaption { get; set; }
        public double Rate { get; set; }
        /// <summary>
        /// The DrSharePer/DrShareVal and HSharePer/HShareVal pairs are stored side by side; the
        /// class derives neither value from the other or from Rate.
        /// </summary>
        public double DrSharePer { get; set; }
        public double DrShareVal { get; set; }
        public double HSharePer { get; set; }
        public double HShareVal { get; set; }
        public string HeadTable { get; set; }
        /// <summary>
        /// The time is held as text, without parsing.
        /// </summary>
        public string AutoTime { get; set; }
        public bool IsLock { get; set; }
        public bool IsMain { get; set; }
        /// <summary>
        /// Display and apply flags default to false on a new object.
        /// </summary>
        public bool IsShowONBill { get; set; }
        public bool IsShowOnWard { get; set; }
        public bool IsAutoApply { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
    }
    public class BOHeadSettingList : List<BOHeadSetting>
    {
        public BOHeadSettingList()
        { }
    }
}

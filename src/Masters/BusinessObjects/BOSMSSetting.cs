/*
 * Stores one SMS gateway configuration: sender, credentials, URL and its parameter string, a split
 * string, a success code and integer flags. The class builds no URL and sends nothing.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSMSSetting
    {
        public int SMSSettingID { get; set; }
        public string SenderID { get; set; }
        public string APIUserName { get; set; }
        public string APIPassword { get; set; }
        public string URL { get; set; }
        public string URLParameter { get; set; }
        public string PSplit { get; set; }
        public string SuccessCode { get; set; }
        /// <summary>
        /// IsDefault is an int, so nothing here limits how many settings are marked default.
        /// </summary>
        public int IsDefault { get; set; }
        public int IsLock { get; set; }
        public int IsDeleted { get; set; }
        public int IsFirmName { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
    }

    public class BOSMSSettingList : List<BOSMSSetting>
    {
    }
}

/*
 * Holds a message template by type, with recipient, body, prefix and suffix strings and a lock
 * flag. Nothing here joins prefix, body and suffix together.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSMSSetup
    {
        public int SMSSetupID { get; set; }
        public string SMSType { get; set; }
        public string SMSTo { get; set; }
        public string Body { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int IsLock { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
    }

    public class BOSMSSetupList : List<BOSMSSetup>
    {

    }
}

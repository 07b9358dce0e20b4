/*
 * Holds one message row with its file path, approval and deletion flags and a validity window;
 * MessagesList is a plain list of these.
 */
using System;
using System.Collections.Generic;


namespace Security.BusinessObjects
{
    public class Messages
    {

        #region Properties
        public int RowID { get; set; }
        public string Message { get; set; }
        public string FilePath { get; set; }
        public short IsApproved { get; set; }
        public Boolean IsDeleted { get; set; }
        public string CreatedOn { get; set; }
        public int LoginID { get; set; }
        #endregion


        #region Properties
        private DateTime _ValidFrom, _ValidTo;
        public DateTime ValidFrom
        {
            get { return _ValidFrom; }
            set { _ValidFrom = value; }
        }
        public DateTime ValidTo
        {
            get {
                // Unless unset (DateTime.MinValue), the stored value's time of day is replaced by
                // 23:59:59.998 on the same date, so the window reaches the end of its last day;
                // the setter keeps the raw value.
                if (_ValidTo != DateTime.MinValue)
                    return new DateTime(_ValidTo.Year, _ValidTo.Month, _ValidTo.Day, 23, 59, 59, 998);
                else
                    return _ValidTo;
            }
            set { _ValidTo = value; }
        }
        #endregion
    }

    public class MessagesList : List<Messages>
    {
        public MessagesList()
        {
        }
    }
}

/*
 * Holds one stored object's identifiers, file details and approval flag, plus a date range whose
 * end reads back as the last moment of its day; DBObjectList is a plain list of these with no
 * added behaviour.
 */
using System;
using System.Collections.Generic;

namespace Security.BusinessObjects
{
    public class DBObject
    {
        #region Properties
        public int ObjectID { get; set; }
        public int ProcessID { get; set; }
        public int CourseID { get; set; }
        public int SubjectID { get; set; }
        public int ChapterID { get; set; }

        public string Name { get; set; }
        public string FilePath { get; set; }
        public short IsApproved { get; set; }
        public string CreatedOn { get; set; }

        public int LoginID { get; set; }
        #endregion

        #region Properties
        private DateTime _fromDate, _toDate;
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }
        public DateTime ToDate
        {
            get
            {
                // DateTime.MinValue, the unset default, comes back unchanged; any other value
                // loses its time of day and returns as that day at 23:59:59.998, rebuilt through a
                // month/day/year string parsed with the invariant culture.
                if (_toDate != DateTime.MinValue)
                    return Convert.ToDateTime(_toDate.Month.ToString()
                        + "/" + _toDate.Day.ToString()
                        + "/" + _toDate.Year.ToString()
                        + " 23:59:59.998", System.Globalization.CultureInfo.InvariantCulture);
                else
                    return _toDate;
            }
            set { _toDate = value; }
        }

        #endregion
    }

    public class DBObjectList : List<DBObject>
    {
        public DBObjectList()
        {
        }
    }
}

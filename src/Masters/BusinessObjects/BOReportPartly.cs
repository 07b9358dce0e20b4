/*
 * Row type holding booking, centre and record ids, a code, and patient and doctor names;
 * BOReportPartlyList is just a List of these rows.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOReportPartly
    {
        public int  BookingID{get;set;}
        public string Code { get; set; }
        public int CentreNo { get; set; }
        /// <summary>
        /// RegNo is an int here, unlike the string RegNo in BOReceipt and BORefund.
        /// </summary>
        public int RegNo { get; set; }
        public string RecordNo { get; set; }
        public string Patient { get; set; }
        public string DoctorName { get; set; }
        public int CentreID { get; set; }
    }

    public class BOReportPartlyList : List<BOReportPartly>
    {

    }
}

/*
 * Models a booking together with its list of tests, where each test entry carries profile and test
 * ids, a code, page and footnote settings and a status. searchbystructure holds the same ids but
 * stores page and footnote as integers rather than strings.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOReportPartlyBooking
    {
        public int BookingID { get; set; }
        public string BookingDate { get; set; }
        public int CentreNo { get; set; }
        public int RegNo { get; set; }
        public string RecordNo { get; set; }
        public string Patient { get; set; }
        public string DoctorName { get; set; }
        /// <summary>
        /// Starts null; assign a list before adding tests to it.
        /// </summary>
        public List<BOReportPartlyBookingTestList> ReportPartlyBookingTestList { get; set; }
       
    }

    public class BOReportPartlyBookingTestList
    {
        public int ProfileID { get; set; }
        public int TestID { get; set; }
        public string TestCode { get; set; }
        public string NewPage { get; set; }
        public string FootNote { get; set; }
        public string Status { get; set; }
    }

    public class searchbystructure
    {
        public int bookingid { get; set; }
        public int testid { get; set; }
        public int profileid { get; set; }
        public int newpage { get; set; }
        public int footnote { get; set; }
    }
}

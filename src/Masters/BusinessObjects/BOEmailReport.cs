/*
 * BOEmailReport carries the booking, centre, patient, doctor and test-list text for one report,
 * plus the patient and centre email addresses. All are settable properties that default to zero or
 * null.
 */
namespace Masters.BusinessObjects
{
    public class BOEmailReport
    {
        public int BookingID { get; set; }
        public int CentreID { get; set; }
        public string BookingDate { get; set; }
        public string Code { get; set; }
        public int CentreNo { get; set; }
        public int RegNo { get; set; }
        public string RecordNo { get; set; }
        public string Patient { get; set; }
        public string DoctorName { get; set; }
        public string TestList { get; set; }
        public string PatientEmail { get; set; }
        public string CentreEmail { get; set; }
        public BOEmailReport()
        { }
    }
}

/*
 * Per-doctor totals row with the same money fields as the billing row. PatientCount is held as a
 * string rather than a number, so arithmetic on it needs parsing first.
 */
namespace Masters.BusinessObjects
{
    public class BODoctorCollection
    {
        public string Doctor { get; set; }
        public string PatientCount { get; set; }
        public double Amount { get; set; }
        public double Dis { get; set; }
        public double Net { get; set; }
        public double Paid { get; set; }
        public double Bal { get; set; }
        public double DoctorAmt { get; set; }
        public double DoctorDiscount { get; set; }
        public double DoctorAmtWithoutDis { get; set; }
        public double DoctorAmtWithDis { get; set; }
        public double DrAmt { get; set; }
    }
}

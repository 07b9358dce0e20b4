/*
 * Flat row of strings and doubles for a per-patient listing. Net and Bal are plain settable
 * values, and nothing here computes them from Amount, Dis or Paid.
 */
namespace Masters.BusinessObjects
{
    public class BODoctorBalance
    {
        public string Date { get; set; }
        public string RegNo { get; set; }
        public string Patient { get; set; }
        public string Doctor { get; set; }
        public string PType { get; set; }
        public string Tests { get; set; }
        public double Amount { get; set; }
        public double Dis { get; set; }
        public double Net { get; set; }
        public double Paid { get; set; }
        public double Bal { get; set; }
    }
}

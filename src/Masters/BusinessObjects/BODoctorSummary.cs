/*
 * Summary row per date, doctor and PType, with an int CaseCount and double money fields. Unlike
 * the balance and billing rows, it has no Net or Bal property.
 */
namespace Masters.BusinessObjects
{
    public class BODoctorSummary
    {
        public string Date { get; set; }
        public string Doctor { get; set; }
        public string PType { get; set; }
        public int CaseCount { get; set; }
        public double Amount { get; set; }
        public double Dis { get; set; }
        public double Paid { get; set; }
        public double DoctorAmt { get; set; }
        public double DoctorDiscount { get; set; }
        public double DoctorAmtWithoutDis { get; set; }
        public double DoctorAmtWithDis { get; set; }
        public double DrAmt { get; set; }
    }
}

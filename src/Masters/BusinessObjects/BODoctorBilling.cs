/*
 * Flat row pairing a bill's Amount, Dis, Net, Paid and Bal with several doctor-amount figures. The
 * class has no logic, so the caller sets every value, including any that depend on others.
 */
namespace Masters.BusinessObjects
{
    public class BODoctorBilling
    {
        public string Date { get; set; }
        public string Doctor { get; set; }
        public string Patient { get; set; }
        public string Tests { get; set; }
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

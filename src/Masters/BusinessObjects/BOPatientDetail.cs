/*
 * Flat report row with date, registration number, patient, doctor, PType and tests as strings and
 * a double Amount.
 */
namespace Masters.BusinessObjects
{
    public class BOPatientDetail
    {
        public string Date { get; set; }
        public string RegNo { get; set; }
        public string Patient { get; set; }
        public string Doctor { get; set; }
        public string PType { get; set; }
        public string Tests { get; set; }
        public double Amount { get; set; }
    }
}

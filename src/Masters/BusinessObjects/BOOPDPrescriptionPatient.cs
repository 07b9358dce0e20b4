/*
 * Patient details shown with a prescription: int PID and OPDID plus string registration number,
 * name, combined age-and-sex, contacts, doctor, date, validity and disease.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDPrescriptionPatient
    {
        public int PID { get; set; }
        public string UHID { get; set; }
        public int OPDID { get; set; }
        public string RegNo { get; set; }
        public string PatientName { get; set; }
        public string AgeSex { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string Doctor { get; set; }
        public string Dated { get; set; }
        public string ValidTill { get; set; }
        public string Disease { get; set; }
    }
}

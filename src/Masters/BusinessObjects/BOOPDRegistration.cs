/*
 * Groups a patient, an outpatient visit and a receipt with session and login IDs and two flags, so
 * they travel together as one object.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDRegistration
    {
        public BOPatient Patient { get; set; }
        public BOOPD OPD { get; set; }
        public BOReceipt Receipt { get; set; }

        public int SessionID { get; set; }
        public int LoginID { get; set; }
        public bool InsertUpdateReceipt { get; set; }
        public bool CanModify { get; set; }
    }
}

/*
 * Outpatient visit record with visit number, type and date and patient IDs. It holds age as int
 * years, months and days, and Weight, BP, Temprature and Pulse as strings. It also carries fee and
 * discount fields, payment, session, lock, print, delete and cancel flags, validity values, and
 * patient, mobile and doctor text for display.
 */
namespace Masters.BusinessObjects
{
    public class BOOPD
    {
        public int OPDID { get; set; }
        public string OPDType { get; set; }
        public int OPDNo { get; set; }
        public string OPDDate { get; set; }
        public int PID { get; set; }
        public int PNo { get; set; }
        public int AgeY { get; set; }
        public int AgeM { get; set; }
        public int AgeD { get; set; }
        public int DiseaseID { get; set; }
        public int DoctorID { get; set; }
        public int RefID { get; set; }
        public string Weight { get; set; }
        public string BP { get; set; }
        public string Temprature { get; set; }
        public string Pulse { get; set; }
        public string FeeType { get; set; }
        public double Amount { get; set; }
        /// <summary>
        /// Named DisBy here, where the billing objects use DisByID.
        /// </summary>
        public int DisBy { get; set; }
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        public int ExtraByID { get; set; }
        public double ExtraAmt { get; set; }
        /// <summary>
        /// Net is stored as given, and nothing here computes it from Amount, DisAmt and ExtraAmt.
        /// </summary>
        public double Net { get; set; }
        public bool IsPaid { get; set; }
        public string PayMode { get; set; }
        public int SessionID { get; set; }
        public string ChiefComplaint { get; set; }
        public bool IsLock { get; set; }
        public bool IsPrint { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsCancel { get; set; }
        public int LoginID { get; set; }
        /// <summary>
        /// ValidTill is an int and ValidDate is a string. This class keeps them as separate values
        /// and does not keep them in step.
        /// </summary>
        public int ValidTill { get; set; }
        public string ValidDate { get; set; }
        public int DrCounter { get; set; }
        public int BillTypeID { get; set; }
        public string PRN { get; set; }

        public string Patient { get; set; }
        public string MobileNo { get; set; }
        public string DoctorName { get; set; }

        public int ProID { get; set; }
    }
}

/*
 * Carries one OPD procedure record as a flat set of settable properties with no behaviour of its
 * own. It holds header values such as date, time, bill type and session, and patient,
 * registration, doctor, panel and sample links. It also holds amount fields, boolean flags,
 * cancellation details, and the plain text fields Patient, MobileNo and Doctor next to the numeric
 * IDs. BOOPDProcedureRegistration holds one of these next to its item rows.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDProcedure
    {
        public int OPDProcedureID { set; get; }
        /// <summary>
        /// Date and time are kept as strings, so their format is whatever the caller writes;
        /// nothing here parses or checks it.
        /// </summary>
        public string OPDProcedureDate { set; get; }
        public string OPDProcedureTime { set; get; }
        public int BillTypeID { set; get; }
        public int SessionID { set; get; }
        /// <summary>
        /// RegNo and Barcode are long, while PatientID and the other ID fields are int.
        /// </summary>
        public long RegNo { set; get; }
        public string RecordNo { set; get; }
        public long Barcode { set; get; }
        public int PatientID { set; get; }
        /// <summary>
        /// Age is kept as three separate integers, and nothing here keeps them consistent with each
        /// other.
        /// </summary>
        public int OPDProcedureAgeY { set; get; }
        public int OPDProcedureAgeM { set; get; }
        public int OPDProcedureAgeD { set; get; }
        public string OPDProcedureType { set; get; }
        public int DoctorID { set; get; }
        public string PatientType { set; get; }
        public int SampleID { set; get; }
        public string SampleFrom { set; get; }
        public int PanelID { set; get; }
        public string FileNo { set; get; }
        public int AccountForID { set; get; }
        /// <summary>
        /// Every money-style field in this class is double, not decimal.
        /// </summary>
        public double Charges { set; get; }
        public string TestList { set; get; }
        public string Remark { set; get; }
        public double OPDProcedureAmount { set; get; }
        public int DisByID { set; get; }
        public double DisPer { set; get; }
        public double DisAmt { set; get; }
        public int ExtraByID { set; get; }
        public double ExtraAmt { set; get; }
        public bool IsPaid { set; get; }
        public string Paymode { set; get; }
        public bool IsSMS { set; get; }
        public bool IsEmail { set; get; }
        public bool IsPost { set; get; }
        public bool IsInsta { set; get; }
        public bool IsPrint { set; get; }
        public bool IsCancel { set; get; }
        public string CancelRemark { set; get; }
        public int CancelByID { set; get; }
        public bool IsDrAcc { set; get; }
        public double DrAmt { set; get; }

        public int RegType { set; get; }

        public int RegID { set; get; }
        public int ValidateByID { set; get; }
        public int LoginID { set; get; }

        public string Patient { set; get; }
        public string MobileNo { set; get; }
        public string Doctor { set; get; }
        public int ProID { set; get; }
    }
}

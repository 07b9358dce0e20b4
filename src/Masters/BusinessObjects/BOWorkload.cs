/*
 * Holds one booking record with no behaviour. It carries booking date and time, centre,
 * registration and patient links, and doctor, panel and sample links. It also has short-valued
 * flags, test list and remark, cancellation data, booking, doctor and centre amounts, lock fields,
 * Option1 and Option2 text and the login ID.
 */
using System;

namespace Masters.BusinessObjects
{
    public class BOWorkload
    {
        public int BookingID { set; get; }
        public long DDID { set; get; }
        /// <summary>
        /// BookingDate and BookingTime are separate DateTime values; each carries both a date and a
        /// time part, and nothing here ties the two together.
        /// </summary>
        public DateTime BookingDate { set; get; }
        public DateTime BookingTime { set; get; }
        public int CentreID { set; get; }
        public int CentreNo { set; get; }
        /// <summary>
        /// RegNo and Barcode are int here, unlike the long fields of the same names in
        /// BOOPDProcedure.
        /// </summary>
        public int RegNo { set; get; }
        public string RecordNo { set; get; }
        public int Barcode { set; get; }
        public string InfID { set; get; }
        public int PatientID { set; get; }
        /// <summary>
        /// BookingAge is text paired with AgeType text, not a number.
        /// </summary>
        public string BookingAge { set; get; }
        public string AgeType { set; get; }
        public int DoctorID { set; get; }
        public string DoctorName { set; get; }
        public int PanelID { set; get; }
        public string FileNo { set; get; }
        public int SampleByID { set; get; }
        public int SampleID { set; get; }
        public string BookingType { set; get; }
        public string PatientType { set; get; }
        /// <summary>
        /// The Is fields and UserLock are short rather than bool, so they can hold any short value,
        /// not only 0 and 1.
        /// </summary>
        public short IsSMS { set; get; }
        public short IsEmail { set; get; }
        public short IsPost { set; get; }
        public short IsWhatsapp { set; get; }
        public short IsReport { set; get; }
        public int AccForID { set; get; }
        public int UserID { set; get; }
        public string TestList { set; get; }
        public string Remark { set; get; }
        public short IsFree { set; get; }
        public short IsCancel { set; get; }
        public string CancelRemark { set; get; }
        public int CancelByID { set; get; }
        public double BookingAmount { set; get; }
        public short IsDrAcc { set; get; }
        public double DrAmt { set; get; }
        public double CentreAmount { set; get; }
        public short IsDD { set; get; }
        public short IsMD { set; get; }
        public short IsLock { set; get; }
        public short UserLock { set; get; }
        public string Option1 { set; get; }
        public string Option2 { set; get; }
        public int LoginID { set; get; }
    }
}

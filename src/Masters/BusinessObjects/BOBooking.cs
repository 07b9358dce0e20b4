/*
 * Flat property bag for one booking with no logic of its own. It holds identifiers, the patient's
 * age split into years, months and days, and amounts for charges, discount and extras. It also has
 * the IsSMS to IsPrint flags, cancellation fields and display names. BOBookingList is a plain list
 * of bookings.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOBooking
    {
        public BOBooking()
        {
        }

        public int BookingID { get; set; }
        /// <summary>
        /// BookingDate and BookingTime are strings rather than DateTime, so their format is
        /// whatever the code that sets them uses.
        /// </summary>
        public string BookingDate { get; set; }
        public string BookingTime { get; set; }
        public int BillTypeID { get; set; }
        public int SessionID { get; set; }
        /// <summary>
        /// RegNo and Barcode are long, unlike the int ID fields, so they can hold values beyond the
        /// int range.
        /// </summary>
        public long RegNo { get; set; }
        public string RecordNo { get; set; }
        public long Barcode { get; set; }
        public int PatientID { get; set; }
        /// <summary>
        /// Age is kept as three separate ints that nothing here normalises. For example, 0 years
        /// and 14 months stays exactly as given.
        /// </summary>
        public int BookingAgeY { get; set; }
        public int BookingAgeM { get; set; }
        public int BookingAgeD { get; set; }
        public string BookingType { get; set; }
        public int DoctorID { get; set; }
        public string PatientType { get; set; }
        public int SampleID { get; set; }
        public string SampleFrom { get; set; }
        public int PanelID { get; set; }
        public string FileNo { get; set; }
        public int AccountForID { get; set; }
        public double Charges { get; set; }
        public string TestList { get; set; }
        public string Remark { get; set; }
        public string AgeType { get; set; }
        public double BookingAmount { get; set; }
        public int DisByID { get; set; }
        /// <summary>
        /// DisPer and DisAmt are stored independently, and nothing here derives one from the other
        /// or from BookingAmount.
        /// </summary>
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        public int ExtraByID { get; set; }
        public double ExtraAmt { get; set; }
        public bool IsPaid { get; set; }
        public string Paymode { get; set; }
        public bool IsSMS { get; set; }
        public bool IsEmail { get; set; }
        public bool IsPost { get; set; }
       public bool IsInsta { get; set; }
        public bool IsPrint { get; set; }
        public bool IsCancel { get; set; }
        public string CancelRemark { get; set; }
        public int CancelByID { get; set; }
        public bool IsDrAcc { get; set; }
        public double DrAmt { get; set; }
        public int RegType { get; set; }
        public int RegID { get; set; }
        public int ValidateByID { get; set; }
        public int LoginID { get; set; }
        /// <summary>
        /// Patient, MobileNo and Doctor are display strings stored beside the PatientID and
        /// DoctorID keys. Nothing here keeps them in step with those keys.
        /// </summary>
        public string Patient { get; set; }       
        public string MobileNo { get; set; }
        public string Doctor { get; set; }
        public bool ApplyPCharges { get; set; }
        public string PChargeType { get; set; }    
        public string InfID { get; set; }      
        public int ProID { get; set; }
    }

   

    public class BOBookingList : List<BOBooking>
    {
        public BOBookingList()
        {

        }
    }
}

/*
 * Defines a medicine bill header, its line items, and list types for both. The header holds date
 * and time strings, patient and doctor IDs, and age split into years, months and days. It also
 * holds panel, discount and extra-charge fields, notification and print flags, cancel data,
 * doctor-account fields, and Patient, MobileNo and Doctor text for display. Each item links back
 * by MedicineID and carries rate, quantity, amount, batch and expiry.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOMedicineBilling
    {
        public BOMedicineBilling()
        {

        }
        public int MedicineID { get; set; }
        public string MedicineDate { get; set; }
        public string MedicineTime { get; set; }
        public int BillTypeID { get; set; }
        public int SessionID { get; set; }
        /// <summary>
        /// RegNo and Barcode are long while PatientID is int, so these two can hold values beyond
        /// the int range.
        /// </summary>
        public long RegNo { get; set; }
        public string RecordNo { get; set; }
        public long Barcode { get; set; }
        public int PatientID { get; set; }
        public int MedicineAgeY { get; set; }
        public int MedicineAgeM { get; set; }
        public int MedicineAgeD { get; set; }
        public string MedicineType { get; set; }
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
        /// <summary>
        /// MedicineAmount, DisAmt, ExtraAmt and DrAmt are stored separately, and this class never
        /// derives one from another.
        /// </summary>
        public double MedicineAmount { get; set; }
        public int DisByID { get; set; }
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

        //Fields used at view time
        public string Patient { get; set; }
        public string MobileNo { get; set; }
        public string Doctor { get; set; }
    }

    public class BOMedicineBillingList : List<BOMedicineBilling>
    {
    }

    public class BOMedicineBillingItem
    {
        /// <summary>
        /// Starts TestCode and TestName as empty strings so neither is null after construction.
        /// TestInitial, ExpiryDate and BatchNo stay null until set.
        /// </summary>
        public BOMedicineBillingItem()
        {
            TestCode = "";
            TestName = "";
        }
        public int MedicineID { get; set; }
        public int PItemOrder { get; set; }
        public int TestID { get; set; }
        public string TestInitial { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
        public double TestRate { get; set; }
        public int Qty { get; set; }
        /// <summary>
        /// TestAmount is not computed from TestRate and Qty here. For example, TestRate 12.5 with
        /// Qty 4 gives 50 only if the caller assigns it.
        /// </summary>
        public double TestAmount { get; set; }
        public string ExpiryDate { get; set; }
        public string BatchNo { get; set; }
        public int OutsourceLabID { get; set; }
        public int DeptID { get; set; }
        public int DeptSNo { get; set; }
        public int LoginID { get; set; }
    }

    public class BOMedicineBillingItemList : List<BOMedicineBillingItem>
    {
    }
}

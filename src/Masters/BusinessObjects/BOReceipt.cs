/*
 * Carries one receipt: numbering, dates and times kept as strings, payment amounts as double,
 * reference and bank details, cancellation fields and lock flags, followed by patient and visit
 * fields. It has no behaviour, and BOReceiptList is a bare List<BOReceipt>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOReceipt
    {
        public int ReceiptID { get; set; }

        public int BillTypeID { get; set; }
        public int ReceiptKey { get; set; }
        public string ReceiptNo { get; set; }
        public int SlipNo { get; set; }
        public string ReceiptDate { get; set; }
        public string RegDate { get; set; }
        public string ReceiptTime { get; set; }
        public string ReceiptType { get; set; }
        public string EntryMode { get; set; }
        public int DeptID { get; set; }
        public int RegID { get; set; }
        /// <summary>
        /// Payable, Paid and Balance are doubles set independently; nothing here derives Balance
        /// from the other two, and double arithmetic can leave residue, such as 0.1 + 0.2 giving
        /// 0.30000000000000004.
        /// </summary>
        public double Payable { get; set; }
        public double Paid { get; set; }
        public double Balance { get; set; }
        public string PayMode { get; set; }
        public string RefNo { get; set; }
        public string RefDate { get; set; }
        public double RefAmount { get; set; }
        public int BankId { get; set; }
        public string Branch { get; set; }
        /// <summary>
        /// Cancellation, lock and delete states are bool here, while other classes in this
        /// namespace hold such flags as int or short, so conversions differ per class.
        /// </summary>
        public bool IsCancel { get; set; }
        public int CancelBy { get; set; }
        public string CancelRemark { get; set; }
        public int SessionID { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }

        /// <summary>
        /// The fields from here down describe the patient and visit; no code in this class ties
        /// them to the ids above.
        /// </summary>
        public string AgeSex { get; set; }
        public string PatientName { get; set; }
        public string OPDNo { get; set; }
        public int OPDID { get; set; }
        public string Dated { get; set; }
        public string PRN { get; set; }
        public string DoctorName { get; set; }
        public string RoomNo { get; set; }
        public string RegNo { get; set; }
        public string Dept { get; set; }


    }

    public class BOReceiptList : List<BOReceipt>
    {
    }
}

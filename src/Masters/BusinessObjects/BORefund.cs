/*
 * Holds a refund record with its numbering, amounts, payment mode, approval and patient details,
 * plus a list type that adds nothing to List<BORefund>. No value is validated or derived here.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BORefund
    {
        public int RefundID { get; set; }
        public string RefundNo { get; set; }
        public string RefundDate { get; set; }
        public string RefundTime { get; set; }
        /// <summary>
        /// EntryMode is an int here, whereas BOReceipt stores EntryMode as a string, so copying
        /// between the two needs a conversion.
        /// </summary>
        public int EntryMode { get; set; }
        public string RegNo { get; set; }
        public int DeptID { get; set; }
        public int RegID { get; set; }
        /// <summary>
        /// RefundAmt and NetRefundableAmt are separate doubles; this class does not relate one to
        /// the other.
        /// </summary>
        public double RefundAmt { get; set; }
        public string Paymode { get; set; }
        public string Reason { get; set; }
        public string Detail { get; set; }
        public string Remark { get; set; }
        public string ApprovedBy { get; set; }
        public string RefundBy { get; set; }
        public int SessionID { get; set; }
        /// <summary>
        /// IsCancel defaults to false, so a new instance reads as not cancelled until set.
        /// </summary>
        public bool IsCancel { get; set; }
        public string RefNo { get; set; }
        public int RefID { get; set; }
        public double NetRefundableAmt { get; set; }
        public string PRN { get; set; }
        public string PatientName { get; set; }
        public string AgeSex { get; set; }
        public string RoomNo { get; set; }
        public string DoctorName { get; set; }
        public string RegDate { get; set; }
        public int BillTypeID { get; set; }
        public int LoginID { get; set; }
        public string RefDate { get; set; }
        public string Branch { get; set; }
        public bool CanModify { get; set; }
    }

    public class BORefundList : List<BORefund>
    {
    }
}

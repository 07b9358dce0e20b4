/*
 * Carries an IPD bill and the objects grouped with it. BOIPDBill holds the bill header, amounts
 * and discharge fields as settable properties. BOIPDBillReceipt and BOIPDBillRefund each hold a
 * single row, and BOIPDBill_Receipt_Refund groups both lists. BOIPDBillObject bundles a bill, its
 * BOIPD, a BOPatientChargesList and those lists into one object. No class computes totals, so
 * NetAmount, FinalAmount and the rest hold whatever the caller assigns.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOIPDBill
    {
        public int BillID { get; set; }
        public int BillTypeID { get; set; }
        public string BillNo { get; set; }
        public int BillKey { get; set; }
        public string EntryMode { get; set; }
        public int DeptID { get; set; }
        public string BillDate { get; set; }
        public string BillTime { get; set; }
        public int RefID { get; set; }
        public int PanelID { get; set; }
        /// <summary>
        /// Amounts are double; the class does not derive one total from another.
        /// </summary>
        public double TotalAmount { get; set; }
        public int DisByID { get; set; }
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        public int ExtraByID { get; set; }
        public double ExtraAmt { get; set; }
        public double NetAmount { get; set; }
        public double DiscountedAmt { get; set; }
        public double AdvAmount { get; set; }
        public double RefundedAmount { get; set; }
        public double FinalAmount { get; set; }
        /// <summary>
        /// These discharge values, like BillDate and BillTime, are text with no parsing in the
        /// class.
        /// </summary>
        public string DOD { get; set; }
        public string TOD { get; set; }
        public string DischargeStatus { get; set; }
        public bool IsAcc { get; set; }
        public int AccID { get; set; }
        public bool IsPost { get; set; }
        public bool IsSentToDD { get; set; }
        public bool IsOpening { get; set; }
        public bool ShowReceipt { get; set; }
        public double ApprovedAmt { get; set; }
        public int SessionID { get; set; }
        public bool IsPrint { get; set; }
        public bool IsLock { get; set; }
        public bool IsCancel { get; set; }
        public string CanceRemark { get; set; }
        public int LoginID { get; set; }
        public string IPDNo { get; set; }
        public string Patient { get; set; }
        public string AgeSex { get; set; }
        public string DoctorName { get; set; }
        public string Room { get; set; }
        public BOIPDBill()
        { }
    }

    //--for Receipt and Refund add on
    public class BOIPDBillReceipt
    {
        public int ID { get; set; }
        public string Type { get; set; }
        public string RefNo { get; set; }
        public string Dated { get; set; }
        public string Paymode { get; set; }
        public double Amount { get; set; }
        public BOIPDBillReceipt()
        { }
    }
    /// <summary>
    /// Has the same six fields as BOIPDBillReceipt but is a separate type, so receipt and refund
    /// rows cannot be put in each other's list.
    /// </summary>
    public class BOIPDBillRefund
    {
        public int ID { get; set; }
        public string Type { get; set; }
        public string RefNo { get; set; }
        public string Dated { get; set; }
        public string Paymode { get; set; }
        public double Amount { get; set; }
        public BOIPDBillRefund()
        { }
    }
    public class BOIPDBill_Receipt_Refund
    {
        /// <summary>
        /// Both lists stay null until assigned, since the constructor is empty.
        /// </summary>
        public List<BOIPDBillReceipt> ReceiptList { get; set; }
        public List<BOIPDBillRefund> RefundList { get; set; }
        public BOIPDBill_Receipt_Refund()
        { }
    }
    /// <summary>
    /// Has no explicit constructor, so each reference starts as null and CanModify as false.
    /// </summary>
    public class BOIPDBillObject
    {
        public BOIPDBill BOIPDBill { get; set; }
        public BOIPD BOIPD { get; set; }
        public BOPatientChargesList BOPatientChargesList { get; set; }
        public BOIPDBill_Receipt_Refund BOIPDBill_Receipt_Refund { get; set; }

        public bool CanModify { get; set; }
    }
}

/*
 * Describes a patient bill with its numbering, totals, discount and extra amounts, payment
 * details, lock and cancel state, and booking data. It also holds patient and centre details for
 * display and reports. BillDetails links the bill to BOPatientBillDetails rows holding test ID,
 * code, name and rate. The list classes add no members to List<T>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPatientBill
    {
        public int BillID { get; set; }
        public int BillKey { get; set; }
        public string BillNo { get; set; }
        public string ReceiptNo { get; set; }
        public string BillDate { get; set; }

        public double Total { get; set; }
        public int DisByID { get; set; }
        public int ExtraDetailID { get; set; }
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        public double Extra { get; set; }
        /// <summary>
        /// Net, Paid and Balance are stored values, and nothing here computes Balance from Net and
        /// Paid. For example, Net 500 with Paid 200 shows Balance 300 only if the caller sets it.
        /// </summary>
        public double Net { get; set; }
        public double Paid { get; set; }
        public double Balance { get; set; }

        public string PayMode { get; set; }
        public string PayDate { get; set; }
        public string PayNo { get; set; }
        public int PayBankID { get; set; }
        public string PayBranch { get; set; }

        public bool Locked { get; set; }
        public int BillTypeId { get; set; }
        public bool IsCancel { get; set; }
        public string Remark { get; set; }

        public int BookingID { get; set; }
        public string BookingDate { get; set; }

        public int RegNo { get; set; }
        public string Patient { get; set; }
        public int CentreID { get; set; }
        public int UID { get; set; }
        public string RecordNo { get; set; }
        public string DoctorName { get; set; }
        public string PanelName { get; set; }
        public string FileNo { get; set; }
        public string Address { get; set; }
        public string SampleName { get; set; }

        public string Barcode { get; set; }
        public int SessionID { get; set; }
        public int LoginID { get; set; }

        // For Report
        public string CentreCode { get; set; }
        public int CentreNo { get; set; }

        /// <summary>
        /// Null until assigned, since no constructor here creates the list.
        /// </summary>
        public BOPatientBillDetailsList BillDetails { get; set; }
    }

    public class BOPatientBillList : List<BOPatientBill>
    {
    }



    public class BOPatientBillDetails
    {
        /// <summary>
        /// Sets TestCode and TestName to empty strings so neither is null after construction.
        /// </summary>
        public BOPatientBillDetails()
        {
            TestCode = "";
            TestName = "";
        }
        public int TestID { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
        public double TestRate { get; set; }
    }

    public class BOPatientBillDetailsList : List<BOPatientBillDetails>
    {
    }
}

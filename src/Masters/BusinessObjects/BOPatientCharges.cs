/*
 * One charge line for an inpatient, with head and head-detail IDs and names, date and time
 * strings, bill type, panel, rate, quantity, amount, discount and net. It also holds accounting,
 * payment, display and lifecycle flags, a mode string, a login ID, and display-only caption, bill
 * ID and CanModify. BOPatientChargesList adds nothing to List<T>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPatientCharges
    {
        public int PCID { get; set; }
        public int HeadID { get; set; }
        public string Head { get; set; }
        public int HeadDetailID { get; set; }
        public string HeadDetail { get; set; }
        public string HeadTable { get; set; }
        public string Dated { get; set; }
        public string Timed { get; set; }

        public int IPDID { get; set; }
        public int BillTypeID { get; set; }
        public int PanelID { get; set; }
        public double Rate { get; set; }
        public int Qty { get; set; }
        public double Amt { get; set; }

        public int DisByID { get; set; }
        public double DisPer { get; set; }
        public double DisAmt { get; set; }
        /// <summary>
        /// NetPay and Amt are set by the caller, not derived here from Rate, Qty, DisPer or DisAmt.
        /// </summary>
        public double NetPay { get; set; }

        public bool IsAcc { get; set; }
        public int AccID { get; set; }
        public bool IsPost { get; set; }
        public bool IsPaymentDone { get; set; }
        public bool IsSentToDD { get; set; }

        public string ModeType { get; set; }
        public bool ShowOnBill { get; set; }

        public bool IsActive { get; set; }
        public bool IsOpening { get; set; }
        public bool AutoEntry { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }

        // For Display Purpose
        public string HeadCaption { get; set; }
        public int BillID { get; set; }
        public bool CanModify { get; set; }
    }

    public class BOPatientChargesList : List<BOPatientCharges>
    {
    }
}

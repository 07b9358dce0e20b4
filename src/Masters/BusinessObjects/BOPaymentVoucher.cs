/*
 * Payment voucher with ID and number, date and type strings, account target, pay type and mode,
 * and a double amount. It also holds narration, session, a clear flag, receiver and login IDs, and
 * a display name for the account.
 */
using System;
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPaymentVoucher
    {
        public BOPaymentVoucher()
        {

        }

        public int VID { get; set; }
        public int VNo { get; set; }
        public string Dated { get; set; }
        public string AccountFor { get; set; }
        public int AccountID { get; set; }
        public string PayType { get; set; }
        public string PayMode { get; set; }
        public double Amount { get; set; }
        public string Narration { get; set; }
        public int SessionID { get; set; }
        public string VType { get; set; }
        /// <summary>
        /// IsClear is a 16-bit integer, not a bool, so it defaults to 0.
        /// </summary>
        public Int16 IsClear { get; set; }
        public int ReceivedByID { get; set; }
        public int LoginID { get; set; }
        public string AccountForName { get; set; }

    }


    public class BOPaymentVoucherList : List<BOPaymentVoucher>
    {
    }
}

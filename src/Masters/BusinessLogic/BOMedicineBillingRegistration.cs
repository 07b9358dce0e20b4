/*
 * Groups a patient, a medicine bill, its item list and a receipt with session, login and form IDs
 * and a receipt count, so a billing save passes them as one object.
 */
using System.Collections.Generic;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BOMedicineBillingRegistration
    {
        public BOPatient Patient { get; set; }
        public BOMedicineBilling MedicineBilling { get; set; }
        /// <summary>
        /// Null until a caller assigns it, since nothing here creates the list.
        /// </summary>
        public List<BOMedicineBillingItem> MedicineBillingItem { get; set; }
        public BOReceipt Receipt { get; set; }

        public int SessionID { get; set; }
        public int LoginID { get; set; }
        public int FormID { get; set; }
        public bool InsertUpdateReceipt { get; set; }
        public int ReceiptCount { get; set; }
        public bool CanModify { get; set; }

    }
}

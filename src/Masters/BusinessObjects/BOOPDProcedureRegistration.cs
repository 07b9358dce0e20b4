/*
 * Bundles a patient, an OPD procedure header, its item rows, a receipt, session, login and form
 * IDs, and receipt and modify flags into one object. The item rows are a plain List rather than
 * BOOPDProcedureItemList.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOPDProcedureRegistration
    {

        public BOPatient Patient { get; set; }
        public BOOPDProcedure OPDProcedure { get; set; }
        
        public List<BOOPDProcedureItem> OPDProcedureItem { get; set; }
       
        public BOReceipt Receipt { get; set; }
        public int SessionID { get; set; }
        public int LoginID { get; set; }
        public int FormID { get; set; }
        public bool InsertUpdateReceipt { get; set; }
        public int ReceiptCount { get; set; }
        public bool CanModify { get; set; }
    }
}

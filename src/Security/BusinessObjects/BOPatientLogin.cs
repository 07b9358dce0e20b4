/*
 * Holds one patient record as plain settable properties: identity, contact, area, panel and web
 * sign-in fields, with no behavior of its own. Date-like values such as DOB and Dated are kept as
 * strings, so any parsing or formatting is left to the code that fills or reads them.
 */
using System;

namespace Security.BusinessObjects
{
    public  class BOPatientLogin
    {
        public Int32 PatientId { get; set; }
        public string UID { get; set; }
        public string Dated { get; set; }
        public string Initial { get; set; }
        public string Name { get; set; }
        public string DOB { get; set; }
        public string Gender { get; set; }
        public string GInitial { get; set; }
        public string GName { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Email { get; set; }
        public Int32 AreaId { get; set; }
        public string Address { get; set; }
        public string WebID { get; set; }
        public string WebPass { get; set; }
        public Int32 PanelID { get; set; }
        public string FileNo { get; set; }
        public Int32 IsLock { get; set; }
        public short IsDeleted { get; set; }
    }
}

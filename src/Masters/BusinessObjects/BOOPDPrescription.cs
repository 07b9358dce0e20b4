/*
 * Prescription record for an outpatient visit, with clinical text sections as strings, an active
 * flag, display-only patient and doctor details, and an item list.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOPDPrescription
    {
        public int ID { get; set; }
        public int PID { get; set; }
        public string UHID { get; set; }
        public int OPDID { get; set; } 
        public string Dated { get; set; }
        public string ChiefComplaint { get; set; } 
        public string PhysicalFinding { get; set; }
        public string PastHistory { get; set; }
        public string Diagnose { get; set; }
        public string Investigation { get; set; }
        /// <summary>
        /// Medicine is a single string, separate from the Item list below, and nothing here keeps
        /// the two in sync.
        /// </summary>
        public string Medicine { get; set; }
        public string Note { get; set; }
        public int LoginID { get; set; }
        public bool IsActive { get; set; }

        //Fields used at View time
        public string RegNo { get; set; }
        public string PatientName { get; set; }
        public string AgeSex { get; set; }
        public string Address { get; set; }
        public string Mobile { get; set; }
        public string Doctor { get; set; }
        public string Email { get; set; }
        public string PresValidTill { get; set; }
        public bool CanModify { get; set; }

        /// <summary>
        /// Not initialized, so it stays null until a caller assigns a list.
        /// </summary>
        public List<BOItem> Item { get; set; }
    }
}

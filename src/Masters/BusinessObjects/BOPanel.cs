/*
 * Panel record with code, name, company, paired contact numbers, email, hospital and room
 * references, and a tariff rate ID. It also holds lock, master-rate-list and delete flags, a login
 * ID and CanModify, followed by a list type with no added members.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPanel
    {
        public int PanelId { get; set; }
        public string PanelCode { get; set; }
        public string PanelName { get; set; }
        public string Company { get; set; }       
        public string Address { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Fax1 { get; set; }
        public string Fax2 { get; set; }
        public string Tollfree1 { get; set; }
        public string Tollfree2 { get; set; }
        public string Email { get; set; }
        public string HospitalID { get; set; }
        public string RoomNo { get; set; }
        /// <summary>
        /// TarrifRateID is a string, so it is compared as text rather than as a number.
        /// </summary>
        public string TarrifRateID { get; set; }
        public bool IsLock { get; set; }
        public bool IsMasterRateList { get; set; }
        public bool IsDeleted { get; set; }        
        public int LoginID { get; set; }

        public bool CanModify { get; set; }       
    }
    public class BOPanelList : List<BOPanel> { }
}

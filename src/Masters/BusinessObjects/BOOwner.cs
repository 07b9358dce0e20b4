/*
 * Firm and owner profile with identifiers, names, designation, paired phone, mobile and fax
 * numbers, and address. It also holds state and city, email, website, tag line, last-modified
 * audit fields and a CanModify flag.
 */
using System;

namespace Masters.BusinessObjects
{
    public class BOOwner
    {
        public BOOwner()
        {

        }
        public int ID { get; set; }
        public string CRNID { get; set; }
        public string FirmCode { get; set; }
        public string FirmName { get; set; }
        public string OwnerName { get; set; }
        public string Designation { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Fax1 { get; set; }
        public string Fax2 { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// State and City hold int values, not names.
        /// </summary>
        public int State { get; set; }
        public int City { get; set; }
        public string EmailId { get; set; }
        public string Website { get; set; }
        public string TagLine { get; set; }
        /// <summary>
        /// ModifiedAt is a DateTime and defaults to DateTime.MinValue if never set.
        /// </summary>
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public int LoginID { get; set; }
        public bool CanModify { get; set; }
    }
}

/*
 * Holds one vendor record as settable properties with no behaviour. It covers codes, category and
 * name, address and contact data, the GSTIN, PANNo and DLNo strings, group, nature, state and city
 * IDs, and credit, opening and discount figures.
 */
namespace Masters.BusinessObjects
{
    public class BOVendor 
    {
        public int VendorID { set; get; }
        public string VendorCode { set; get; }
        public string Category { set; get; }
        public string VendorName { set; get; }
        public int GroupID { set; get; }
        public int NatureID { set; get; }
        public string Address { set; get; }
        public string Pin { set; get; }
        public int StateID { set; get; }
        public int CityID { set; get; }
        public string Mobile { set; get; }
        public string Mobile2 { set; get; }
        public string Email { set; get; }
        public string GSTIN { set; get; }
        public string PANNo { set; get; }
        public string DLNo { set; get; }
        /// <summary>
        /// CrLimit and Opening are int while Discount is decimal, so only Discount can hold a
        /// fractional value.
        /// </summary>
        public int CrLimit { set; get; }
        public int Opening { set; get; }
        public decimal Discount { set; get; }
        public string Type { set; get; }
        public string PayMode { set; get; }
        /// <summary>
        /// IsLock is a short here, not a bool as in the ward and room classes.
        /// </summary>
        public short IsLock { set; get; }
        public int LoginID { set; get; }
        public bool CanModify { set; get; }
    }
}

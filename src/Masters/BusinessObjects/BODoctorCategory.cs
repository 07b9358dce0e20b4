/*
 * BODoctorCategory links a DoctorID to a ComplimentID, repeats the category, value and type fields
 * of BOCompliment, and adds an IsSelect flag.
 */
namespace Masters.BusinessObjects
{
    public class BODoctorCategory
    {
        /// <summary>
        /// Sets CompType to empty text, so a new object has no null CompType; the 0.00 for
        /// CompValue equals the default anyway.
        /// </summary>
        public BODoctorCategory()
        {
            this.CompValue = 0.00;
            this.CompType = "";
        }
        public int DoctorCategoryID { get; set; }
        public int DoctorID { get; set; }
        public int ComplimentID { get; set; }
        public string CompCategory { get; set; }
        public double CompValue { get; set; }
        public string CompType { get; set; }
        public bool IsSelect { get; set; }
        public int LoginID { get; set; }
    }
}

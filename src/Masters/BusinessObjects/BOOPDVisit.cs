/*
 * Patient and doctor fields grouped for an outpatient visit. It holds identifiers, name, age as
 * int years, months and days with a DOB string, and sex. It also holds disease, doctor and area
 * IDs, contacts, panel, file number, guardian name, doctor department and room, referral, fee type
 * and ProID.
 */
namespace Masters.BusinessObjects
{
    public class BOOPDVisit
    {
        public int PID { get; set; }
        public int PNo { get; set; }
        public string PRN { get; set; }
        public string PInitial { get; set; }
        public string PatientName { get; set; }
        /// <summary>
        /// Ages are ints here but strings on BOPatient, so copying between them needs conversion.
        /// </summary>
        public int AgeY { get; set; }
        public int AgeM { get; set; }
        public int AgeD { get; set; }
        public string DOB { get; set; }
        public string Sex { get; set; }
        public int DiseaseID { get; set; }
        public int DoctorID { get; set; }
        public int AreaID { get; set; }
        public string EmailID { get; set; }
        public string Address { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public int PanelID { get; set; }
        public string FileNo { get; set; }
        public string G1Initial { get; set; }
        public string G1Name { get; set; }
        public string DocDepartment { get; set; }
        public string DocRoomNo { get; set; }

        public int RefID { get; set; }

        public string FeeType { get; set; }
        public int ProID { get; set; }
    }
}

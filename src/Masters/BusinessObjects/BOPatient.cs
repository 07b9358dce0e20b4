/*
 * Patient registration record with identifiers, name, sex, registration type, age, DOB, contacts,
 * state, city, area, email, panel and file number. It also holds two guardians, occupation and
 * religion, lock and delete flags, login and session IDs and CanModify. BOPatientList is a plain
 * list of them.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPatient
    {
        public BOPatient()
        {

        }
        public int PID { get; set; }
        public string Dated { get; set; }
        public string RTime { get; set; }
        public string PRN { get; set; }
        public string PInitial { get; set; }
        public string PatientName { get; set; }
        public string Sex { get; set; }
        public string RegType { get; set; }
        /// <summary>
        /// Age parts are strings here, so an unset age is null rather than 0, unlike the int ages
        /// on BOOPD and BOOPDVisit.
        /// </summary>
        public string AgeY { get; set; }
        public string AgeM { get; set; }
        public string AgeD { get; set; }
        public string DOB { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Address { get; set; }
        public int StateID { get; set; }
        public int CityID { get; set; }
        /// <summary>
        /// AreaID, PanelID and ReligionId are strings while StateID and CityID are ints, so these
        /// must be parsed before numeric use.
        /// </summary>
        public string AreaID { get; set; }
        public string EmailID { get; set; }
        public string PanelID { get; set; }
        public string FileNo { get; set; }
        public string G1Initial { get; set; }
        public string G1Name { get; set; }
        public string G2Initial { get; set; }
        public string G2Name { get; set; }
        public string Occupation { get; set; }
        public string ReligionId { get; set; }

        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public int SessionID { get; set; }

        public bool CanModify { get; set; }
    }

    public class BOPatientList : List<BOPatient>
    {
    }
}

/*
 * Holds one doctor record as settable properties: identity, contact, message settings, login and
 * audit fields. BODoctorList is a plain List<BODoctor>. The class has no logic, so any link
 * between fields is kept by the code that fills it.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODoctor
    {
        public int ID { get; set; }
        public string DoctorCode { get; set; }
        public string DoctorInitial { get; set; }
        public string DoctorName { get; set; }
        public string PrintName { get; set; }
        public bool IsPrintName { get; set; }
        public string Degree { get; set; }
        /// <summary>
        /// Id fields hold keys, while Speciality, Designation and DoctorType further down hold
        /// text. Both can be set on one object, and the class does not tie them together.
        /// </summary>
        public int DesignationId { get; set; }
        public int SpecialityId { get; set; }
        public int ReligionId { get; set; }
        public string Compliment { get; set; }
        public int DoctorTypeId { get; set; }
        public int AreaId { get; set; }
        public string Address { get; set; }
        public string Address1 { get; set; }

        public string Email { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }

        /// <summary>
        /// Each text setting here has a matching bool below, such as BookingSMS with IsBookingSMS;
        /// the class does not link a flag to its text.
        /// </summary>
        public string BookingSMS { get; set; }
        public string ResultSMS { get; set; }
        public string DayReminder { get; set; }
        public string Birthday { get; set; }
        public string Anniversary { get; set; }

        public bool IsBookingSMS { get; set; }
        public bool IsResultSMS { get; set; }
        public bool IsDayReminder { get; set; }
        public bool IsBirthday { get; set; }
        public bool IsAnniversary { get; set; }


        public string UserId { get; set; }
        public string Password { get; set; }
        public bool IsRateList { get; set; }
        public bool IsHOD { get; set; }

        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }

        public string Speciality { get; set; }
        public string Designation { get; set; }
        public string DoctorType { get; set; }

        public bool CanModify { get; set; }
        public string DoctorDetail { get; set; }
        /// <summary>
        /// Also present on BODoctorSchedule, with the same name and type.
        /// </summary>
        public bool IPDShowOnBill { get; set; }
        public BODoctor()
        { }
    }
    public class BODoctorList : List<BODoctor>
    {
        public BODoctorList()
        { }
    }
}

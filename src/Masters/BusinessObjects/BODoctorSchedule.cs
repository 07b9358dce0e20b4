/*
 * Groups one doctor's schedule settings and charges in BODoctorSchedule. It points to a list of
 * BODoctorShift rows, a list of BODoctorIPD rows and a single BODoctorShare. These nested
 * references start as null, so a caller must assign or check them before reading. None of the
 * classes compute anything; charges and shares are stored as doubles beside separate text fields
 * for their types.
 */
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BODoctorSchedule
    {
        public BODoctorSchedule()
        { }
        public int DoctorId { get; set; }
        public bool IsOPD { get; set; }
        public bool IsIPD { get; set; }
        public bool IsService { get; set; }
        public bool IsOT { get; set; }

        /// <summary>
        /// Charge types are free text; the class does not limit which values they take.
        /// </summary>
        public string OPDChargeType { get; set; }
        public string IPDChargeType { get; set; }

        /// <summary>
        /// Three separate charges per kind of visit; the class does not choose between them.
        /// </summary>
        public double OPDNormal { get; set; }
        public double OPDEmergency { get; set; }
        public double OPDNight { get; set; }

        public int ValidityDays { get; set; }
        public int NoVisit { get; set; }
        public int CardDay { get; set; }
        public int CardVisit { get; set; }

        public int OPDRoomId { get; set; }
        public int OPDLimit { get; set; }
        public int ShiftNo { get; set; }

        public double IPDNormal { get; set; }
        public double IPDEmergency { get; set; }
        public double IPDNight { get; set; }
        public bool IPDShowOnBill { get; set; }

        public int LoginID { get; set; }

        /// <summary>
        /// Null until assigned, because the constructor creates no list.
        /// </summary>
        public List<BODoctorShift> BODoctorShiftt { get; set; }

        public List<BODoctorIPD> BODoctorIPDD { get; set; }
        
        /// <summary>
        /// A single share object rather than a list, also null until assigned.
        /// </summary>
        public BODoctorShare BODoctorSharee { get; set; }
        public string Speciality { get; set; }
        public string Designation { get; set; }
        public string DoctorType { get; set; }
        public bool IsHOD { get; set; }
        public string Degree { get; set; }
        public int ProID { get; set; }
    }
    /// <summary>
    /// BODoctorShift is one row per shift and day, with its times held as text that the class does
    /// not parse.
    /// </summary>
    public class BODoctorShift
    {
        public BODoctorShift()
        { }
        public int DoctorShiftId { get; set; }
        public int ShiftId { get; set; }
        public int DayId { get; set; }
        public bool IsDayOff { get; set; }
        public string ShiftFrom { get; set; }
        public string ShiftTo { get; set; }
        public double ShiftCharges { get; set; }
    }
    public class BODoctorIPD
    {
        public BODoctorIPD()
        { }
        public int IPDId { get; set; }
        public int WardId { get; set; }
        public string WardName { get; set; }
        public double WardCharges { get; set; }
        public double DrVisitCharge { get; set; }
        public double DrShare { get; set; }
        public string DrShareType { get; set; }
    }
    /// <summary>
    /// BODoctorShare repeats the same four fields for each of OPD, IPD, Srvc and OT: a type text, a
    /// value, an extra type and an extra value.
    /// </summary>
    public class BODoctorShare
    {
        public BODoctorShare()
        { }
        public int ShareId { get; set; }
        public string OPDShareType { get; set; }
        public double OPDShare { get; set; }
        public string OPDExtraType { get; set; }
        public double OPDExtra { get; set; }

        public string IPDShareType { get; set; } 
        public double IPDShare { get; set; }
        public string IPDExtraType { get; set; }
        public double IPDExtra { get; set; }

        public string SrvcShareType { get; set; }
        public double SrvcShare { get; set; }
        public string SrvcExtraType { get; set; }
        public double SrvcExtra { get; set; }

        public string OTShareType { get; set; }
        public double OTShare { get; set; }
        public string OTExtraType { get; set; }
        public double OTExtra { get; set; }
    }
}

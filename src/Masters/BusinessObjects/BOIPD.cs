/*
 * Holds one IPD admission record and the wrapper that registers it. BOIPD is a flat set of
 * settable properties covering patient, doctor, room, panel, care contact, MLC and billing fields.
 * BOIPDRegistration bundles a BOPatient, a BOIPD and a BOReceipt with session and login ids so
 * they travel as one object. Neither class runs logic, so values are only as consistent as the
 * code that sets them.
 */
using System;
namespace Masters.BusinessObjects
{
    public class BOIPD
    {
        public int IPDID { get; set; }
        public int PID { get; set; }
        public string IPDNo { get; set; }
        public string PRN { get; set; }
        public string PCN { get; set; }
        public string IPDDate { get; set; }
        public string IPDTime { get; set; }
        public string Initial { get; set; }
        public string Patient { get; set; }
        public string Sex { get; set; }
        /// <summary>
        /// Age parts and DOB are stored separately; the class does not check that, for example,
        /// AgeY 30 agrees with the year in DOB.
        /// </summary>
        public int AgeY { get; set; }
        public int AgeM { get; set; }
        public int AgeD { get; set; }
        public string DOB { get; set; }
        public int DoctorID { get; set; }
        public string AdmitRoomNo { get; set; }
        public int AdmitRoomID { get; set; }
        public int RoomID { get; set; }
        public string Room { get; set; }
        public string ShareIPD { get; set; }
        public string ShareCharge { get; set; }
        public string AgeSex { get; set; }
        public string GInitial { get; set; }
        public string Guardian { get; set; }
        public string Occupation { get; set; }
        public string Add1 { get; set; }
        /// <summary>
        /// Area, city and state ids are strings here, while Location uses int CityID and short
        /// StateID, so callers convert between them.
        /// </summary>
        public string AreaID { get; set; }
        public string CityID { get; set; }
        public string StateID { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Email { get; set; }
        public int CaseType { get; set; }
        public int RefByID { get; set; }
        public int PanelID { get; set; }
        public string Panel { get; set; }
        public string FileNumber { get; set; }
        public string CareName { get; set; }
        public string CareContact { get; set; }
        public string CareAddress { get; set; }
        public int CareRelation { get; set; }
        public string MLCType { get; set; }
        public string MLCNo { get; set; }
        public string AccidentPalace { get; set; }
        public int PoliceStation { get; set; }
        public string Identification { get; set; }
        /// <summary>
        /// Int64, while Rate is double and FileCharge is text, so the charge fields do not share
        /// one numeric type.
        /// </summary>
        public Int64 RegCharges { get; set; }
        public bool IsPrint { get; set; }
        public bool IsActive { get; set; }
        public bool IsBill { get; set; }
        public string UserID { get; set; }
        public bool IsPost { get; set; }
        public int BillTypeID { get; set; }
        public int AccountID { get; set; }
        public int TransAccID { get; set; }
        public int SessionID { get; set; }
        public int DeptID { get; set; }
        public bool IsSentTODD { get; set; }
        public string PatientType { get; set; }
        /// <summary>
        /// Text rather than bool, as are IsOpening and IsLock below; the class gives no meaning to
        /// any particular text.
        /// </summary>
        public string IsCancelled { get; set; }
        public string CanceledBy { get; set; }
        public string CancelRemark { get; set; }
        public string NID { get; set; }
        public string IsOpening { get; set; }
        public int TPAPreAuthID { get; set; }
        public string InsuranceCompany { get; set; }
        public string PolicyNo { get; set; }
        public string CardNo { get; set; }
        public string ValidUpto { get; set; }
        public string PatientBillType { get; set; }
        public string CCNANo { get; set; }
        public bool TPAPaid { get; set; }
        public string IsLock { get; set; }
        public string FileCharge { get; set; }
        public bool IsPaid { get; set; }
        public int HeadID { get; set; }
        public double Rate { get; set; }
        public string Head { get; set; }
        public string DoctorName { get; set; }
        public string Area { get; set; }
        public int WardID { get; set; }

        public int ProID { get; set; }
        public BOIPD()
        { }
    }
    public class BOIPDRegistration
    {
        /// <summary>
        /// Null until assigned, as are IPD and Receipt; the constructor creates none of them.
        /// </summary>
        public BOPatient Patient { get; set; }

        public BOIPD IPD { get; set; }

        public BOReceipt Receipt { get; set; }

        public int SessionID { get; set; }
        public int LoginID { get; set; }

        /// <summary>
        /// A plain flag set by the caller; nothing in these classes reads it.
        /// </summary>
        public bool CanModify { get; set; }
        public BOIPDRegistration()
        {
        }
    }
}

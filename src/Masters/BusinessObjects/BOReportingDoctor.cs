/*
 * Stores a reporting doctor's name, designation, degree and signature bytes, with its flags held
 * as short, plus a bare list type.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOReportingDoctor
    {
        public int ReportingDoctorID { get; set; }
        public string ReportingName { get; set; }
        public string Designation { get; set; }
        public string Degree { get; set; }
        /// <summary>
        /// Sign is a raw byte array that starts null; UpdateSignFile is a separate int, and nothing
        /// here links the two.
        /// </summary>
        public byte[] Sign { get; set; }
        public short IsDefault { get; set; }
        public short IsLock { get; set; }
        public short IsDeleted { get; set; }
        public int UpdateSignFile { get; set; }
    }

    public class BOReportingDoctorList : List<BOReportingDoctor>
    {
    }
}

/*
 * Property bag for a centre. It holds contact details, counter numbering settings, accounting and
 * rate-list switches, credit and reporting limits, a bill type, a lock state and audit fields.
 * BOCentreList is a plain list of centres.
 */
using System;
using System.Web;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
    public class BOCentre {
        public BOCentre() { }
        public int CentreID { get; set; }
        public string Code { get; set; }
        public string CentreName { get; set; }
        public string Address { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Mobile1 { get; set; }
        public string Mobile2 { get; set; }
        public string Email { get; set; }
        public string CounterType { get; set; }
        public int CounterStart { get; set; }
        public string Customized { get; set; }
        public string Timings { get; set; }
        /// <summary>
        /// IsAcPost, IsBranch, IsRateList, IsSetup and IsLock are ints rather than bools, so values
        /// other than 0 and 1 are stored without complaint.
        /// </summary>
        public int IsAcPost { get; set; }
        public string AcType { get; set; }
        public double AcValue { get; set; }
        public int IsBranch { get; set; }
        public int IsRateList { get; set; }
        public int IsSetup { get; set; }
        /// <summary>
        /// The limit fields are plain ints with no range checks here, so zero or a negative value
        /// is stored as given.
        /// </summary>
        public int CrLimit { get; set; }
        public int BalLimit { get; set; }
        public int DaysLimit { get; set; }
        public int PatientLimit { get; set; }
        public int AllowDaysLimit { get; set; }
        public int AllowRptLimit { get; set; }
        public int AllowBalRpt { get; set; }
        public int IsLock { get; set; }
        public int BillTypeID { get; set; }
        public double Compliment { get; set; }
        public int LoginID { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
    }

    public class BOCentreList : List<BOCentre> {
        public BOCentreList() { }
    }
}

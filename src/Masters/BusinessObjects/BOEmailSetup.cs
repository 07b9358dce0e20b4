/*
 * Holds one email setup record as settable properties, with BOEmailSetupList as a plain list of
 * them.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOEmailSetup
    {
        public int EmailSetupID { get; set; }
        public string EmailFor { get; set; }
        public int ID { get; set; }
        public string Signature { get; set; }
        /// <summary>
        /// Null until set; assigning an array stores a reference to it.
        /// </summary>
        public Byte[] SignatureFile { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public string Report { get; set; }
        public string Designation { get; set; }
        public string RegNo { get; set; }
        public string Authority { get; set; }
        public string EmailID { get; set; }
        public string Password { get; set; }
        public string SMTP { get; set; }
        /// <summary>
        /// Port is kept as text, so any conversion to a number happens outside this class.
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// These flags are ints rather than bool; the class gives no meaning to particular numbers.
        /// </summary>
        public int PrintOnEach { get; set; }
        public int PrintOnLast { get; set; }
        public int IsDefault { get; set; }
        public int IsLock { get; set; }
        public int LoginID { get; set; }
        public int UpdateSignFile { get; set; }

        public bool CanModify { get; set; }

        public BOEmailSetup()
        { }
    }
    public class BOEmailSetupList : List<BOEmailSetup>
    {
        public BOEmailSetupList()
        { }
    }
}

/*
 * Holds one compliment record as plain settable properties. BOComplimentList is a
 * List<BOCompliment> that is empty when constructed and adds no members of its own.
 */
using System;
using System.Collections.Generic;
namespace Masters.BusinessObjects
{
    public class BOCompliment
    {
        public BOCompliment()
        { }
        public int ComplimentID { get; set; }
        public string CompCategory { get; set; }
        public double CompValue { get; set; }
        /// <summary>
        /// Null by default here, whereas BODoctorCategory sets its CompType to an empty string in
        /// its constructor.
        /// </summary>
        public string CompType { get; set; }
        public bool IsLock { get; set; }
        public bool IsDeleted { get; set; }
        public int LoginID { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool CanModify { get; set; }
    }
    public class BOComplimentList : List<BOCompliment>
    {
        public BOComplimentList()
        { }
    }
}

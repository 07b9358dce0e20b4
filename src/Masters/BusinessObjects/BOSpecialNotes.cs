/*
 * Stores a special note with a code, a heading, plain detail text and a Rtf copy, plus a list
 * type.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOSpecialNotes
    {
        public int SpNoteID { get; set; }
        public string Code { get; set; }
        public string Heading { get; set; }
        public string Detail { get; set; }
        /// <summary>
        /// Detail and DetailRtf are separate strings; nothing here keeps them in step.
        /// </summary>
        public string DetailRtf { get; set; }
        public int ShortNote { get; set; }
        public short IsDeleted { get; set; }
        public int LoginID { get; set; }
    }

    public class BOSpecialNotesList : List<BOSpecialNotes>
    {
    }


}

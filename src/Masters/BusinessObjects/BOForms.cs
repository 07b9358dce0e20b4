/*
 * Holds one form's record as plain auto-properties with no logic: identifiers, name, location,
 * parent id, rank and type, plus five Boolean permission flags that stay false until set.
 */
using System;

namespace Masters.BusinessObjects
{
    public class BOForms
    {
        public int FormID { get; set; }
        public int ModuleID { get; set; }
        public string FormName { get; set; }
        public string FormLocation { get; set; }
        public int ParentFormID { get; set; }
        public int FormRank { get; set; }
        public string FormType { get; set; }
        public Boolean CanBrowse { get; set; }
        public Boolean CanAdd { get; set; }
        public Boolean CanDelete { get; set; }
        public Boolean CanModify { get; set; }
        public Boolean CanPrint { get; set; }
    }
}

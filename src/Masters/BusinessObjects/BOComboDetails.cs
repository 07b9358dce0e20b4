/*
 * One combo entry with its group name, sort position and lock flag. SortId and IsLock are short,
 * and BOComboDetailsList is a plain list of entries.
 */
using System.Data.OleDb;
using System.Collections.Generic;

namespace Masters.BusinessObjects {
   public class BOComboDetails {
        public int ComboID {get;set;}
        public string ComboItem {get;set;}
        public string ComboGp {get;set;}
        public short SortId {get;set;}
        public short IsLock {get;set;}

    }
    public class BOComboDetailsList : List<BOComboDetails>
    {
        public BOComboDetailsList()
        {
        }
    }
}

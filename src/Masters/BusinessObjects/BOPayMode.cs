/*
 * A payment mode ID and name, with a list type that adds nothing to List<BOPayMode>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOPayMode
    {
        public int PayId { get; set; }
        public string PayName { get; set; }
    }

    public class BOPayModeList : List<BOPayMode>
    {
    }
}

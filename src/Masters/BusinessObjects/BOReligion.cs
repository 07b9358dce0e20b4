/*
 * Plain religion record whose empty constructor leaves both properties at their defaults: a zero
 * id and a null name.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOReligion
    {
        public BOReligion()
        {
        }
        public int RelegionId { get; set; }
        public string RelegionName { get; set; }

    }

    public class BOReligionList : List<BOReligion>
    {
    }
}

/*
 * An organization ID and name, with a list type that adds nothing to List<BOOrganization>.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOrganization
    {
        public BOOrganization()
        {
        }
        public int OrgId { get; set; }
        public string OrgName { get; set; }
    }

    public class BOOrganizationList : List<BOOrganization>
    {
    }
}

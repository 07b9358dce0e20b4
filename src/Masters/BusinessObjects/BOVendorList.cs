/*
 * Names a plain List of BOVendor with no members of its own.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOVendorList : List<BOVendor>
    {
    }
}

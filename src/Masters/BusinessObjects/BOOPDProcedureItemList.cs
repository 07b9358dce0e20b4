/*
 * Names a plain List of BOOPDProcedureItem with no members of its own.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOPDProcedureItemList : List<BOOPDProcedureItem>
    {
    }
}

/*
 * Names a plain List of BOOPDProcedure with no members of its own.
 */
using System.Collections.Generic;

namespace Masters.BusinessObjects
{
    public class BOOPDProcedureList : List<BOOPDProcedure>
    {
    }
}

/*
 * Gives report parameter kinds fixed integer codes that are not contiguous: 11, 13 and 14 are
 * skipped, so casting those integers yields no named member.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
    
namespace Daltara.Common
{
    public enum ParameterType
    {
        StartDate = 1,
        EndDate = 2,
        ProcessID = 3,
        CenterID = 4,
        Filter = 5,
        AsOnDate = 6,
        ServiceHierarchyID = 7,
        LoginType = 8,
        SalesHierarchyID = 9,
        OrderType = 10,
        State = 12,
        FilterOnText = 15
    }
}

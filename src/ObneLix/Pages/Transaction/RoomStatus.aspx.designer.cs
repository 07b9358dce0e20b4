namespace ObneLix.Pages.Transaction
{
    public partial class RoomStatus
    {
        protected global::System.Web.UI.WebControls.DropDownList ddlRoomType;
    }
}

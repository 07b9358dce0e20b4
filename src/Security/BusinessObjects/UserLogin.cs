/*
 * Signed-in user details as filled by the data layer's GetUserDetails: IDs, login and display
 * names, role, session, year tag and lock flag, all as plain settable properties.
 */
namespace Security.BusinessObjects
{
    public class UserLogin
    {
        #region Constructors

        public UserLogin()
        {
        }

        #endregion

        #region Properties
        public int UserID { get; set; }
        public string LoginName { get; set; }
        public string Username { get; set; }
        public int RoleID { get; set; }
        public string RoleName { get; set; }
        public int SessionID { get; set; }
        public string FYearTag { get; set; }
        public int IsLock { get; set; }

        #endregion

    }
}

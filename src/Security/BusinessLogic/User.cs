/*
 * Business-layer User, with only an empty constructor and no members.
 */
using Security.BusinessObjects;

namespace Security.BusinessLogic
{
    public class User
    {
        #region Constructors

        public User()
        {
        }

        #endregion
    }
}

/*
 * Business-object User, with only an empty constructor and no members.
 */
namespace Security.BusinessObjects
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

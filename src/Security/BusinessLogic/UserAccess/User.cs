/*
 * Passes login checks, password changes and logout recording straight to the data-layer user
 * class, and rethrows any exception unchanged.
 */
using System;
using Security.BusinessObjects;
using DLUser = Security.DataAccessLayer.User;

namespace Security.BusinessLogic.UserAccess
{
    public class User
    {
        /// <summary>
        /// Each User object creates one DLUser instance, which all three methods share.
        /// </summary>
        DLUser oDLUser = new DLUser();

        public UserLogin AuthenticateUser(string userID, string password)
        {
            try
            {
                // Returns whatever the data layer gives for this user ID and password pair.
                return oDLUser.GetUserDetails(userID, password);
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        public void UpdatePassword(int loginID, string password)
        {
            try
            {
                oDLUser.UpdatePassword(loginID, password);
            }
            catch (Exception exp)
            {
                throw;
            }
        }

        public void UpdateLogoutInfo(int loginID)
        {
            try
            {
                oDLUser.UpdateLogoutInfo(loginID);
            }
            catch (Exception exp)
            {
                throw;
            }
        }
    }
}

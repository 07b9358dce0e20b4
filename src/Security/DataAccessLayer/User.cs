/*
 * Handles sign-in data through stored procedures. GetUserDetails looks a user up by login name and
 * password and returns a filled UserLogin, or null when no row matches. UpdatePassword and
 * UpdateLogoutInfo each send their values to one procedure and return nothing.
 */
using System;
using System.Data.SqlClient;

using Daltara;
using Database;
using Database.Common;
using Security.BusinessObjects;
using System.Data;

namespace Security.DataAccessLayer
{
    public class User
    {

        #region Constructors

        public User()
        {
        }

        #endregion

        #region Methods
        public UserLogin GetUserDetails(string userID, string password)
        {
            string SPName = "";
            ParameterList SQLParam = new ParameterList();
            DataTableReader dr;
            UserLogin oBOUser = null;

            try
            {
                SPName = "usp_SECURITY_GetUserDetails";

                // The userID argument is the login name text, not the numeric UserID.
                SQLParam.Add(new SQLParameter("@LoginName", userID));
                SQLParam.Add(new SQLParameter("@Password", password));

                dr = DatabaseHelper.ExecuteQuery.ExecuteReader(SPName, SQLParam);

                // Only the first matching row is used; with no match the method returns null.
                if (dr.Read())
                {
                    oBOUser = new UserLogin();

                    oBOUser.UserID = Convert.ToInt32(dr["UserID"]);
                    oBOUser.LoginName = dr["LoginName"].ToString();
                    oBOUser.Username = dr["Username"].ToString();
                    // RoleID passes through Convert.ToInt16, so a value outside the 16-bit range
                    // throws OverflowException before being stored in the int property.
                    oBOUser.RoleID = Convert.ToInt16(dr["RoleID"]);
                    oBOUser.RoleName = dr["RoleName"].ToString();
                    oBOUser.FYearTag = dr["FYearTag"].ToString();
                    // SessionID and IsLock must be non-null numeric values for Convert.ToInt32.
                    oBOUser.SessionID = Convert.ToInt32(dr["SessionID"]);
                    oBOUser.IsLock = Convert.ToInt32(dr["IsLock"]);
                    dr.Close();
                }
                return oBOUser;

            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        public void UpdatePassword(int loginID, string password)
        {
            string SPName = "";

            ParameterList SQLParam = new ParameterList();

            try
            {
                SPName = "usp_SECURITY_UpdatePassword";

                // The login ID and the password are sent as they are given.
                SQLParam.Add(new SQLParameter("@LoginID", loginID));
                SQLParam.Add(new SQLParameter("@Password", password));

                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(SPName, SQLParam, 0);

            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        public void UpdateLogoutInfo(Int32 UserID)
        {
            string SPName = "";
            ParameterList SQLParam = new ParameterList();
            try
            {
                SPName = "usp_SECURITY_SetLogoutDetails";

                // Only the user ID is sent; what gets recorded at logout is decided by the
                // procedure.
                SQLParam.Add(new SQLParameter("@UserID", UserID));
                DatabaseHelper.ExecuteQuery.ExecuteNonQuery(SPName, SQLParam, 0);
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        #endregion
    }
}

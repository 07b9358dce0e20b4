/*
 * Loads and saves user accounts and role lists through stored procedures called via ExecuteQuery,
 * mapping reader rows into BOUsers and BORole objects held in typed lists. The listing methods
 * fill only the columns their procedure returns, so a BOUsers from a list carries fewer fields
 * than one from GetObject. Add and Update send the same set of fields, but Add reads the new ID
 * back through an input/output parameter, while Update returns the ID it was given. All exceptions
 * are rethrown unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLUsers
    {
        /// <summary>
        /// Fills the ID, names, contact details and the Role text column; Password, RoleID, Remark
        /// and IsLock are left unassigned.
        /// </summary>
        public BOUsersList GetObjectList()
        {
            string spName = "";
            DataTableReader dataReader;
            BOUsersList oBUserList = new BOUsersList();
            BOUsers oBUser = null;

            try
            {
                spName = "usp_MASTERS_GetUserList";
                dataReader = ExecuteQuery.ExecuteReader(spName);
                while (dataReader.Read())
                {
                    oBUser = new BOUsers();
                    oBUser.UserId = Convert.ToInt32(dataReader["UserID"]);
                    oBUser.UserName = dataReader["UserName"].ToString();
                    oBUser.LoginName = dataReader["LoginName"].ToString();
                    oBUser.Mobile = dataReader["Mobile"].ToString();
                    oBUser.Email = dataReader["Email"].ToString();
                    oBUser.Role = dataReader["Role"].ToString();
                    oBUserList.Add(oBUser);
                }
                return oBUserList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches, so callers must check for it; if several rows come
        /// back, each one overwrites the last and the final row is returned.
        /// </summary>
        public BOUsers GetObject(int UserId)
        {
            string spName = "";

            DataTableReader dataReader;
            BOUsers oBUser = null;

            ParameterList plist = new ParameterList();
            try
            {
                spName = "usp_MASTERS_GetUserByID";
                plist.Add(new SQLParameter("@UserId", (Object)UserId));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBUser = new BOUsers();
                    oBUser.UserId = Convert.ToInt32(dataReader["UserID"]);
                    oBUser.UserName = dataReader["UserName"].ToString();
                    oBUser.LoginName = dataReader["LoginName"].ToString();
                    oBUser.Password = dataReader["Password"].ToString();
                    oBUser.Email = dataReader["Email"].ToString();
                    oBUser.Mobile = dataReader["Mobile"].ToString();
                    oBUser.RoleID = Convert.ToInt32(dataReader["RoleID"]);
                    oBUser.Remark = dataReader["Remark"].ToString();
                    // Convert.ToBoolean maps any nonzero number to true, and a NULL IsLock would
                    // throw here.
                    oBUser.IsLock = Convert.ToBoolean(dataReader["IsLock"]);

                }
                return oBUser;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends LoginID along with the user ID and returns nothing, so a failure is known only
        /// through an exception.
        /// </summary>
        public void Delete(int UserId, int LoginID)
        {
            string spName = "";
            ParameterList plist = new ParameterList();
            try
            {
                spName = "usp_MASTERS_DeleteUser";
                plist.Add(new SQLParameter("@UserID", (Object)UserId));
                plist.Add(new SQLParameter("@LoginID", (Object)LoginID));
                ExecuteQuery.ExecuteNonQuery(spName, plist);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BOUsers oBUser)
        {
            ParameterList plist = new ParameterList();
            String spName = "";
            try
            {
                spName = "usp_MASTERS_InsertUser";
                plist.Add(new SQLParameter("@UserID", (Object)oBUser.UserId));
                // Index 0 is @UserID only because it is added first; the return statement reads
                // plist[0] after execution, so inserting another parameter ahead of it would
                // change the value returned.
                plist[0].ParameterDirection = ParameterDirection.InputOutput;
                plist.Add(new SQLParameter("@UserName", (Object)oBUser.UserName));
                plist.Add(new SQLParameter("@LoginName", (Object)oBUser.LoginName));
                plist.Add(new SQLParameter("@Password", (Object)oBUser.Password));
                plist.Add(new SQLParameter("@Email", (Object)oBUser.Email));
                plist.Add(new SQLParameter("@Mobile", (Object)oBUser.Mobile));
                plist.Add(new SQLParameter("@RoleID", (Object)oBUser.RoleID));
                plist.Add(new SQLParameter("@Remark", (Object)oBUser.Remark));
                plist.Add(new SQLParameter("@IsLock", (Object)oBUser.IsLock));
                plist.Add(new SQLParameter("@LoginID", (Object)oBUser.LoginID));
                ExecuteQuery.ExecuteNonQuery(spName, plist);
                return Convert.ToInt32(plist[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the full field set, Password included, keyed by UserId, and returns that same
        /// UserId without reading anything back.
        /// </summary>
        public int Update(BOUsers oBUser)
        {
            ParameterList plist = new ParameterList();
            String spName = "";
            try
            {
                spName = "usp_MASTERS_UpdateUser";
                plist.Add(new SQLParameter("@UserID", (Object)oBUser.UserId));
                plist.Add(new SQLParameter("@UserName", (Object)oBUser.UserName));
                plist.Add(new SQLParameter("@LoginName", (Object)oBUser.LoginName));
                plist.Add(new SQLParameter("@Password", (Object)oBUser.Password));
                plist.Add(new SQLParameter("@Email", (Object)oBUser.Email));
                plist.Add(new SQLParameter("@Mobile", (Object)oBUser.Mobile));
                plist.Add(new SQLParameter("@RoleID", (Object)oBUser.RoleID));
                plist.Add(new SQLParameter("@Remark", (Object)oBUser.Remark));
                plist.Add(new SQLParameter("@IsLock", (Object)oBUser.IsLock));
                plist.Add(new SQLParameter("@LoginID", (Object)oBUser.LoginID));
                ExecuteQuery.ExecuteNonQuery(spName, plist);
                return oBUser.UserId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BORoleList GetActiveRoleList()
        {
            string spName = "";
            ParameterList plist = new ParameterList();
            DataTableReader dataReader;

            BORoleList oBRoleList = new BORoleList();
            BORole oBRole = null;
            try
            {
                spName = "usp_MASTERS_GetUsersRoleList";
                plist.Add(new SQLParameter("@ALL", (Object)1));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBRole = new BORole();
                    oBRole.RoleID = Convert.ToInt32(dataReader["RoleID"]);
                    oBRole.Role = dataReader["RoleName"].ToString();
                    oBRoleList.Add(oBRole);
                }
                return oBRoleList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the same mapping as GetActiveRoleList but calls the procedure with no parameters.
        /// </summary>
        public BORoleList GetUserRoleList()
        {
            string spName = "";
            DataTableReader dataReader;

            BORoleList oBRoleList = new BORoleList();
            BORole oBRole = null;
            try
            {
                spName = "usp_MASTERS_GetUsersRoleList";
                dataReader = ExecuteQuery.ExecuteReader(spName);
                while (dataReader.Read())
                {
                    oBRole = new BORole();
                    oBRole.RoleID = Convert.ToInt32(dataReader["RoleID"]);
                    oBRole.Role = dataReader["RoleName"].ToString();
                    oBRoleList.Add(oBRole);
                }
                return oBRoleList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills only UserId and UserName, reading the ID from a column named UserId rather than
        /// UserID as the other methods do.
        /// </summary>
        public BOUsersList GetActiveUserList()
        {
            string spName = "";
            DataTableReader dataReader;
            BOUsersList oBUserList = new BOUsersList();
            BOUsers oBUser = null;

            try
            {
                spName = "usp_MASTERS_GetActiveUserList";
                dataReader = ExecuteQuery.ExecuteReader(spName);
                while (dataReader.Read())
                {
                    oBUser = new BOUsers();
                    oBUser.UserId = Convert.ToInt32(dataReader["UserId"]);
                    oBUser.UserName = dataReader["UserName"].ToString();
                    oBUserList.Add(oBUser);
                }
                return oBUserList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filters by role and user ID in the procedure and maps the same columns as GetObjectList.
        /// </summary>
        public BOUsersList GetObjectListByUserRole(int RoleID,int UserID)
        {
            string spName = "";
            DataTableReader dataReader;
            ParameterList plist = new ParameterList();
            BOUsersList oBUserList = new BOUsersList();
            BOUsers oBUser = null;

            try
            {
                spName = "usp_MASTERS_GetUserListByUserRole";
                plist.Add(new SQLParameter("@RoleID", (Object)RoleID));
                plist.Add(new SQLParameter("@UserID", (Object)UserID));
                dataReader = ExecuteQuery.ExecuteReader(spName, plist);
                while (dataReader.Read())
                {
                    oBUser = new BOUsers();
                    oBUser.UserId = Convert.ToInt32(dataReader["UserID"]);
                    oBUser.UserName = dataReader["UserName"].ToString();
                    oBUser.LoginName = dataReader["LoginName"].ToString();
                    oBUser.Mobile = dataReader["Mobile"].ToString();
                    oBUser.Email = dataReader["Email"].ToString();
                    oBUser.Role = dataReader["Role"].ToString();
                    oBUserList.Add(oBUser);
                }
                return oBUserList;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}

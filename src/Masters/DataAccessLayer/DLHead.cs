/*
 * Maps head records between the database and BOHead objects by calling one stored procedure per
 * operation through ExecuteQuery. Each method builds its own ParameterList and then does one of
 * two things: it copies reader rows into BOHead objects, or it returns an ID. No state is kept
 * between calls, so the methods can be used in any order.
 */
#region NameSpaces

using System;
using System.Data;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;
#endregion
namespace Masters.DataAccessLayer
{
    /// <summary>
    /// This class is data access class for head
    /// </summary>
    public class DLHead
    {

        /// <summary>
        /// This method is used to get the List of Heads.
        /// </summary>
        /// <param name="GroupID">It holds the groupid</param>
        /// <returns>BOHeadList</returns>
        public BOHeadList GetObjectList(int GroupID)
        {
            string strSQLQuery = "";
            ParameterList ParamList = new ParameterList();
            DataTableReader dr;
            BOHeadList oBOHeadList = new BOHeadList();
            BOHead oBOHead = null;
            try
            {
                // The rows returned depend only on @GroupID. If nothing matches, the loop never
                // runs and an empty BOHeadList is returned, not null.
                strSQLQuery = "usp_MASTERS_GetHeadList";
                ParamList.Add(new SQLParameter("@GroupID", GroupID));
                // The cast assumes ExecuteReader hands back a DataTableReader; any other reader
                // type raises InvalidCastException here.
                dr = (DataTableReader)ExecuteQuery.ExecuteReader(strSQLQuery, ParamList);
                while (dr.Read())
                {
                    // A fresh BOHead is needed for each row because the list stores references.
                    // Convert.ToInt32 throws on a DBNull column, while ToString on DBNull gives an
                    // empty HeadName.
                    oBOHead = new BOHead();
                    oBOHead.GroupID = Convert.ToInt32(dr["GroupID"]);
                    oBOHead.HeadID = Convert.ToInt32(dr["HeadID"]);
                    oBOHead.HeadName = dr["HeadName"].ToString();
                    oBOHead.IsLock = Convert.ToInt32(dr["IsLock"]);
                    oBOHead.IsDeleted = Convert.ToInt32(dr["IsDeleted"]);
                    oBOHeadList.Add(oBOHead);
                }
                dr.Close();
                return oBOHeadList;
            }
            catch (Exception ex)
            {
                // throw; rethrows the same exception with its original stack trace, so this block
                // adds no handling of its own.
                throw;
            }
        }
        /// <summary>
        /// This method is used to get the head object
        /// </summary>
        /// <param name="HeadID">It holds the headid</param>
        /// <returns>BOHead</returns>
        public BOHead GetObject(int HeadID)
        {
            string strSQLQuery = "";
            DataTableReader dr;
            // Stays null when the procedure returns no row, so callers must check for null.
            BOHead oBOHead = null;
            ParameterList ParamList = new ParameterList();
            try
            {
                strSQLQuery = "usp_MASTERS_GetHeadByID";
                ParamList.Add(new SQLParameter("@HeadID", HeadID));
                dr = (DataTableReader)ExecuteQuery.ExecuteReader(strSQLQuery, ParamList);
                // Every row read replaces oBOHead, so if several rows come back the last one is
                // returned. For a single matching HeadID the loop runs once.
                while (dr.Read())
                {
                    oBOHead = new BOHead();
                    oBOHead.GroupID = Convert.ToInt32(dr["GroupID"]);
                    oBOHead.HeadID = Convert.ToInt32(dr["HeadID"]);
                    oBOHead.HeadName = dr["HeadName"].ToString();
                    oBOHead.IsLock = Convert.ToInt32(dr["IsLock"]);
                    oBOHead.IsDeleted = Convert.ToInt32(dr["IsDeleted"]);
                }
                dr.Close();
                return oBOHead;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// This method is used to delete the head.
        /// </summary>
        /// <param name="HeadID">It holds the head id</param>
        /// <param name="LoginID">It holds the loginid</param>
        public void Delete(int HeadID, int LoginID)
        {
            string strSQLQuery = "";
            ParameterList ParamList = new ParameterList();
            try
            {
                strSQLQuery = "usp_MASTERS_DeleteHead";
                ParamList.Add(new SQLParameter("@HeadID", HeadID));
                ParamList.Add(new SQLParameter("@LoginID", LoginID));
                // Nothing is returned, so a failed delete reaches the caller only as an exception.
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// This method is used to add the head
        /// </summary>
        /// <param name="oBobj">It holds the head object</param>
        /// <returns>Int</returns>
        public int Add(BOHead oBobj)
        {
            ParameterList ParamList = new ParameterList();
            string strSQLQuery = "";
            try
            {
                strSQLQuery = "usp_MASTERS_InsertHead";
                // @HeadID must be the first parameter added. Index 0 is the slot marked
                // InputOutput and read back after execution, so adding another parameter ahead of
                // it would change what Add returns.
                ParamList.Add(new SQLParameter("@HeadID", oBobj.HeadID));
                ParamList[0].ParameterDirection = ParameterDirection.InputOutput;
                ParamList.Add(new SQLParameter("@GroupID", oBobj.GroupID));
                ParamList.Add(new SQLParameter("@HeadName", oBobj.HeadName));
                ParamList.Add(new SQLParameter("@IsLock", oBobj.IsLock));
                ParamList.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
                // Returns whatever the procedure leaves in @HeadID, and oBobj.HeadID itself is not
                // updated. For example, an object sent with HeadID 0 whose procedure writes 15
                // back makes Add return 15.
                return Convert.ToInt32(ParamList[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// This method is used to update the head.
        /// </summary>
        /// <param name="oBobj">It holds the head object</param>
        /// <returns>Int</returns>
        public int Update(BOHead oBobj)
        {
            ParameterList ParamList = new ParameterList();
            string strSQLQuery = "";
            try
            {
                strSQLQuery = "usp_MASTERS_UpdateHead";
                ParamList.Add(new SQLParameter("@HeadID", oBobj.HeadID));
                ParamList.Add(new SQLParameter("@GroupID", oBobj.GroupID));
                ParamList.Add(new SQLParameter("@HeadName", oBobj.HeadName));
                ParamList.Add(new SQLParameter("@IsLock", oBobj.IsLock));
                ParamList.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                ExecuteQuery.ExecuteNonQuery(strSQLQuery, ParamList, 0);
                // No parameter is an output here, so the returned ID is simply the caller's own
                // HeadID, echoed back after the procedure runs.
                return oBobj.HeadID;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}

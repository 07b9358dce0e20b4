/*
 * Reads and writes group records through stored procedures, with each call building its own
 * ParameterList. The readers close the DataTableReader once the rows are consumed. Delete turns
 * the procedure's result code into a message for the user instead of a number.
 */
using System;
using System.Data;
using Database.Common;
using Database;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    public class DLGroup
    {

        /// <summary>
        /// Returns every group from usp_MASTERS_GetGroupList in reader order, or an empty list.
        /// IsLock and IsDeleted are kept as integers, not booleans.
        /// </summary>
        public Masters.BusinessObjects.BOGroupList GetObjectList()
        {
            string procName = "";
            DataTableReader dr;
            Masters.BusinessObjects.BOGroupList oBobjList = new Masters.BusinessObjects.BOGroupList();
            Masters.BusinessObjects.BOGroup objGroup = null;
            try
            {
                procName = "usp_MASTERS_GetGroupList";
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    objGroup = new Masters.BusinessObjects.BOGroup();
                    objGroup.GroupID = Convert.ToInt32(dr["GroupID"]);
                    objGroup.GroupName = dr["GroupName"].ToString();
                    objGroup.IsLock = Convert.ToInt32(dr["IsLock"]);
                    objGroup.IsDeleted = Convert.ToInt32(dr["IsDeleted"]);
                    oBobjList.Add(objGroup);
                }
                // Close runs only after the loop completes; an exception during reading skips it
                // and goes straight to the rethrow.
                dr.Close();
                return (oBobjList);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reads one group by key. Each row replaces oBObj, so the last row wins and no row gives
        /// null.
        /// </summary>
        public Masters.BusinessObjects.BOGroup GetObject(int GroupID)
        {
            string procName = "";
            DataTableReader dr;
            Masters.BusinessObjects.BOGroup oBObj = null;
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "usp_MASTERS_GetGroupByID";
                prmList.Add(new SQLParameter("@GroupID", GroupID));
                dr = ExecuteQuery.ExecuteReader(procName, prmList);
                while (dr.Read())
                {
                    oBObj = new Masters.BusinessObjects.BOGroup();
                    oBObj.GroupID = Convert.ToInt32(dr["GroupID"]);
                    oBObj.GroupName = dr["GroupName"].ToString();
                    oBObj.IsLock = Convert.ToInt32(dr["IsLock"]);
                    oBObj.IsDeleted = Convert.ToInt32(dr["IsDeleted"]);
                }
                dr.Close();
                return (oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Deletes a group and reports the outcome as text. A refusal from the procedure does not
        /// throw.
        /// </summary>
        public string Delete(int GroupID, int LoginID)
        {
            string procName = "";
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "usp_MASTERS_DeleteGroup";
                prmList.Add(new SQLParameter("@GroupID", GroupID));
                prmList.Add(new SQLParameter("@LoginID", LoginID));
                // @ResultID starts at 0 and must stay the third parameter, because the direction
                // change and the read-back both use index 2. A result of 0 after the call yields
                // the message asking for the group's heads to be deleted first. Any other value,
                // for example 1, yields the success message.
                prmList.Add(new SQLParameter("@ResultID", 0));
                prmList[2].ParameterDirection = ParameterDirection.InputOutput;
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                int result = Convert.ToInt32(prmList[2].ParameterValue);
                if (result == 0)
                {
                    return "Please Delete Heads of this Group.";
                }
                return "Delete Successfully";

            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(Masters.BusinessObjects.BOGroup oBobj)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_InsertGroup";
                prmList.Add(new SQLParameter("@GroupID", oBobj.GroupID));
                prmList[0].ParameterDirection = ParameterDirection.InputOutput;
                prmList.Add(new SQLParameter("@GroupName", oBobj.GroupName));
                prmList.Add(new SQLParameter("@IsLock", oBobj.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                return Convert.ToInt32(prmList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Updates the name and lock state, then returns the GroupID from the object rather than a
        /// value from the database.
        /// </summary>
        public int Update(Masters.BusinessObjects.BOGroup oBobj)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_UpdateGroup";
                prmList.Add(new SQLParameter("@GroupID", oBobj.GroupID));
                prmList.Add(new SQLParameter("@GroupName", oBobj.GroupName));
                prmList.Add(new SQLParameter("@IsLock", oBobj.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBobj.LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                return (oBobj.GroupID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

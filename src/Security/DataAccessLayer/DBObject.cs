/*
 * Reads and updates objects through stored procedures. The two Get methods send the process,
 * course, subject and chapter IDs from a filter object and read every returned row into a new
 * DBObject. They return the list, which is empty when no rows come back. UpdateDBObject runs one
 * update procedure call per list item.
 */
using System;
using System.Data;
using Security.BusinessObjects;
using Database.Common;

namespace Security.DataAccessLayer
{
    public class DBObject
    {
        #region Constructors

        public DBObject()
        {
        }

        #endregion

        #region Methods

        public DBObjectList GetDBObjectList(Security.BusinessObjects.DBObject oBODBObject)
        {
            string SPName = "";
            DataTableReader dr;
            DBObjectList oBODBObjectList = new DBObjectList();
            ParameterList SQLParam = new ParameterList();
            try
            {
                SPName = "usp_SECURITY_GetObjectListForApproval";

                // Only these four IDs from the filter are sent; its other properties have no
                // effect on this query.
                SQLParam.Add(new SQLParameter("@ProcessID", oBODBObject.ProcessID));
                SQLParam.Add(new SQLParameter("@CourseID", oBODBObject.CourseID));
                SQLParam.Add(new SQLParameter("@SubjectID", oBODBObject.SubjectID));
                SQLParam.Add(new SQLParameter("@ChapterID", oBODBObject.ChapterID));

                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(SPName, SQLParam);

                while (dr.Read())
                {
                    // Each row fills only ObjectID, Name, FilePath and CreatedOn, and the other
                    // properties of the new item keep their defaults. Convert.ToInt32 throws on a
                    // null ObjectID, while ToString turns a null text column into an empty string.
                    Security.BusinessObjects.DBObject oBOItem = new Security.BusinessObjects.DBObject();
                    oBOItem.ObjectID = Convert.ToInt32(dr["ObjectID"]);
                    oBOItem.Name = dr["Name"].ToString();
                    oBOItem.FilePath = dr["FilePath"].ToString();
                    oBOItem.CreatedOn = dr["CreatedOn"].ToString();
                    oBODBObjectList.Add(oBOItem);
                }
                return oBODBObjectList;
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        public DBObjectList GetDBObjectListForDownLoad(Security.BusinessObjects.DBObject oBODBObject)
        {
            string SPName = "";
            DataTableReader dr;
            DBObjectList oBODBObjectList = new DBObjectList();
            ParameterList SQLParam = new ParameterList();
            try
            {
                SPName = "usp_SECURITY_GetObjectListForDownLoad";

                SQLParam.Add(new SQLParameter("@ProcessID", oBODBObject.ProcessID));
                SQLParam.Add(new SQLParameter("@CourseID", oBODBObject.CourseID));
                SQLParam.Add(new SQLParameter("@SubjectID", oBODBObject.SubjectID));
                SQLParam.Add(new SQLParameter("@ChapterID", oBODBObject.ChapterID));
                // Unlike the approval list, the download list is also filtered by the caller's
                // LoginID.
                SQLParam.Add(new SQLParameter("@LoginID", oBODBObject.LoginID));

                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(SPName, SQLParam);

                while (dr.Read())
                {
                    Security.BusinessObjects.DBObject oBOItem = new Security.BusinessObjects.DBObject();
                    oBOItem.ObjectID = Convert.ToInt32(dr["ObjectID"]);
                    oBOItem.Name = dr["Name"].ToString();
                    // The path is the filter's FilePath followed directly by the row's Name, with
                    // no separator added. A FilePath of docs/ with Name a.pdf gives docs/a.pdf,
                    // while docs would give docsa.pdf.
                    oBOItem.FilePath = oBODBObject.FilePath + dr["Name"].ToString();
                    oBOItem.CreatedOn = dr["CreatedOn"].ToString();
                    oBODBObjectList.Add(oBOItem);
                }
                return oBODBObjectList;
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }

        public void UpdateDBObject(DBObjectList oBODBObjectList)
        {
            string SPName = "";
            try
            {
                SPName = "usp_Security_UpdateObject";

                // Each item gets its own parameter list and its own call, sending its process,
                // object and login IDs. If one call throws, the loop stops and the items after it
                // are not sent.
                for (int index = 0; index < oBODBObjectList.Count; index++)
                {
                    ParameterList SQLParam = new ParameterList();
                    SQLParam.Add(new SQLParameter("@ProcessID", oBODBObjectList[index].ProcessID));
                    SQLParam.Add(new SQLParameter("@ObjectID", oBODBObjectList[index].ObjectID));
                    SQLParam.Add(new SQLParameter("@LoginID", oBODBObjectList[index].LoginID));

                    Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(SPName, SQLParam, 0);
                }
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

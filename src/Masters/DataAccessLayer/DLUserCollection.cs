/*
 * Returns the user collection list as a raw DataTable from a stored procedure, passing the
 * caller's whr string unchanged as the only parameter; exceptions are rethrown as they are.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer

{
    public class DLUserCollection
    {
        public DataTable GetObjectList(string whr)
        {
            DataTable oBObjList = new DataTable();
            String spName = "";
            ParameterList plist = new ParameterList();
            try
            {
                spName = "[usp_ADMIN_GetUserCollectionList]";
                plist.Add(new SQLParameter("@whr", (Object)whr));
                oBObjList = ExecuteQuery.ExecuteDataTable(spName, plist);
                return oBObjList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

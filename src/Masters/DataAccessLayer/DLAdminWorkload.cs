/*
 * Fetches the admin workload booking list as a DataTable by passing a caller-built filter string
 * to one stored procedure.
 */
using System;
using System.Data;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;



namespace Masters.DataAccessLayer
{
    public class DLAdminWorkload
    {
        public DataTable GetObjectList(string  whr)
        {
            string procName = "";
            DataTable dt;
            
            ParameterList oPL = new ParameterList();
            try
            {
                procName = "[usp_MASTERS_GetBookingList_AdminWorkload]";
                // The whr text is sent unchanged as the only parameter, so any filtering it
                // expresses is applied by the procedure.
                oPL.Add(new SQLParameter("@whr", whr));
                dt = ExecuteQuery.ExecuteDataTable(procName, oPL);

                return dt;
            }
            catch (Exception)
            {
                throw;
            }
        }
     }

}

/*
 * Reads disease master rows from usp_MASTERS_GetDiseasesList into BODisease objects with an id, a
 * name and two boolean flags. GetObjectList calls the procedure with no arguments, and
 * GetActiveObjectList passes @ALL as the string "1"; which rows each gets is decided by the
 * procedure. This file has no using Database directive, so both calls name Database.DatabaseHelper
 * in full.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLDisease
    {
        /// <summary>
        /// To get list of disease
        /// </summary>
        public BODiseaseList GetObjectList()
        {
            string query = "";
            DataTableReader dtr;
            BODiseaseList oList = new BODiseaseList();
            BODisease oBobj = null;
            try
            {
                query = "usp_MASTERS_GetDiseasesList";
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(query);
                while (dtr.Read())
                {

                    oBobj = new BODisease();
                    oBobj.ID = Convert.ToInt32(dtr["ID"]);
                    oBobj.Name = dtr["Name"].ToString();
                    // Convert.ToBoolean takes a bit value directly and treats a number as true
                    // when non-zero. A DBNull flag throws InvalidCastException.
                    oBobj.IsLock = Convert.ToBoolean(dtr["IsLock"]);                    
                    oBobj.IsDeleted = Convert.ToBoolean(dtr["IsDeleted"]);
                    oList.Add(oBobj);
                }
                dtr.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BODiseaseList GetActiveObjectList()
        {
            string query = "";
            DataTableReader dtr;
            BODiseaseList oList = new BODiseaseList();
            BODisease oBobj = null;
            ParameterList oParameters = new ParameterList();
            try
            {
                query = "usp_MASTERS_GetDiseasesList";
                // Passed as the string "1", whereas the department readers pass the int 1 for the
                // same parameter name.
                oParameters.Add(new SQLParameter("@ALL", "1"));
                dtr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(query, oParameters);
                while (dtr.Read())
                {

                    oBobj = new BODisease();
                    oBobj.ID = Convert.ToInt32(dtr["ID"]);
                    oBobj.Name = dtr["Name"].ToString();
                    oBobj.IsLock = Convert.ToBoolean(dtr["IsLock"]);
                    oBobj.IsDeleted = Convert.ToBoolean(dtr["IsDeleted"]);
                    oList.Add(oBobj);
                }
                dtr.Close();
                return oList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

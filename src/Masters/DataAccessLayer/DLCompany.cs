/*
 * Fetches medicine companies through one stored procedure and fills a BOCompanyList with BOCompany
 * objects that carry only an ID and a name.
 */
using System;
using System.Data;
using Database;
using Database.Common;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    public class DLCompany
    {
        public Masters.BusinessObjects.BOCompanyList GetObjectList(int All = 0)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCompanyList oObjectList = new Masters.BusinessObjects.BOCompanyList();
            Masters.BusinessObjects.BOCompany oObject = null;
            ParameterList parameterList = new ParameterList();

            try
            {
                qryPro = "MedicineCompany_GetCompanyList";

                parameterList.Add(new SQLParameter("@All", All));

                dtrObject = ExecuteQuery.ExecuteReader(qryPro, parameterList);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCompany();

                    // CName uses ToString, so a null name arrives as an empty string.
                    oObject.CID = Convert.ToInt32(dtrObject["CID"]);
                    oObject.CName = dtrObject["CName"].ToString();
                    oObjectList.Add(oObject);
                }
                return oObjectList;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }
    }
}

/*
 * Fetches a user's add, delete, modify, print and browse rights on a form, trying the caching
 * object first and querying the stored procedure usp_SECURITY_GetFormAuthorities only when that
 * yields null. A database hit fills a new FormAuthority from the first row; no row leaves the
 * result null for the caller.
 */
using System;
using System.Data;
using Database;
using Database.Common;
using Security.BusinessObjects;
using Security.DataCaching;

namespace Security.DataAccessLayer.Forms
{
    public class FormAuthority
    {
        #region Constructors

        public FormAuthority()
        {
        }

        #endregion
        #region Data Caching

        Security.DataCaching.FormAuthority oDCFormAuthority = new Security.DataCaching.FormAuthority();

        #endregion

        #region Methods

        public Security.BusinessObjects.FormAuthority GetFormAuthority(int userID, Int16 formID, string formLocation = null)
        {
            string SPName = "";
            ParameterList SQLParam = new ParameterList();
            DataTableReader dr;
            Security.BusinessObjects.FormAuthority oBOFormAuthority = null;
            try
            {

                // The cache call gets only the user and form IDs; a result found here is returned
                // without touching the database, and a row read below is not written back to it in
                // this method.
                oBOFormAuthority = oDCFormAuthority.GetFormAuthority(userID, formID);
                if (oBOFormAuthority == null)
                {

                    SPName = "usp_SECURITY_GetFormAuthorities";

                    SQLParam.Add(new SQLParameter("@UserID", userID));
                    SQLParam.Add(new SQLParameter("@FormID", formID));
                    SQLParam.Add(new SQLParameter("@FormLocation", formLocation));

                    dr = DatabaseHelper.ExecuteQuery.ExecuteReader(SPName, SQLParam);

                    // Only the first row is read; each flag goes through Convert.ToBoolean, so a
                    // DBNull column throws InvalidCastException, which the catch rethrows.
                    if (dr.Read())
                    {
                        oBOFormAuthority = new Security.BusinessObjects.FormAuthority();

                        oBOFormAuthority.CanAdd = Convert.ToBoolean(dr["CanAdd"]);
                        oBOFormAuthority.CanDelete = Convert.ToBoolean(dr["CanDelete"]);
                        oBOFormAuthority.CanModify = Convert.ToBoolean(dr["CanModify"]);
                        oBOFormAuthority.CanPrint = Convert.ToBoolean(dr["CanPrint"]);
                        oBOFormAuthority.CanBrowse = Convert.ToBoolean(dr["CanBrowse"]);
                    }
                    dr.Close();

                }

                return oBOFormAuthority;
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

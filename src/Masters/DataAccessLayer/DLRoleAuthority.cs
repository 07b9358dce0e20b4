/*
 * Reads and writes the forms a role may open and the rights it has on each, by running stored
 * procedures through DatabaseHelper.ExecuteQuery. The read methods turn each row of a
 * DataTableReader into a business object. Delete clears a role's form rows on its own. Save sends
 * one batch that clears those rows and then inserts one row per form. CheckRoleIDExists returns
 * "Update" when its procedure gives back any row for the role and "Save" when it gives back none.
 * Every method rethrows any exception unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Database;
using System.Data;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLRoleAuthority
    {
        /// <summary>
        /// To get the Module list used in Authority to assign form to user
        /// </summary>
        public List<BOModule> GetModuleList()
        {
            string procedureName = "";
            DataTableReader reader;
            var oBOList = new List<BOModule>();
            BOModule oBO = null;
            try
            {
                procedureName = "usp_ADMIN_GetModuleList";
                // Each row must hold non-null FormID and ModuleID, since Convert.ToInt32 throws
                // InvalidCastException on DBNull.
                reader = DatabaseHelper.ExecuteQuery.ExecuteReader(procedureName);
                while (reader.Read())
                {
                    oBO = new BOModule();
                    oBO.FormID = Convert.ToInt32(reader["FormID"]);
                    oBO.ModuleID = Convert.ToInt32(reader["ModuleID"]);
                    oBO.FormName = reader["FormName"].ToString();
                    oBOList.Add(oBO);
                }
                return oBOList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The only input is RoleID, despite the method's name; each row carries the form's place
        /// in the menu and the role's five permission flags.
        /// </summary>
        public List<BOForms> GetFormListByParentFormID(int RoleID)
        {
            string procedureName = "";
            Database.Common.ParameterList parameterList = new Database.Common.ParameterList();
            DataTableReader reader;
            var oBOList = new List<BOForms>();
            BOForms oBO = null;
            try
            {
                procedureName = "usp_ADMIN_GetFormListByParentFormID_RoleID";
                parameterList.Add(new Database.Common.SQLParameter("@RoleID", RoleID));
                reader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(procedureName, parameterList);
                while (reader.Read())
                {
                    oBO = new BOForms();
                    oBO.FormID = Convert.ToInt32(reader["FormID"]);
                    oBO.ModuleID = Convert.ToInt32(reader["ModuleID"]);
                    oBO.FormName = reader["FormName"].ToString();
                    oBO.FormLocation = reader["FormLocation"].ToString();
                    oBO.ParentFormID = Convert.ToInt32(reader["ParentFormID"]);
                    oBO.FormRank = Convert.ToInt32(reader["FormRank"]);
                    oBO.FormType = reader["FormType"].ToString();

                    // Convert.ToBoolean accepts a bit or numeric column, with nonzero read as
                    // true; DBNull throws here as well.
                    oBO.CanBrowse = Convert.ToBoolean(reader["CanBrowse"]);
                    oBO.CanAdd = Convert.ToBoolean(reader["CanAdd"]);
                    oBO.CanDelete = Convert.ToBoolean(reader["CanDelete"]);
                    oBO.CanModify = Convert.ToBoolean(reader["CanModify"]);
                    oBO.CanPrint = Convert.ToBoolean(reader["CanPrint"]);
                    oBOList.Add(oBO);
                }

                return oBOList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string Delete(int RoleID)
        {
            string procedureName = "";
            Database.Common.ParameterList parameterList = new Database.Common.ParameterList();
            try
            {
                procedureName = "usp_ADMIN_DeleteRoleForms";
                parameterList.Add(new Database.Common.SQLParameter("@RoleID", RoleID));
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(procedureName, parameterList, 0);
                // The result is the fixed text "Deleted" whether or not any rows matched; a
                // failure reaches the caller only as an exception.
                return "Deleted";
            }
            catch (Exception)
            {
                throw;
            }
        }
        public string Save(List<BOForms> oBOList, int RoleID)
        {
            Database.Common.TransactionQueryList TransQueryList = new Database.Common.TransactionQueryList();
            try
            {
                // With a null or empty list nothing is queued, so the call below runs an empty
                // batch, the role's existing rows stay as they were, and "Saved" is still
                // returned.
                if (oBOList != null && oBOList.Count > 0)
                {
                    Database.Common.TransactionQuery singleTransaction;
                    singleTransaction = new Database.Common.TransactionQuery();
                    // The delete is queued ahead of the inserts so that saving replaces the role's
                    // rows instead of adding duplicates.
                    singleTransaction.ProcedureName = "usp_ADMIN_DeleteRoleForms";
                    singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@RoleID", RoleID));
                    TransQueryList.Add(singleTransaction);

                    // Forms with ParentFormID 0 count as parents. A parent is switched to
                    // CanBrowse true when any of its direct children has CanBrowse true. For
                    // example, parent 5 with CanBrowse false and a child with ParentFormID 5 and
                    // CanBrowse true is saved as browsable. This changes the caller's objects and
                    // reaches one level only, so a grandchild does not lift a top-level parent.
                    var oBOListParent = oBOList.FindAll(ll => ll.ParentFormID == 0);
                    for (int k = 0; k < oBOListParent.Count; k++)
                    {
                        // The lookup below cannot return null, because the parent was itself taken
                        // from oBOList.
                        if (oBOList.Where(pp => pp.CanBrowse == true && pp.ParentFormID == oBOListParent[k].FormID).FirstOrDefault() != null)
                            oBOList.Where(rr => rr.FormID == oBOListParent[k].FormID).FirstOrDefault().CanBrowse = true;
                    }
                    // Every form gets an insert, including forms with all five flags false, so
                    // each stored role row matches one entry in the list.
                    for (int i = 0; i < oBOList.Count; i++)
                    {
                        singleTransaction = new Database.Common.TransactionQuery();
                        singleTransaction.ProcedureName = "usp_ADMIN_InsertRoleForms";
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@RoleID", RoleID));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@FormID", oBOList[i].FormID));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@CanBrowse", oBOList[i].CanBrowse));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@CanAdd", oBOList[i].CanAdd));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@CanDelete", oBOList[i].CanDelete));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@CanModify", oBOList[i].CanModify));
                        singleTransaction.SQLParameters.Add(new Database.Common.SQLParameter("@CanPrint", oBOList[i].CanPrint));
                        TransQueryList.Add(singleTransaction);
                    }
                }
                // The delete and all inserts go to the helper in one call, in the order they were
                // queued.
                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(TransQueryList);
                return "Saved";
            }
            catch (Exception)
            {
                throw;
            }
        }
        public string CheckRoleIDExists(int RoleID)
        {
            string procedureName = "";
            DataTableReader reader;
            // This is the answer when the procedure returns no rows.
            string result="Save";
            Database.Common.ParameterList parameterList = new Database.Common.ParameterList();
            try
            {
                

                procedureName = "usp_ADMIN_CheckRoleID";
                parameterList.Add(new Database.Common.SQLParameter("@RoleID", RoleID));

                reader = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(procedureName, parameterList);
                // The loop only detects whether any row exists; the number of rows and their
                // contents are never read.
                while(reader.Read())
                {
                    result = "Update";
                }
                // The reader is closed here, before the result is returned.
                reader.Close();
                return result;
            }

            catch (Exception)
            {
                throw;
            }
        }
    }
}

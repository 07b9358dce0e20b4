/*
 * Role permissions pass through to one DLRoleAuthority. It supplies the module list and the forms
 * for a role, saves a role's form list, deletes by role id and checks whether a role id exists.
 * Save, delete and the existence check all return the data layer's string as it is, so callers
 * read outcomes from those strings.
 */
using System;
using System.Collections.Generic;
using Masters.DataAccessLayer;
using Masters.BusinessObjects;

namespace Masters.BusinessLogic
{
    public class BLRoleAuthority
    {

        DLRoleAuthority oDLObj = new DLRoleAuthority();

        public List<BOModule> GetModuleList()
        {
            try
            {
                return oDLObj.GetModuleList();
            }
            catch (Exception)
            {
                throw;
            }
        }
     
        /// <summary>
        /// The argument is a RoleID even though the method name mentions a parent form id, and it
        /// is passed through unchanged.
        /// </summary>
        public List<BOForms> GetFormListByParentFormID(int RoleID)
        {
            try
            {
                return oDLObj.GetFormListByParentFormID(RoleID);
            }
            catch (Exception)
            {
                throw;
            }
        }
     
       
        /// <summary>
        /// The whole list is sent in one call with the role id, with no insert-or-update branch
        /// here.
        /// </summary>
        public string SaveData(List<BOForms> oBObj,int RoleID)
        {
            try
            {
                return oDLObj.Save(oBObj, RoleID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string Delete(int RoleID)
        {
            try
            {
                return oDLObj.Delete(RoleID);
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string CheckRoleIDExists(int RoleID)
        {
            try
            {
                return oDLObj.CheckRoleIDExists(RoleID);

            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

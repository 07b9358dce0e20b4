/*
 * Forwards department master operations to a data-layer object, along with three lookup lists:
 * main heads, accounts and custom entries. Departments can be listed in full with an optional All
 * flag or filtered by bill type and form name. Single records are read, deleted with the acting
 * login, and saved. The lookup methods call data-layer methods whose names carry a Dept prefix.
 */
namespace Masters.BusinessLogic
{
    using System;
    using bos = Masters.BusinessObjects;
    using dls = Masters.DataAccessLayer;
    
    public class BLDepartment
    {
        /// <summary>
        /// One data-layer object per instance, shared by every method.
        /// </summary>
        dls.DLDepartment oDLDept = new dls.DLDepartment();

        #region Constructor

        public BLDepartment()
        {
        }

        #endregion

        #region Dept.MST

        public bos.BOMainHeadList GetMainHeadList()
        {
            try
            {
                return oDLDept.GetDeptMainHeadList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOAccountList GetAccountList()
        {
            try
            {
                return oDLDept.GetDeptAccountList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BOCustomList GetCustomList()
        {
            try
            {
                return oDLDept.GetDeptCustomList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bos.BODepartmentList GetObjectList(int All = 0)
        {
            try
            {
                return oDLDept.GetObjectList(All);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Both filters are passed on as given; nothing here checks for an empty form name or a
        /// zero bill type.
        /// </summary>
        public bos.BODepartmentList GetDeptListByBillTypeID(int BillTypeID, string FormName)
        {
            try
            {
                return oDLDept.GetDeptListByBillTypeID(BillTypeID, FormName);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        
        public bos.BODepartment GetObject(int DeptId)
        {
            try
            {
                return oDLDept.GetObject(DeptId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Delete(int DeptId, int LoginID)
        {
            try
            {
                oDLDept.Delete(DeptId, LoginID);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public int SaveData(bos.BODepartment oBODept)
        {
            try
            {
                // DeptId 0 inserts via Add; any other value updates, so 9 updates department 9 and
                // a negative ID also reaches Update. The data layer's int is returned as is.
                if (oBODept.DeptId == 0)
                {
                    return oDLDept.Add(oBODept);
                }
                else
                {
                    return oDLDept.Update(oBODept);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}

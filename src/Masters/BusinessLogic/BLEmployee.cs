/*
 * Forwards employee saves, lookups and deletes, plus the sample-boy list, to one DLEmployee held
 * per instance. A bare rethrow around each call lets data-layer exceptions surface unchanged.
 * SaveData routes on EmpId: 0 inserts and anything else updates.
 */
using System;

using Masters.BusinessObjects;
using Masters.DataAccessLayer;
namespace Masters.BusinessLogic
{
    public class BLEmployee
    {
        /// <summary>
        /// One data-layer object per BLEmployee, shared by every method.
        /// </summary>
        DLEmployee oDLEmployee = new DLEmployee();

        public int SaveData(BOEmployee oBOEmployee)
        {
            try
            {
                // For example, EmpId 0 calls Add and EmpId 42 calls Update; both return the data
                // layer's int result directly.
                if (oBOEmployee.EmpId == 0)
                {
                    return oDLEmployee.Add(oBOEmployee);
                }
                else
                {
                    return oDLEmployee.Update(oBOEmployee);
                }
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Both defaults are passed through as given; what ALL and eType select is defined by
        /// DLEmployee.GetObjectList.
        /// </summary>
        public BOEmployeeList GetObjectList(int ALL = 0, string eType = "")
        {
            try
            {
                return oDLEmployee.GetObjectList(ALL,eType);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOEmployee GetObject(int EmployeeID)
        {
            try
            {
                return oDLEmployee.GetObject(EmployeeID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Delete(int EmployeeID, int LoginID)
        {
            try
            {
                oDLEmployee.Delete(EmployeeID, LoginID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOEmployeeList GetSampleBoyList()
        {
            try
            {
                return oDLEmployee.GetSampleBoyList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

/*
 * Moves employee records between stored procedures and employee business objects. The read methods
 * run a procedure through ExecuteQuery.ExecuteReader and copy each row's columns into a
 * BOEmployee, collecting the rows into a BOEmployeeList or keeping one object. The write methods
 * build a ParameterList in a fixed order and call ExecuteNonQuery, and Add reads the new id back
 * from its first parameter. Dates are held in the business object as "dd/MM/yyyy" strings, with an
 * empty string meaning no date. GetObject turns a stored 01/01/1900 into that empty string, and
 * Add and Update parse non-empty strings back into DateTime values.
 */
using System;
using System.Data;
using Database.Common;
using Database;
using Database.DatabaseHelper;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields, so each method builds its own parameter list and reader and calls can be
    /// made in any order.
    /// </summary>
    public class DLEmployee
    {
        public DLEmployee()
        { }

        public Masters.BusinessObjects.BOEmployeeList GetObjectList(int ALL = 0, string eType="")
        {
            string procName = "";
            DataTableReader dr;
            Masters.BusinessObjects.BOEmployeeList oBobjList = new Masters.BusinessObjects.BOEmployeeList();
            Masters.BusinessObjects.BOEmployee objEmployee = null;
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "usp_MASTERS_GetEmployeeList";
                prmList.Add(new SQLParameter("@ALL", ALL));
                prmList.Add(new SQLParameter("@eType", eType));
                dr = ExecuteQuery.ExecuteReader(procName, prmList);
                while (dr.Read())
                {
                    objEmployee = new Masters.BusinessObjects.BOEmployee();
                    // Convert.ToInt32 throws InvalidCastException if the column holds DBNull. The
                    // string columns below turn DBNull into an empty string through ToString.
                    objEmployee.EmpId = Convert.ToInt32(dr["EmpId"]);
                    objEmployee.EmpCode = dr["EmpCode"].ToString();
                    objEmployee.EmpName = dr["EmpName"].ToString();
                    objEmployee.Designation = dr["Designation"].ToString();
                    objEmployee.Mobile1 = dr["Mobile1"].ToString();
                    objEmployee.Mobile2 = dr["Mobile2"].ToString();
                    objEmployee.Email = dr["Email"].ToString();
                    objEmployee.Address = dr["Address"].ToString();
                    objEmployee.Charge = dr["Charge"].ToString();
                    // The value is turned into text and then parsed, so the column must render as
                    // "True" or "False" (case-insensitive). GetObject converts the same column
                    // directly, without the string step.
                    objEmployee.IsLock = Convert.ToBoolean(dr["IsLock"].ToString());
                    oBobjList.Add(objEmployee);
                }
                return (oBobjList);
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so the caller sees every database or
                // conversion exception unchanged.
                throw;
            }
        }

        /// <summary>
        /// Each row read overwrites oBObj, so if several rows match, the last one wins. If no row
        /// matches, the method returns null, and callers must check for it before use.
        /// </summary>
        public Masters.BusinessObjects.BOEmployee GetObject(int EmployeeID)
        {
            string procName = "";
            DataTableReader dr;
            Masters.BusinessObjects.BOEmployee oBObj = null;
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "usp_MASTERS_GetEmployeeByID";
                prmList.Add(new SQLParameter("@EmployeeID", EmployeeID));
                dr = ExecuteQuery.ExecuteReader(procName, prmList);
                while (dr.Read())
                {
                    oBObj = new Masters.BusinessObjects.BOEmployee();

                    oBObj.EmpId = Convert.ToInt32(dr["EmpId"]);
                    oBObj.DeptId = Convert.ToInt32(dr["DeptId"]);
                    oBObj.EmpName = dr["EmpName"].ToString();
                    oBObj.EmpCode = dr["EmpCode"].ToString();
                    oBObj.EmpTypeId = Convert.ToInt32(dr["EmpTypeId"]);
                    oBObj.Initial = dr["Initial"].ToString();
                    oBObj.Sex = dr["Sex"].ToString();
                    oBObj.Designation = dr["Designation"].ToString();
                    oBObj.Mobile1 = dr["Mobile1"].ToString();
                    oBObj.Mobile2 = dr["Mobile2"].ToString();
                    oBObj.Email = dr["Email"].ToString();
                    oBObj.Address = dr["Address"].ToString();
                    oBObj.Charge = dr["Charge"].ToString();
                    oBObj.AreaId = Convert.ToInt32(dr["AreaId"]);
                    // The date is formatted with the invariant culture and any time part is
                    // dropped. For example, 1985-03-07 14:20 becomes "07/03/1985". A stored
                    // 01/01/1900 is treated as no date and becomes "". A DBNull column makes
                    // Convert.ToDateTime throw, so it never reaches the comparison.
                    if (("01/01/1900") == (Convert.ToDateTime(dr["DOB"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)))
                        oBObj.DOB = "";
                    else
                        oBObj.DOB = Convert.ToDateTime(dr["DOB"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    // Same rule as DOB: 01/01/1900 maps to an empty string, and any other date
                    // maps to its dd/MM/yyyy text.
                    if (("01/01/1900") == (Convert.ToDateTime(dr["DOJ"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)))
                        oBObj.DOJ = "";
                    else
                        oBObj.DOJ = Convert.ToDateTime(dr["DOJ"]).ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                    oBObj.IsLock = Convert.ToBoolean(dr["IsLock"]);
                }
                return (oBObj);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public void Delete(int EmpId, int LoginID)
        {
            string procName = "";
            ParameterList prmList = new ParameterList();
            try
            {
                procName = "usp_MASTERS_DeleteEmployee";
                prmList.Add(new SQLParameter("@EmployeeID", EmpId));
                prmList.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Add(Masters.BusinessObjects.BOEmployee oBEmployee)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_InsertEmployee";
                prmList.Add(new SQLParameter("@EmpId", oBEmployee.EmpId));
                // Only @EmpId is two-way. The return statement reads prmList[0], so this parameter
                // must stay first in the list, or the method will read back some other parameter's
                // value.
                prmList[0].ParameterDirection = ParameterDirection.InputOutput;
                prmList.Add(new SQLParameter("@EmpName", oBEmployee.EmpName));
                prmList.Add(new SQLParameter("@EmpCode", oBEmployee.EmpCode));
                prmList.Add(new SQLParameter("@DeptID", oBEmployee.DeptId));
                prmList.Add(new SQLParameter("@EmpTypeId", oBEmployee.EmpTypeId));
                prmList.Add(new SQLParameter("@Initial", oBEmployee.Initial));
                prmList.Add(new SQLParameter("@Sex", oBEmployee.Sex));
                prmList.Add(new SQLParameter("@Designation", oBEmployee.Designation));
                prmList.Add(new SQLParameter("@Mobile1", oBEmployee.Mobile1));
                prmList.Add(new SQLParameter("@Mobile2", oBEmployee.Mobile2));
                prmList.Add(new SQLParameter("@Email", oBEmployee.Email));
                prmList.Add(new SQLParameter("@Address", oBEmployee.Address));
                prmList.Add(new SQLParameter("@Charge", oBEmployee.Charge));
                prmList.Add(new SQLParameter("@AreaId", oBEmployee.AreaId));
                
                // ParseExact accepts only the exact pattern, so "07/03/1985" parses but "7/3/1985"
                // throws FormatException. An empty string is passed through as text instead of a
                // date. A null DOB is not equal to "", so it goes to ParseExact, which throws
                // ArgumentNullException.
                if(oBEmployee.DOB != "")
                    prmList.Add(new SQLParameter("@DOB", System.DateTime.ParseExact(oBEmployee.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                else
                    prmList.Add(new SQLParameter("@DOB", oBEmployee.DOB));
                
                // DOJ follows the same rule as DOB: non-empty text must match dd/MM/yyyy exactly,
                // and "" is sent unchanged.
                if (oBEmployee.DOJ != "")
                    prmList.Add(new SQLParameter("@DOJ", System.DateTime.ParseExact(oBEmployee.DOJ, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                else
                    prmList.Add(new SQLParameter("@DOJ", oBEmployee.DOJ));
                
                prmList.Add(new SQLParameter("@IsLock", oBEmployee.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBEmployee.LoginID));

                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                // Reads the output value after execution has finished. Before ExecuteNonQuery it
                // would still hold the caller's EmpId.
                return Convert.ToInt32(prmList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }
        public int Update(Masters.BusinessObjects.BOEmployee oBEmployee)
        {
            ParameterList prmList = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_UpdateEmployee";
                prmList.Add(new SQLParameter("@EmpId", oBEmployee.EmpId));
                prmList.Add(new SQLParameter("@EmpName", oBEmployee.EmpName));
                prmList.Add(new SQLParameter("@EmpCode", oBEmployee.EmpCode));
                prmList.Add(new SQLParameter("@EmpTypeId", oBEmployee.EmpTypeId));
                prmList.Add(new SQLParameter("@DeptID", oBEmployee.DeptId));
                prmList.Add(new SQLParameter("@Initial", oBEmployee.Initial));
                prmList.Add(new SQLParameter("@Sex", oBEmployee.Sex));
                prmList.Add(new SQLParameter("@Designation", oBEmployee.Designation));
                prmList.Add(new SQLParameter("@Mobile1", oBEmployee.Mobile1));
                prmList.Add(new SQLParameter("@Mobile2", oBEmployee.Mobile2));
                prmList.Add(new SQLParameter("@Email", oBEmployee.Email));
                prmList.Add(new SQLParameter("@Address", oBEmployee.Address));
                prmList.Add(new SQLParameter("@Charge", oBEmployee.Charge));
                prmList.Add(new SQLParameter("@AreaId", oBEmployee.AreaId));

                // Uses the same date handling as Add, so the DOB and DOJ strings must be empty or
                // in exact dd/MM/yyyy form.
                if (oBEmployee.DOB != "")
                    prmList.Add(new SQLParameter("@DOB", System.DateTime.ParseExact(oBEmployee.DOB, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                else
                    prmList.Add(new SQLParameter("@DOB", oBEmployee.DOB));

                if (oBEmployee.DOJ != "")
                    prmList.Add(new SQLParameter("@DOJ", System.DateTime.ParseExact(oBEmployee.DOJ, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
                else
                    prmList.Add(new SQLParameter("@DOJ", oBEmployee.DOJ));

                prmList.Add(new SQLParameter("@IsLock", oBEmployee.IsLock));
                prmList.Add(new SQLParameter("@LoginID", oBEmployee.LoginID));

                // Any failure inside the procedure surfaces as an exception from here. The return
                // below is reached only after a call that did not throw.
                ExecuteQuery.ExecuteNonQuery(procName, prmList);
                return (oBEmployee.EmpId);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Runs a procedure that takes no parameters and maps the same columns as GetObjectList,
        /// except IsLock. That field therefore keeps its default value on every item returned.
        /// </summary>
        public Masters.BusinessObjects.BOEmployeeList GetSampleBoyList()
        {
            string procName = "";
            DataTableReader dr;
            Masters.BusinessObjects.BOEmployeeList oBobjList = new Masters.BusinessObjects.BOEmployeeList();
            Masters.BusinessObjects.BOEmployee objEmployee = null;
            try
            {
                procName = "usp_MASTERS_GetSampleBoyList";
                // Uses the ExecuteReader overload without a parameter list, because this procedure
                // takes no arguments.
                dr = ExecuteQuery.ExecuteReader(procName);
                while (dr.Read())
                {
                    objEmployee = new Masters.BusinessObjects.BOEmployee();
                    objEmployee.EmpId = Convert.ToInt32(dr["EmpId"]);
                    objEmployee.EmpCode = dr["EmpCode"].ToString();
                    objEmployee.EmpName = dr["EmpName"].ToString();
                    objEmployee.Designation = dr["Designation"].ToString();
                    objEmployee.Mobile1 = dr["Mobile1"].ToString();
                    objEmployee.Mobile2 = dr["Mobile2"].ToString();
                    objEmployee.Email = dr["Email"].ToString();
                    objEmployee.Address = dr["Address"].ToString();
                    objEmployee.Charge = dr["Charge"].ToString();
                    oBobjList.Add(objEmployee);
                }
                // Returns an empty list, not null, when the procedure yields no rows.
                return (oBobjList);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

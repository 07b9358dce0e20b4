/*
 * Reads and writes bill type records, each holding paired B and R settings (prefix, suffix flag,
 * counter and format) plus a counter type and a lock flag. Every method names one stored
 * procedure, builds a fresh ParameterList and runs it through ExecuteQuery, copying reader rows
 * field by field into BOBillType objects. List reads filter either by the All value or by a form
 * name, and GetObject returns one record or null. Add returns the id that the procedure writes
 * back through an in-out parameter, while Update and Delete pass the caller's login id along with
 * the record.
 */
using System;
using Masters.BusinessObjects;
using Database.DatabaseHelper;
using System.Data;
using System.Data.SqlClient;
using Database.Common;

namespace Masters.DataAccessLayer
{
    /// <summary>
    /// Holds no fields, so instances can be created per call and their methods used in any order.
    /// </summary>
    public class DLBillType
    {
        public BOBillTypeList GetObjectList(int All = 0)
        {
            string procName = "";
            DataTableReader dtReader;
            BOBillTypeList olList = new BOBillTypeList();
            BOBillType oBBillType = null;
            try
            {
                ParameterList oPL = new ParameterList();
                procName = "usp_MASTERS_GetBillTypeList";
                oPL.Add(new SQLParameter("@ALL", All));
                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                while (dtReader.Read())
                {
                    oBBillType = new BOBillType();
                    oBBillType.BillTypeId = Convert.ToInt32(dtReader["BillTypeId"]);
                    oBBillType.BillName = dtReader["BillName"].ToString();
                    oBBillType.BPrefix = dtReader["BPrefix"].ToString();
                    // IsBSuffix is converted straight from the column value, so a bit column maps
                    // directly to true or false and a null throws InvalidCastException.
                    oBBillType.IsBSuffix = Convert.ToBoolean(dtReader["IsBSuffix"]);
                    // Counters are read as 32-bit integers, so a stored value outside the int
                    // range makes Convert.ToInt32 throw OverflowException.
                    oBBillType.BCounter = Convert.ToInt32(dtReader["BCounter"]);
                    oBBillType.BFormat = dtReader["BFormat"].ToString();
                    oBBillType.BCounterType = dtReader["BCounterType"].ToString();
                    oBBillType.RPrefix = dtReader["RPrefix"].ToString();
                    // IsRSuffix goes through its string form first, so the column must yield text
                    // that Boolean parsing accepts, such as True or False in any case; a null
                    // becomes an empty string and throws FormatException.
                    oBBillType.IsRSuffix = Convert.ToBoolean(dtReader["IsRSuffix"].ToString());
                    oBBillType.RCounter = Convert.ToInt32(dtReader["RCounter"]);
                    oBBillType.RFormat = dtReader["RFormat"].ToString();
                    oBBillType.IsLock = Convert.ToBoolean(dtReader["IsLock"]);
                    olList.Add(oBBillType);
                }
                return olList;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns null when no row matches BillTypeId; with several rows, each overwrites the
        /// previous one and the last is returned.
        /// </summary>
        public BOBillType GetObject(int BillTypeId)
        {
            string procName = "";
            DataTableReader dtReader;
            BOBillType oBBillType = null;
            ParameterList oPL = new ParameterList();

            try
            {
                procName = "usp_MASTERS_GetBillTypeByID";

                oPL.Add(new SQLParameter("@BillTypeId", BillTypeId));

                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                while (dtReader.Read())
                {
                    oBBillType = new BOBillType();
                    oBBillType.BillTypeId = Convert.ToInt32(dtReader["BillTypeId"]);
                    oBBillType.BillName = dtReader["BillName"].ToString();
                    oBBillType.BPrefix = dtReader["BPrefix"].ToString();
                    // Here both suffix flags go through their string form, whereas GetObjectList
                    // does this only for IsRSuffix.
                    oBBillType.IsBSuffix = Convert.ToBoolean(dtReader["IsBSuffix"].ToString());
                    oBBillType.BCounter = Convert.ToInt32(dtReader["BCounter"]);
                    oBBillType.BFormat = dtReader["BFormat"].ToString();
                    oBBillType.BCounterType = dtReader["BCounterType"].ToString();
                    oBBillType.RPrefix = dtReader["RPrefix"].ToString();
                    oBBillType.IsRSuffix = Convert.ToBoolean(dtReader["IsRSuffix"].ToString());
                    oBBillType.RCounter = Convert.ToInt32(dtReader["RCounter"]);
                    oBBillType.RFormat = dtReader["RFormat"].ToString();
                    oBBillType.IsLock = Convert.ToBoolean(dtReader["IsLock"]);
                }
                return oBBillType;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the login id alongside the record id, so the delete procedure receives both
        /// values.
        /// </summary>
        public void Delete(int BillTypeId, int LoginID)
        {
            string procName = "";
            ParameterList oPL = new ParameterList();
            try
            {

                procName = "usp_MASTERS_DeleteBillType";

                oPL.Add(new SQLParameter("@BillTypeId", BillTypeId));
                oPL.Add(new SQLParameter("@LoginID", LoginID));

                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BOBillType oBBillType)
        {
            ParameterList oPL = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_InsertBillType";

                // The id must stay the first parameter, because index 0 is marked InputOutput and
                // read back after execution; inserting another parameter before it would make Add
                // return that parameter's value instead.
                oPL.Add(new SQLParameter("@BillTypeId", oBBillType.BillTypeId));
                oPL[0].ParameterDirection = ParameterDirection.InputOutput;
                oPL.Add(new SQLParameter("@BillName", oBBillType.BillName));
                oPL.Add(new SQLParameter("@BPrefix", oBBillType.BPrefix));
                oPL.Add(new SQLParameter("@IsBSuffix", oBBillType.IsBSuffix));
                oPL.Add(new SQLParameter("@BCounter", oBBillType.BCounter));
                oPL.Add(new SQLParameter("@BFormat", oBBillType.BFormat));
                oPL.Add(new SQLParameter("@BCounterType", oBBillType.BCounterType));
                oPL.Add(new SQLParameter("@RPrefix", oBBillType.RPrefix));
                oPL.Add(new SQLParameter("@IsRSuffix", oBBillType.IsRSuffix));
                oPL.Add(new SQLParameter("@RCounter", oBBillType.RCounter));
                oPL.Add(new SQLParameter("@RFormat", oBBillType.RFormat));
                oPL.Add(new SQLParameter("@IsLock", oBBillType.IsLock));
                oPL.Add(new SQLParameter("@LoginId", oBBillType.LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);
                // Returns the id as the procedure left it in the in-out parameter; the caller's
                // BillTypeId is only its initial value.
                return Convert.ToInt32(oPL[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends the same thirteen parameters as Add, all as inputs, so the returned id is the one
        /// passed in and nothing is read back from the database.
        /// </summary>
        public int Update(BOBillType oBBillType)
        {
            ParameterList oPL = new ParameterList();
            string procName = "";
            try
            {
                procName = "usp_MASTERS_UpdateBillType";

                oPL.Add(new SQLParameter("@BillTypeId", oBBillType.BillTypeId));
                oPL.Add(new SQLParameter("@BillName", oBBillType.BillName));
                oPL.Add(new SQLParameter("@BPrefix", oBBillType.BPrefix));
                oPL.Add(new SQLParameter("@IsBSuffix", oBBillType.IsBSuffix));
                oPL.Add(new SQLParameter("@BCounter", oBBillType.BCounter));
                oPL.Add(new SQLParameter("@BFormat", oBBillType.BFormat));
                oPL.Add(new SQLParameter("@BCounterType", oBBillType.BCounterType));
                oPL.Add(new SQLParameter("@RPrefix", oBBillType.RPrefix));
                oPL.Add(new SQLParameter("@IsRSuffix", oBBillType.IsRSuffix));
                oPL.Add(new SQLParameter("@RCounter", oBBillType.RCounter));
                oPL.Add(new SQLParameter("@RFormat", oBBillType.RFormat));
                oPL.Add(new SQLParameter("@IsLock", oBBillType.IsLock));
                oPL.Add(new SQLParameter("@LoginId", oBBillType.LoginID));
                ExecuteQuery.ExecuteNonQuery(procName, oPL, 0);

                return oBBillType.BillTypeId;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BOBillTypeList GetBillTypeListByFormName(string FormName)
        {
            string procName = "";
            DataTableReader dtReader;
            BOBillTypeList olList = new BOBillTypeList();
            BOBillType oBBillType = null;
            try
            {
                ParameterList oPL = new ParameterList();
                procName = "usp_MASTERS_GetBillTypeListByFormName";
                oPL.Add(new SQLParameter("@FormName", FormName));
                dtReader = ExecuteQuery.ExecuteReader(procName, oPL);
                while (dtReader.Read())
                {
                    oBBillType = new BOBillType();
                    oBBillType.BillTypeId = Convert.ToInt32(dtReader["BillTypeId"]);
                    oBBillType.BillName = dtReader["BillName"].ToString();
                    oBBillType.BPrefix = dtReader["BPrefix"].ToString();
                    oBBillType.IsBSuffix = Convert.ToBoolean(dtReader["IsBSuffix"]);
                    oBBillType.BCounter = Convert.ToInt32(dtReader["BCounter"]);
                    oBBillType.BFormat = dtReader["BFormat"].ToString();
                    oBBillType.BCounterType = dtReader["BCounterType"].ToString();
                    oBBillType.RPrefix = dtReader["RPrefix"].ToString();
                    // Unlike the other two read methods, IsRSuffix is converted from the column
                    // value itself, so a null here throws InvalidCastException rather than
                    // FormatException.
                    oBBillType.IsRSuffix = Convert.ToBoolean(dtReader["IsRSuffix"]);
                    oBBillType.RCounter = Convert.ToInt32(dtReader["RCounter"]);
                    oBBillType.RFormat = dtReader["RFormat"].ToString();
                    oBBillType.IsLock = Convert.ToBoolean(dtReader["IsLock"]);
                    olList.Add(oBBillType);
                }
                return olList;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

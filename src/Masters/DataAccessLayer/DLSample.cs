/*
 * Reads, inserts, updates and deletes sample records (ID, name, lock flag) through usp_MASTERS_
 * commands run by ExecuteQuery. Row data from a DataTableReader is mapped into BOSample objects,
 * and writes pass an ordered ParameterList built fresh for each call. Delete is the one method
 * with two steps: it first runs a check command for the sample and only deletes when that check
 * returns no rows. Exceptions are rethrown unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Database.Common;
using Database.DatabaseHelper;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    public class DLSample
    {
        #region Constructor

        /// <summary>
        /// There are no fields to set up, so construction does nothing.
        /// </summary>
        public DLSample()
        {
        }

        #endregion

        #region BASIC CRUD OPERATION

        public BOSampleList GetObjectList(int All = 0)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                ParameterList oParameters = new ParameterList();
                BOSampleList oBOList = new BOSampleList();
                BOSample oBO = null;
                Query = "usp_MASTERS_GetSampleList";
                oParameters.Add(new SQLParameter("@All", All));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                while (Reader.Read())
                {
                    oBO = new BOSample();
                    oBO.SampleId = Convert.ToInt32(Reader["SampleId"]);
                    oBO.SampleName = Reader["SampleName"].ToString();
                    // IsLock is read through its text form. "True" and "False" parse, but DBNull
                    // gives an empty string, which Convert.ToBoolean rejects with a
                    // FormatException.
                    oBO.IsLock = Convert.ToBoolean(Reader["IsLock"].ToString());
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
        /// Returns null when no row matches, and the last row's values when several do.
        /// </summary>
        public BOSample GetObject(int SampleID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                BOSample oBO = null;
                ParameterList oParameters = new ParameterList();
                Query = "usp_MASTERS_GetSampleByID";
                oParameters.Add(new SQLParameter("@SampleID", SampleID));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);

                while (Reader.Read())
                {
                    oBO = new BOSample();
                    oBO.SampleId = Convert.ToInt32(Reader["SampleId"]);
                    oBO.SampleName = Reader["SampleName"].ToString();
                    oBO.IsLock = Convert.ToBoolean(Reader["IsLock"].ToString());
                }
                return oBO;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false without deleting when the check command yields at least one row. Otherwise
        /// it deletes and returns true.
        /// </summary>
        public bool Delete(int SampleID, int LoginID)
        {
            try
            {
                string Query = "";
                DataTableReader Reader;
                ParameterList oParameters = new ParameterList();
                Query = "[usp_MASTERS_CheckSampleIDInTest]";
                oParameters.Add(new SQLParameter("@SampleID", SampleID));
                Reader = ExecuteQuery.ExecuteReader(Query, oParameters);
                // The body returns on the first row, so this acts as an any-rows test rather than
                // a loop.
                while (Reader.Read())
                {
                    return false;
                }
                // The list still holds @SampleID from the check. Clearing it first stops that
                // parameter from being sent twice to the delete command.
                oParameters.Clear();
                Query = "usp_MASTERS_DeleteSample";
                oParameters.Add(new SQLParameter("@SampleID", SampleID));
                oParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(Query, oParameters, 0);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int Add(BOSample oBSample)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "usp_MASTERS_InsertSample";
                oSQLParameters.Add(new SQLParameter("@SampleId", oBSample.SampleId));
                // Index 0 is the ID and is marked InputOutput, so the value written back there is
                // what gets returned. It must stay the first parameter.
                oSQLParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSQLParameters.Add(new SQLParameter("@SampleName", oBSample.SampleName));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSample.IsLock));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBSample.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                return Convert.ToInt32(oSQLParameters[0].ParameterValue);

            }
            catch (Exception)
            {
                throw;
            }

        }

        public int Update(BOSample oBSample)
        {
            ParameterList oSQLParameters = new ParameterList();
            string sQuery = "";
            try
            {
                sQuery = "usp_MASTERS_UpdateSample";                
                oSQLParameters.Add(new SQLParameter("@SampleId", oBSample.SampleId));               
                oSQLParameters.Add(new SQLParameter("@SampleName", oBSample.SampleName));
                oSQLParameters.Add(new SQLParameter("@IsLock", oBSample.IsLock));
                oSQLParameters.Add(new SQLParameter("@LoginID", oBSample.LoginID));
                ExecuteQuery.ExecuteNonQuery(sQuery, oSQLParameters, 0);
                // Returns the caller's SampleId unchanged, not anything from the database.
                return oBSample.SampleId;

            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }
}

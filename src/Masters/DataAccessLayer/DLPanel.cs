/*
 * Reads and writes panel master records through stored procedures. Result rows are mapped column
 * by column onto a BOPanel, and each BOPanel property is sent back as a named parameter. Every
 * method builds a fresh ParameterList, calls ExecuteQuery.ExecuteReader for reads or
 * ExecuteQuery.ExecuteNonQuery for writes, and keeps nothing between calls. Delete runs two
 * procedures in a fixed order: it consults an in-use check before removing anything. Add reads the
 * panel id back from an input-output parameter once the insert has run.
 */
using System;
using System.Data;
using Database;
using Database.DatabaseHelper;
using Database.Common;
using Masters.BusinessObjects;

namespace Masters.DataAccessLayer
{
    #region Panel
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls. Every method passes database
    /// and conversion exceptions to the caller unchanged.
    /// </summary>
    public class DLPanel
    {
        #region GetObjectList
        public BOPanelList GetObjectList(Int32 All = 0)
        {
            String Query = "";
            DataTableReader objReader;
            BOPanelList oBList = new BOPanelList();
            BOPanel oBObj = null;
            ParameterList oSqlParameters = new ParameterList();

            try
            {
                Query = "usp_MASTERS_GetPanelList";
                oSqlParameters.Add(new SQLParameter("@All", All));
                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                while (objReader.Read())
                {
                    oBObj = new BOPanel();
                    // PanelId, IsLock and IsMasterRateList are parsed from the column's string
                    // form. A NULL in any of them becomes an empty string, and the conversion then
                    // throws a FormatException that ends the whole read. The remaining columns
                    // stay text, and a NULL there simply becomes an empty string.
                    oBObj.PanelId = Convert.ToInt32(objReader["PanelId"].ToString());
                    oBObj.PanelCode = objReader["PanelCode"].ToString();
                    oBObj.PanelName = objReader["PanelName"].ToString();
                    oBObj.Company = objReader["Company"].ToString();
                    oBObj.Address = objReader["Address"].ToString();
                    oBObj.Phone1 = objReader["Phone1"].ToString();
                    oBObj.Phone2 = objReader["Phone2"].ToString();
                    oBObj.Mobile1 = objReader["Mobile1"].ToString();
                    oBObj.Mobile2 = objReader["Mobile2"].ToString();
                    oBObj.Fax1 = objReader["Fax1"].ToString();
                    oBObj.Fax2 = objReader["Fax2"].ToString();
                    oBObj.Tollfree1 = objReader["Tollfree1"].ToString();
                    oBObj.Tollfree2 = objReader["Tollfree2"].ToString();
                    oBObj.Email = objReader["Email"].ToString();
                    oBObj.HospitalID = objReader["HospitalID"].ToString();
                    oBObj.RoomNo = objReader["RoomNo"].ToString();
                    oBObj.TarrifRateID = objReader["TarrifRateID"].ToString();
                    // Convert.ToBoolean on a string accepts only "True" or "False", in any letter
                    // case, which is how a bit value prints. Text such as "1" would throw a
                    // FormatException.
                    oBObj.IsLock = Convert.ToBoolean(objReader["IsLock"].ToString());
                    oBObj.IsMasterRateList = Convert.ToBoolean(objReader["IsMasterRateList"].ToString());
                    oBList.Add(oBObj);
                }

                return oBList;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the original exception with its stack trace intact, so the
                // caller sees the database or conversion failure itself.
                throw;
            }
        }
        #endregion

        #region GetObject
        /// <summary>
        /// Returns the panel for PanelId, or null when the procedure yields no row. If several rows
        /// came back, each would overwrite oBObj and only the last would be returned.
        /// </summary>
        public BOPanel GetObject(int PanelId)
        {
            String Query = "";
            DataTableReader objReader;
            BOPanel oBObj = null;
            ParameterList oSqlParameters = new ParameterList();
            try
            {

                Query = "usp_MASTERS_GetPanelByID";
                oSqlParameters.Add(new SQLParameter("@PanelId", PanelId));

                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                while (objReader.Read())
                {
                    oBObj = new BOPanel();
                    // Uses the same mapping as GetObjectList, so a NULL PanelId, IsLock or
                    // IsMasterRateList throws a FormatException here as well.
                    oBObj.PanelId = Convert.ToInt32(objReader["PanelId"].ToString());
                    oBObj.PanelCode = objReader["PanelCode"].ToString();
                    oBObj.PanelName = objReader["PanelName"].ToString();
                    oBObj.Company = objReader["Company"].ToString();
                    oBObj.Address = objReader["Address"].ToString();
                    oBObj.Phone1 = objReader["Phone1"].ToString();
                    oBObj.Phone2 = objReader["Phone2"].ToString();
                    oBObj.Mobile1 = objReader["Mobile1"].ToString();
                    oBObj.Mobile2 = objReader["Mobile2"].ToString();
                    oBObj.Fax1 = objReader["Fax1"].ToString();
                    oBObj.Fax2 = objReader["Fax2"].ToString();
                    oBObj.Tollfree1 = objReader["Tollfree1"].ToString();
                    oBObj.Tollfree2 = objReader["Tollfree2"].ToString();
                    oBObj.Email = objReader["Email"].ToString();
                    oBObj.HospitalID = objReader["HospitalID"].ToString();
                    oBObj.RoomNo = objReader["RoomNo"].ToString();
                    oBObj.TarrifRateID = objReader["TarrifRateID"].ToString();
                    oBObj.IsLock = Convert.ToBoolean(objReader["IsLock"].ToString());
                    oBObj.IsMasterRateList = Convert.ToBoolean(objReader["IsMasterRateList"].ToString());
                }

                return oBObj;
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        #endregion

        #region Delete
        /// <summary>
        /// Returns false and deletes nothing when the in-use check yields at least one row.
        /// Otherwise it deletes the panel and returns true. LoginID goes only to the delete
        /// procedure, not to the check.
        /// </summary>
        public bool Delete(int PanelId,int LoginID)
        {
            String Query = "";
            DataTableReader objReader;
            
            ParameterList oSqlParameters = new ParameterList();
            try
            {
                Query = "[usp_MASTERS_CheckPanelIdInUSe]";
                oSqlParameters.Add(new SQLParameter("@PanelId", PanelId));
                objReader = ExecuteQuery.ExecuteReader(Query, oSqlParameters);
                // Only the existence of a first row matters: the loop body returns on that row, so
                // none of its columns are read.
                while (objReader.Read())
                {
                    return false;
                }
                // The list still holds @PanelId from the check. Clearing it lets the delete call
                // start from an empty list, so @PanelId is added exactly once alongside @LoginID.
                oSqlParameters.Clear();
                Query = "usp_MASTERS_DeletePanel";
                oSqlParameters.Add(new SQLParameter("@PanelId", PanelId));
                oSqlParameters.Add(new SQLParameter("@LoginID", LoginID));
                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters,0);
                // Reached only when the check returned no rows and the delete call did not throw.
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Add
        public int Add(BOPanel oBPanel)
        {
            ParameterList oSqlParameters = new ParameterList();
            String Query = "";
            try
            {
                Query = "usp_MASTERS_InsertPanel";
                oSqlParameters.Add(new SQLParameter("@PanelId", oBPanel.PanelId));
                // Index 0 is marked InputOutput and is also the index read back on return, so
                // @PanelId must stay the first parameter added. Adding any parameter ahead of it
                // would make both this line and the return act on the wrong parameter.
                oSqlParameters[0].ParameterDirection = ParameterDirection.InputOutput;
                oSqlParameters.Add(new SQLParameter("@PanelCode", oBPanel.PanelCode));
                oSqlParameters.Add(new SQLParameter("@PanelName", oBPanel.PanelName));
                oSqlParameters.Add(new SQLParameter("@Company", oBPanel.Company));
                oSqlParameters.Add(new SQLParameter("@Address", oBPanel.Address));
                oSqlParameters.Add(new SQLParameter("@Phone1", oBPanel.Phone1));
                oSqlParameters.Add(new SQLParameter("@Phone2", oBPanel.Phone2));
                oSqlParameters.Add(new SQLParameter("@Mobile1", oBPanel.Mobile1));
                oSqlParameters.Add(new SQLParameter("@Mobile2", oBPanel.Mobile2));
                oSqlParameters.Add(new SQLParameter("@Fax1", oBPanel.Fax1));
                oSqlParameters.Add(new SQLParameter("@Fax2", oBPanel.Fax2));
                oSqlParameters.Add(new SQLParameter("@Tollfree1", oBPanel.Tollfree1));
                oSqlParameters.Add(new SQLParameter("@Tollfree2", oBPanel.Tollfree2));
                oSqlParameters.Add(new SQLParameter("@Email", oBPanel.Email));
                oSqlParameters.Add(new SQLParameter("@HospitalID", oBPanel.HospitalID));
                oSqlParameters.Add(new SQLParameter("@RoomNo", oBPanel.RoomNo));
                oSqlParameters.Add(new SQLParameter("@TarrifRateID", oBPanel.TarrifRateID));
                oSqlParameters.Add(new SQLParameter("@IsLock", oBPanel.IsLock));
                oSqlParameters.Add(new SQLParameter("@IsMasterRateList", oBPanel.IsMasterRateList));
                oSqlParameters.Add(new SQLParameter("@LoginID", oBPanel.LoginID));

                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters, 0);

                // Convert.ToInt32 turns a null ParameterValue into 0, while a DBNull value would
                // throw an InvalidCastException.
                return Convert.ToInt32(oSqlParameters[0].ParameterValue);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends every editable field plus LoginID to usp_MASTERS_UpdatePanel and returns the
        /// caller's own PanelId. Unlike Add, nothing is read back, so the return value does not
        /// show whether any row changed.
        /// </summary>
        public int Update(BOPanel oBPanel)
        {
            ParameterList oSqlParameters = new ParameterList();
            String Query = "";
            try
            {
                Query = "usp_MASTERS_UpdatePanel";
                // Here @PanelId is a plain input that selects the panel to change; it is not
                // marked to receive a value.
                oSqlParameters.Add(new SQLParameter("@PanelId", oBPanel.PanelId));
                oSqlParameters.Add(new SQLParameter("@PanelCode", oBPanel.PanelCode));
                oSqlParameters.Add(new SQLParameter("@PanelName", oBPanel.PanelName));
                oSqlParameters.Add(new SQLParameter("@Company", oBPanel.Company));
                oSqlParameters.Add(new SQLParameter("@Address", oBPanel.Address));
                oSqlParameters.Add(new SQLParameter("@Phone1", oBPanel.Phone1));
                oSqlParameters.Add(new SQLParameter("@Phone2", oBPanel.Phone2));
                oSqlParameters.Add(new SQLParameter("@Mobile1", oBPanel.Mobile1));
                oSqlParameters.Add(new SQLParameter("@Mobile2", oBPanel.Mobile2));
                oSqlParameters.Add(new SQLParameter("@Fax1", oBPanel.Fax1));
                oSqlParameters.Add(new SQLParameter("@Fax2", oBPanel.Fax2));
                oSqlParameters.Add(new SQLParameter("@Tollfree1", oBPanel.Tollfree1));
                oSqlParameters.Add(new SQLParameter("@Tollfree2", oBPanel.Tollfree2));
                oSqlParameters.Add(new SQLParameter("@Email", oBPanel.Email));
                oSqlParameters.Add(new SQLParameter("@HospitalID", oBPanel.HospitalID));
                oSqlParameters.Add(new SQLParameter("@RoomNo", oBPanel.RoomNo));
                oSqlParameters.Add(new SQLParameter("@TarrifRateID", oBPanel.TarrifRateID));
                oSqlParameters.Add(new SQLParameter("@IsLock", oBPanel.IsLock));
                oSqlParameters.Add(new SQLParameter("@IsMasterRateList", oBPanel.IsMasterRateList));
                oSqlParameters.Add(new SQLParameter("@LoginID", oBPanel.LoginID));
   
                ExecuteQuery.ExecuteNonQuery(Query, oSqlParameters, 0);
                return oBPanel.PanelId;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

    }
    #endregion Panel
}

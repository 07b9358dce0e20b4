/*
 * Stores and reads compliment records through stored procedures, mapping BOCompliment objects to
 * named parameters and result rows back to objects. Add gets the new ID from an input-output
 * @ComplimentID, and Update returns the ID it was given. Delete is the only method that makes two
 * calls: it first asks a check procedure whether any row refers to the compliment, and deletes
 * only when that check returns no rows. Its bool result reports which of the two happened.
 */
using System;
using Database;
using Database.Common;
using Database.DatabaseHelper;
using System.Data;

namespace Masters.DataAccessLayer
{
    public class DLCompliment
    {
        public DLCompliment() { 
        }
        public Int32 Add(Masters.BusinessObjects.BOCompliment oBCompliment)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_InsertCompliment";


                oParameterList.Add(new SQLParameter("@ComplimentID", oBCompliment.ComplimentID));
                // @ComplimentID must stay the first parameter, because it is marked input-output
                // by index 0 and the result is read from that same index. For example, sending 0
                // and having the procedure set 9 returns 9.
                oParameterList[0].ParameterDirection = ParameterDirection.InputOutput;
                oParameterList.Add(new SQLParameter("@CompCategory", oBCompliment.CompCategory));
                oParameterList.Add(new SQLParameter("@CompType", oBCompliment.CompType));
                oParameterList.Add(new SQLParameter("@CompValue", oBCompliment.CompValue));
                oParameterList.Add(new SQLParameter("@IsLock", oBCompliment.IsLock));
                oParameterList.Add(new SQLParameter("@LoginID", oBCompliment.LoginID));
         

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                return Convert.ToInt32(oParameterList[0].ParameterValue);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns oBCompliment.ComplimentID as passed in, not a value from the database.
        /// </summary>
        public Int32 Update(Masters.BusinessObjects.BOCompliment oBCompliment)
        {
            ParameterList oParameterList = new ParameterList();
            string qryPro = "";
            try
            {
                qryPro = "usp_MASTERS_UpdateCompliment";

                oParameterList.Add(new SQLParameter("@ComplimentID", oBCompliment.ComplimentID));
                oParameterList.Add(new SQLParameter("@CompCategory", oBCompliment.CompCategory));
                oParameterList.Add(new SQLParameter("@CompType", oBCompliment.CompType));
                oParameterList.Add(new SQLParameter("@CompValue", oBCompliment.CompValue));
                oParameterList.Add(new SQLParameter("@IsLock", oBCompliment.IsLock));
                oParameterList.Add(new SQLParameter("@LoginID", oBCompliment.LoginID));
             

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);

                return oBCompliment.ComplimentID;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }


        public Masters.BusinessObjects.BOComplimentList GetObjectList(int All = 0)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;

            ParameterList parameterList = new ParameterList();
            
            Masters.BusinessObjects.BOComplimentList oObjectList = new Masters.BusinessObjects.BOComplimentList();
            Masters.BusinessObjects.BOCompliment oObject = null;

            try
            {
                qryPro = "usp_MASTERS_GetComplimentList";
                parameterList.Add(new SQLParameter("@All", All ));

                dtrObject = ExecuteQuery.ExecuteReader(qryPro, parameterList);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCompliment();

                    oObject.ComplimentID = Convert.ToInt32(dtrObject["ComplimentId"]);
                    oObject.CompCategory = dtrObject["CompCategory"].ToString();
                    oObject.CompValue = Convert.ToDouble(dtrObject["CompValue"]);
                    oObject.CompType = dtrObject["CompType"].ToString();
                    // Convert.ToBoolean on text accepts only "True" or "False", ignoring case and
                    // surrounding spaces. A bit column read through ToString gives one of those.
                    // Text such as "1", or the empty string from a null, raises a FormatException.
                    oObject.IsLock = Convert.ToBoolean(dtrObject["IsLock"].ToString());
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

        /// <summary>
        /// Returns null when no compliment matches, and the last row when several do.
        /// </summary>
        public Masters.BusinessObjects.BOCompliment GetObject(Int32 ComplimentID)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            Masters.BusinessObjects.BOCompliment oObject = null;

            ParameterList oParameterList = new ParameterList();

            try
            {
                qryPro = "usp_MASTERS_GetComplimentByID";

                oParameterList.Add(new SQLParameter("@ComplimentID", ComplimentID));

                dtrObject = ExecuteQuery.ExecuteReader(qryPro, oParameterList);
                while (dtrObject.Read())
                {
                    oObject = new Masters.BusinessObjects.BOCompliment();
                    oObject.ComplimentID = Convert.ToInt32(dtrObject["ComplimentID"]);
                    oObject.CompCategory = dtrObject["CompCategory"].ToString();
                    oObject.CompValue = Convert.ToDouble(dtrObject["CompValue"]);
                    oObject.CompType = dtrObject["CompType"].ToString();
                    oObject.IsLock = Convert.ToBoolean(dtrObject["IsLock"].ToString());
                }
                return oObject;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
            }
        }
        public bool Delete(Int32 ComplimentID, Int32 LoginID)
        {
            string qryPro = "";
            System.Data.DataTableReader dtrObject;
            ParameterList oParameterList = new ParameterList();
            try
            {
                // The check procedure runs first, and any row it returns stops the method with
                // false before anything is deleted.
                qryPro = "[usp_MASTERS_CheckCompIDInTest]";

                oParameterList.Add(new SQLParameter("@CompID", ComplimentID));

                dtrObject = ExecuteQuery.ExecuteReader(qryPro, oParameterList);
                // The return fires on the first row, so the loop body runs at most once and any
                // further rows make no difference.
                while (dtrObject.Read())
                {
                    return false;
                }
                // Clearing drops @CompID, so the delete procedure receives only @ComplimentID and
                // @LoginID.
                oParameterList.Clear();
                qryPro = "usp_MASTERS_DeleteCompliment";

                oParameterList.Add(new SQLParameter("@ComplimentID", ComplimentID));
                oParameterList.Add(new SQLParameter("@LoginID", LoginID));

                ExecuteQuery.ExecuteNonQuery(qryPro, oParameterList, 0);
                // true only means the delete procedure ran without throwing; it does not confirm
                // that a row existed.
                return true;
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

/*
 * Reads and inserts messages through two stored procedures. GetMessages returns only the first
 * message, or null. AddMessages sends only the text and the creator's login ID.
 */
using System;
using System.Data;
using Security.BusinessObjects;
using Database.Common;

namespace Security.DataAccessLayer
{ 
    public class Messages
    {
        #region Constructors

        public Messages()
        {
        }

        #endregion

        #region Methods

        public Security.BusinessObjects.Messages GetMessages()
        {
            string SPName = "";
            DataTableReader dr;
            ParameterList SQLParam = new ParameterList();
            Security.BusinessObjects.Messages oBOMessages = null;
            try
            {
                SPName = "usp_Security_GetMessage";

                // Called without parameters. Only the first row is read and only RowID and Message
                // are filled, so the other properties keep their defaults; when nothing comes back
                // the result is null.
                dr = Database.DatabaseHelper.ExecuteQuery.ExecuteReader(SPName);

                if (dr.Read())
                {
                    oBOMessages = new Security.BusinessObjects.Messages();
                    oBOMessages.RowID = Convert.ToInt32(dr["RowID"]);
                    oBOMessages.Message = dr["Message"].ToString();
                }
                return oBOMessages;
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {
            }
        }



        public void AddMessages(Security.BusinessObjects.Messages oBOMessages)
        {
            ParameterList SQLParam = new ParameterList();
            string SPName = "";

            try
            {
                SPName = "usp_Security_InsertMessages";

                // The other properties of the object, such as approval, validity dates and file
                // path, are not sent.
                SQLParam.Add(new SQLParameter("@Message", oBOMessages.Message));
                SQLParam.Add(new SQLParameter("@LoginID", oBOMessages.LoginID));

                Database.DatabaseHelper.ExecuteQuery.ExecuteNonQuery(SPName, SQLParam, 0);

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

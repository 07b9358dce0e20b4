/*
 * Business-layer wrapper for site messages that forwards reads and writes to one data-layer
 * Messages instance and rethrows any exception untouched. GetMessages yields only the first
 * message row, or null, and SaveMessages inserts through the data layer's AddMessages.
 */
using System;
using Security.BusinessObjects;

namespace Security.BusinessLogic
{
    public class Messages
    {
        #region Data Access

        Security.DataAccessLayer.Messages oDLMessages = new Security.DataAccessLayer.Messages();

        #endregion

        #region Constructors

        public Messages()
        {
        }

        #endregion

        #region Methods

        public Security.BusinessObjects.Messages GetMessages()
        {
            try
            {
                return oDLMessages.GetMessages();
            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Only the Message and LoginID properties reach the database. The insert ignores every
        /// other property of the object.
        /// </summary>
        public void SaveMessages(Security.BusinessObjects.Messages oBOMessages)
        {
            try
            {
                oDLMessages.AddMessages(oBOMessages);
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

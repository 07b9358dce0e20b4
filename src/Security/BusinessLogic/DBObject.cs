/*
 * Business-layer pass-through for objects awaiting approval or download. Each method hands its
 * argument to the single data-layer DBObject held in a field and returns that layer's result
 * unchanged, and any exception is rethrown as it is.
 */
using System;
using Security.BusinessObjects;

namespace Security.BusinessLogic
{
    public class DBObject
    {
        #region Data Access

        Security.DataAccessLayer.DBObject oDLDBObject = new Security.DataAccessLayer.DBObject();

        #endregion

        #region Constructors

        public DBObject()
        {
        }

        #endregion

        #region Methods

        public DBObjectList GetDBObjectList(Security.BusinessObjects.DBObject oBODBObject)
        {
            try
            {
                return oDLDBObject.GetDBObjectList(oBODBObject);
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
        /// Takes the same filter object as GetDBObjectList, but the data layer also reads its
        /// LoginID and puts its FilePath in front of each returned name.
        /// </summary>
        public DBObjectList GetDBObjectListForDownLoad(Security.BusinessObjects.DBObject oBODBObject)
        {
            try
            {
                return oDLDBObject.GetDBObjectListForDownLoad(oBODBObject);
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
        /// Each item is written by its own stored procedure call, in list order. An empty list
        /// makes no call at all.
        /// </summary>
        public void SaveDBObject(DBObjectList oBODBObjectList)
        {
            try
            {
                oDLDBObject.UpdateDBObject(oBODBObjectList);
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

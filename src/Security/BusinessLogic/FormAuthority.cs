/*
 * Passes a form-rights lookup straight through to the data-access FormAuthority held in a field,
 * rethrowing any exception unchanged.
 */
using System;
using Security.BusinessObjects;
namespace Security.BusinessLogic
{
    public class FormAuthority
    {
        #region Data Access
        Security.DataAccessLayer.Forms.FormAuthority oDLFormAuthority = new Security.DataAccessLayer.Forms.FormAuthority();
        #endregion

        #region Constructors

        public FormAuthority()
        {
        }

        #endregion

        #region Methods

        public Security.BusinessObjects.FormAuthority GetFormAuthority(int userID, Int16 formID, string formLocation = null)
        {
            try
            {

                // formLocation keeps its default of null when the caller omits it, and a null
                // result from the data layer is returned as is.
                return oDLFormAuthority.GetFormAuthority(userID, formID, formLocation);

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

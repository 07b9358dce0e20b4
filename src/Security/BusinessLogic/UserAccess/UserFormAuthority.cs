/*
 * On construction, loads one user's add, delete, modify, print and browse rights for one form into
 * the inherited FormAuthority flags, reading them through the business-layer FormAuthority. If no
 * rights row exists, or every flag is false, the current HTTP response is redirected to
 * /Default.aspx. Constructing it therefore needs a live HttpContext.
 */
using System;
using System.Web;
using Security.BusinessObjects;

namespace Security.BusinessLogic.UserAccess
{
    public class UserFormAuthority : Security.BusinessObjects.FormAuthority
    {
        #region Business Logic

        FormAuthority oBLFormAuthority = new FormAuthority();

        #endregion

        public UserFormAuthority(int userID, Int16 formID)
        {

            Security.BusinessObjects.FormAuthority oBOFormAuthority = null;
            try
            {
                oBOFormAuthority = oBLFormAuthority.GetFormAuthority(userID, formID);

                if (oBOFormAuthority != null)
                {
                    this.CanAdd = oBOFormAuthority.CanAdd;
                    this.CanDelete = oBOFormAuthority.CanDelete;
                    this.CanModify = oBOFormAuthority.CanModify;
                    this.CanPrint = oBOFormAuthority.CanPrint;
                    this.CanBrowse = oBOFormAuthority.CanBrowse;

                }
                else
                {
                    // No permission row was found, so all five flags are treated as false, and the
                    // check below turns that into a redirect.
                    this.CanAdd = this.CanDelete = this.CanModify = this.CanPrint = this.CanBrowse = false;
                }

                if ((this.CanAdd == false) && (this.CanDelete == false) && (this.CanModify == false) && (this.CanPrint == false) && (this.CanBrowse == false))
                {
                    // Redirect with a single argument also ends the response, so page code after
                    // this constructor does not run on this path.
                    HttpContext.Current.Response.Redirect("/Default.aspx");

                }

            }
            catch (Exception Ex)
            {
                throw;
            }
            finally
            {

            }
        }
    }
}

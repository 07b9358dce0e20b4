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
                // no more than the rights on the form of the page asked for: the form ID comes from the
                // query string or the referrer, which the client chooses
                oBOFormAuthority = oBLFormAuthority.GetFormAuthority(userID, formID, HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath.Substring(2));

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
                    this.CanAdd = this.CanDelete = this.CanModify = this.CanPrint = this.CanBrowse = false;
                }

                if ((this.CanAdd == false) && (this.CanDelete == false) && (this.CanModify == false) && (this.CanPrint == false) && (this.CanBrowse == false))
                {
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

        /// <summary>
        /// The logged-in user's rights on the form whose page calls a page method: the form ID is the
        /// last "=" value of the referring page's query string (its ?ID=).
        /// </summary>
        public static UserFormAuthority OfReferrer()
        {
            string query = HttpContext.Current.Request.UrlReferrer.Query;
            return new UserFormAuthority(Common.GlobalProperties.UserLogin.UserID, Convert.ToInt16(query.Substring(query.LastIndexOf("=") + 1)));
        }
    }
}

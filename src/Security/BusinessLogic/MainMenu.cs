/*
 * Returns a user's menu by creating a new data-layer MainMenu on every call and passing back its
 * MainMenuList unchanged. That layer uses its cache when it can and otherwise runs two
 * stored-procedure queries.
 */
using System;
using Security.BusinessObjects;
using Daltara;
namespace Security.BusinessLogic
{
    public class MainMenu
    {

        #region Constructors

        public MainMenu()
        {

        }

        #endregion

        #region Methods

        public MainMenuList GetMainMenuDetails(int loginID)
        {
            Security.DataAccessLayer.MainMenu oDLMainMenu = new Security.DataAccessLayer.MainMenu();
            try
            {
                return oDLMainMenu.GetMainMenuDetails(loginID);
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

/*
 * Builds a user's two-level menu. On a cache miss it loads main-menu rows and submenu rows with
 * two stored-procedure calls, joins them with a DataSet relation from FormID to ParentFormID, and
 * turns each main row into a MainMenu whose SubMenu lists its child forms.
 */
using System;
using System.Data;
using Security.BusinessObjects;
using Database.Common;
using Security.DataCaching;
namespace Security.DataAccessLayer
{
    public class MainMenu
    {

        #region Constructors

        public MainMenu()
        {

        }

        #endregion

        #region Data Caching

        Security.DataCaching.MainMenu oDCMainMenu = new Security.DataCaching.MainMenu();

        #endregion

        #region Methods

        public MainMenuList GetMainMenuDetails(int userID)
        {
            MainMenuList oBOsk_MainMenu = null;
            DataSet dsMenu;
            FormList oBOSk_SubMenuList;
            try
            {
                // A non-null cached list is returned directly and both queries are skipped.
                oBOsk_MainMenu = oDCMainMenu.GetMainMenuDetails(userID);

                if (oBOsk_MainMenu == null)
                {
                    dsMenu = new DataSet();

                    // userID is an int, so the concatenated EXEC text holds only its digits, for
                    // example EXEC usp_SECURITY_GetMainMenuList 42.
                    dsMenu.Tables.Add(Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable("EXEC usp_SECURITY_GetMainMenuList " + userID.ToString()));
                    dsMenu.Tables[0].TableName = "MainMenu";

                    dsMenu.Tables.Add(Database.DatabaseHelper.ExecuteQuery.ExecuteDataTable("EXEC usp_SECURITY_GetSubMenuList " + userID.ToString()));
                    dsMenu.Tables[1].TableName = "SubMenu";

                    // The relation lets GetChildRows find submenu rows by their ParentFormID.
                    // Adding it creates constraints by default, so FormID must be unique in the
                    // main table.
                    dsMenu.Relations.Add("ChildTable", dsMenu.Tables["MainMenu"].Columns["FormID"], dsMenu.Tables["SubMenu"].Columns["ParentFormID"]);

                    oBOsk_MainMenu = new MainMenuList();

                    // Menu entries follow the row order returned by the main-menu procedure.
                    foreach (DataRow drMain in dsMenu.Tables["MainMenu"].Rows)
                    {
                        
                        //Create a new FormList object to hold the submenu list
                        oBOSk_SubMenuList = new FormList();

                        //Iterate through the current main menu's child records
                        foreach (DataRow drSub in drMain.GetChildRows("ChildTable"))
                        {
                            //Add a new element to the submenulist for the child element
                            oBOSk_SubMenuList.Add(new Form((string)drSub["FormName"], (drSub["FormLocation"] == DBNull.Value ? "" : ((string)drSub["FormLocation"])), (Int16)drSub["FormID"]));
                        }

                        // The main row's FormID is not kept on the MainMenu. A null FormLocation
                        // becomes an empty string, but FormName must be non-null, and the submenu
                        // FormID must be a 16-bit value, or the casts throw.
                        oBOsk_MainMenu.Add(new Security.BusinessObjects.MainMenu((string)drMain["FormName"], (drMain["FormLocation"] == DBNull.Value ? "" : ((string)drMain["FormLocation"])), oBOSk_SubMenuList));
                    }
                }

                return oBOsk_MainMenu;
            }
            catch (Exception Ex)
            {
                throw;
            }
        }

        #endregion
    }
}

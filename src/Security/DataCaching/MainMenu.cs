/*
 * Caches each user's MainMenuList in HttpRuntime.Cache under a key built from the user ID. A get
 * returns null on a miss, after which the caller must build the list and store it with
 * AddMainMenuDetails. Each entry depends on the forms, role forms and roles tables, so any change
 * to them clears every user's cached menu.
 */
using System;
using System.Web;
using Common;
using Daltara.Common;
using Security.BusinessObjects;
using System.Web.Caching;

namespace Security.DataCaching
{
    /// <summary>
    /// This is the main menu class.
    /// </summary>
    public class MainMenu
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MainMenu()
        { }

        /// <summary>
        /// Gets the Main menu details from the cache.
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <returns>MainMenuList</returns>
        public MainMenuList GetMainMenuDetails(int userID)
        {
            string cache = "";
            MainMenuList listMainMenu;
            try
            {
                // For example, userID 7 gives the key "Menu-7", which AddMainMenuDetails uses as
                // well.
                cache = "Menu-" + userID.ToString();

                // A miss, or an entry removed by a table change, casts to null.
                listMainMenu = (MainMenuList)HttpRuntime.Cache[cache];

                return listMainMenu;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Function to add MainMenulist object in the cache.
        /// </summary>
        /// <param name="listMainMenu">MainMenuList object</param> 
        public void AddMainMenuDetails(MainMenuList listMainMenu, int userID)
        {
            string cache = "";
            try
            {
                cache = "Menu-" + userID.ToString();

                // Notifications must be enabled on the database and tables before the
                // SqlCacheDependency objects are created, or their constructors throw.
                SqlCacheDependencyAdmin.EnableNotifications(Common.AppConfiguration.ConnectionString());
                SqlCacheDependencyAdmin.EnableTableForNotifications(Common.AppConfiguration.ConnectionString(), new string[] { TableConstants.FORMS, TableConstants.ROLE_FORMS, TableConstants.ROLES });

                AggregateCacheDependency aggregateCacheDependency = new AggregateCacheDependency();

                SqlCacheDependency formDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.FORMS);
                SqlCacheDependency rolesAuthoritiesDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.ROLE_FORMS);
                SqlCacheDependency rolesDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.ROLES);

                // Any change to one of the three tables removes the cached menu.
                aggregateCacheDependency.Add(formDependency, rolesAuthoritiesDependency, rolesDependency);

                // Insert replaces an older list stored for the same user.
                HttpRuntime.Cache.Insert(cache, listMainMenu, aggregateCacheDependency);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}

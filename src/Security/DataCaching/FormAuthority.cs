/*
 * Caches FormAuthority objects in HttpRuntime.Cache under a key built from the user and form IDs.
 * A get returns null on a miss, so the caller must load the object elsewhere and then call
 * AddFormAuthority. Each added entry carries SQL cache dependencies on the forms, role forms and
 * roles tables, and a change to any of them removes the entry.
 */
using System;
using System.Web;
using Daltara.Common;
using Security.BusinessObjects;
using Common;
using System.Web.Caching;

namespace Security.DataCaching
{
    /// <summary>
    /// This class is responsible for caching the FormAuthority Business Objects.
    /// </summary>
    public class FormAuthority
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FormAuthority()
        { }

        /// <summary>
        /// Get the cached FormAuthority object of the user for the form
        /// </summary>
        /// <param name="userID">UserID</param>
        /// <param name="formID">FormID</param>
        /// <returns>FormAuthority BO Object</returns>
        public Security.BusinessObjects.FormAuthority GetFormAuthority(int userID, short formID)
        {
            string cache = "";
            Security.BusinessObjects.FormAuthority formAuthority;

            try
            {
                // For example, userID 7 and formID 3 give the key "FormAuthority-7-3", the same
                // key AddFormAuthority uses.
                cache = "FormAuthority-" + userID.ToString() + "-" + formID.ToString();

                // A missing or removed entry casts to null; an object of another type stored under
                // this key would throw InvalidCastException.
                formAuthority = (Security.BusinessObjects.FormAuthority)HttpRuntime.Cache[cache];

                return formAuthority;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Function to add FormAuthority object in the cache.
        /// </summary>
        /// <param name="formAuthority">FormAuthority object</param> 
        /// <param name="userID">UserID</param>
        /// <param name="formID">FormID</param>
        public void AddFormAuthority(Security.BusinessObjects.FormAuthority formAuthority, int userID, short formID)
        {
            string cache = "";
            try
            {
                cache = "FormAuthority-" + userID.ToString() + "-" + formID.ToString();

                // Notifications must be enabled on the database and on each table before the
                // SqlCacheDependency objects below are created; otherwise their constructors
                // throw. These calls run on every add.
                SqlCacheDependencyAdmin.EnableNotifications(Common.AppConfiguration.ConnectionString());
                SqlCacheDependencyAdmin.EnableTableForNotifications(Common.AppConfiguration.ConnectionString(), new string[] { TableConstants.FORMS, TableConstants.ROLE_FORMS, TableConstants.ROLES });

                AggregateCacheDependency aggregateCacheDependency = new AggregateCacheDependency();

                // The first argument must name a sqlCacheDependency database entry in the
                // application configuration.
                SqlCacheDependency formDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.FORMS);
                SqlCacheDependency rolesAuthoritiesDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.ROLE_FORMS);
                SqlCacheDependency rolesDependency = new SqlCacheDependency(DatabaseConstants.DATABASE_NAME, TableConstants.ROLES);

                // Putting the three dependencies in one aggregate removes the entry when any one
                // of the tables changes.
                aggregateCacheDependency.Add(formDependency, rolesAuthoritiesDependency, rolesDependency);

                // Insert replaces any entry already stored under the key, and with no expiration
                // given, the entry stays until a dependency fires or the cache evicts it.
                HttpRuntime.Cache.Insert(cache, formAuthority, aggregateCacheDependency);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}

/*
 * Exposes the database name through a read-only static property. The private constructor blocks
 * instances.
 */
namespace Daltara.Common
{
    public class DatabaseConstants
    {
        private DatabaseConstants()
        {
        }

        private static string _databaseName = "Daltara";
        public static string DATABASE_NAME
        {
            get
            {
                return _databaseName;
            }
        }

    }
}

/*
 * Holds the home page title text, with its leading space, as a readonly static string.
 */
namespace Daltara.Common
{
    public class PageTitle
    {
        public PageTitle()
        {
        }
        public static readonly string DALTARA_HOME = " WELCOME";

    }
}

using Newtonsoft.Json.Linq;

namespace ObneLix.Tests.MastersOne
{
    /// <summary>Page methods called from one logged-in session, as the screens' scripts call them.</summary>
    static class ScreenCall
    {
        private static readonly Site site = new Site();

        public static JToken Call(string page, string method, object args = null)
        {
            return site.Call(page, method, args);
        }
    }
}

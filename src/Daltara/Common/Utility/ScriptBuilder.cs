/*
 * Collects script snippets into one text buffer for each request, stored in HttpContext.Items, or
 * for each thread when no request context exists. AppendScript adds text, Script reads it and
 * Clear empties it, all against that same buffer.
 */
using System;
using System.Linq;
using System.Text;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Daltara.Common.Utility
{
    /// <summary>
    /// The buffer is kept per request (per thread outside a request), so each request appends to its
    /// own script; Clear resets only that script.
    /// </summary>
    public class ScriptBuilder
    {
        /// <summary>
        /// A private object key cannot collide with the string keys that other code stores in
        /// Items.
        /// </summary>
        private static readonly object ScriptKey = new object();

        /// <summary>
        /// Each thread has its own copy of this field, starting at null, which is why the getter
        /// creates the buffer lazily.
        /// </summary>
        [ThreadStatic]
        private static StringBuilder _threadScript;

        private static StringBuilder _sbScript
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null)
                    return _threadScript ?? (_threadScript = new StringBuilder());
                StringBuilder sb = context.Items[ScriptKey] as StringBuilder;
                if (sb == null)
                {
                    sb = new StringBuilder();
                    context.Items[ScriptKey] = sb;
                }
                return sb;
            }
        }

        public static string Script
        {
            get { return _sbScript.ToString(); }
        }

        public static void AppendScript(String script)
        {
            // Each snippet is followed by a space and a newline: "a();" then "b();" gives "a();
            // \nb(); \n".
            _sbScript.Append(script + " \n");
        }

        public static void Clear()
        {
            // Setting Length to zero empties the text but keeps the buffer's allocated capacity.
            _sbScript.Length = 0;
        }

        public ScriptBuilder()
        {
            
        }
    }
}

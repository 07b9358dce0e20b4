/*
 * Accumulates script text in one static StringBuilder shared by every caller in the application
 * domain. AppendScript adds a space and a newline after each piece, Script reads the whole text,
 * and Clear empties it.
 */
using System;
using System.Linq;
using System.Text;
using System.Text;
using System.Web.UI;

namespace Daltara.Common.Utility
{
    public class ScriptBuilder
    {
        private static StringBuilder _sbScript = new StringBuilder();

        public static string Script
        {
            get { return _sbScript.ToString(); }
        }

        public static void AppendScript(String script)
        {
            _sbScript.Append(script + " \n");
        }

        public static void Clear()
        {
            _sbScript.Length = 0;
        }

        public ScriptBuilder()
        {
            
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests
{
    /// <summary>
    /// One browser-like session on the site tests/run.sh started; logged in as the seeded user through the
    /// test-only login module unless made with loggedIn false.
    /// </summary>
    public class Site
    {
        public const string User = "admin";
        public const string Password = "admin123";
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("OBNELIX_URL") ?? "http://127.0.0.1:18080/";
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("OBNELIX_DB");
        public static readonly string WebRoot = Environment.GetEnvironmentVariable("OBNELIX_WWW");
        private static int _unique = Environment.TickCount & 0xFFFF;

        private readonly HttpClient _client;
        private readonly CookieContainer _cookies = new CookieContainer();
        public HttpStatusCode LastStatus { get; private set; }
        public Uri LastUri { get; private set; }

        public Site(bool loggedIn = true, string user = User, string password = Password)
        {
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = _cookies, AllowAutoRedirect = true };
            _client = new HttpClient(handler) { BaseAddress = new Uri(BaseUrl), Timeout = TimeSpan.FromMinutes(3) };
            if (loggedIn)
                _client.DefaultRequestHeaders.Add("X-Test-Login", user + ":" + password);
        }

        /// <summary>This session's cookie (a browser that carries it shares the session and its login).</summary>
        public System.Net.Cookie SessionCookie => _cookies.GetCookies(new Uri(BaseUrl))["ASP.NET_SessionId"];

        /// <summary>A short code that no other test run used.</summary>
        public static string Unique(string prefix)
        {
            return prefix + (++_unique).ToString("X") + DateTime.Now.ToString("ssfff");
        }

        /// <summary>Adds ?ID=FormID (as the menu links it) to a screen's path.</summary>
        public static string WithFormID(string path)
        {
            if (path.Contains("?")) return path;
            object id = Sql("SELECT FormID FROM mForms WHERE FormLocation = '" + path.Replace("'", "''") + "'").Rows.Cast<DataRow>().Select(r => r[0]).FirstOrDefault();
            return id == null ? path : path + "?ID=" + id;
        }

        public string Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        /// <summary>GETs a screen (with its FormID): 200, and no new entry in the site's error log.</summary>
        public string Open(string path)
        {
            int errors = ErrorLog().Length;
            string html = Get(WithFormID(path));
            Assert.AreEqual(HttpStatusCode.OK, LastStatus, path + ":\n" + Shorten(html));
            Assert.AreEqual("", ErrorLog().Substring(Math.Min(errors, ErrorLog().Length)), path + " logged an error");
            return html;
        }

        /// <summary>Calls a page method, from the screen as the menu opens it (or with another form's ID), and returns its result (the JSON's d).</summary>
        public JToken Call(string page, string method, object args = null, string formID = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, page + "/" + method);
            request.Content = new StringContent(JsonConvert.SerializeObject(args ?? new { }), Encoding.UTF8, "application/json");
            request.Headers.Referrer = new Uri(new Uri(BaseUrl), formID == null ? WithFormID(page) : page + "?ID=" + formID);
            string body = Send(request);
            Assert.AreEqual(HttpStatusCode.OK, LastStatus, page + "/" + method + ":\n" + Shorten(body));
            return JObject.Parse(body)["d"];
        }

        /// <summary>Opens a screen as a form to post back.</summary>
        public Form Form(string path)
        {
            return new Form(this, WithFormID(path), Open(path));
        }

        internal string Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, path);
            request.Content = new FormUrlEncodedContent(fields);
            request.Headers.Referrer = new Uri(new Uri(BaseUrl), path);
            return Send(request);
        }

        private string Send(HttpRequestMessage request)
        {
            using (HttpResponseMessage response = _client.SendAsync(request).Result)
            {
                LastStatus = response.StatusCode;
                LastUri = response.RequestMessage.RequestUri;
                return response.Content.ReadAsStringAsync().Result;
            }
        }

        /// <summary>Everything the site's GlobalMethods.WriteError wrote so far.</summary>
        public static string ErrorLog()
        {
            string dir = Path.Combine(WebRoot ?? ".", "Error");
            if (!Directory.Exists(dir)) return "";
            return string.Concat(Directory.GetFiles(dir, "*.txt").OrderBy(f => f).Select(File.ReadAllText));
        }

        /// <summary>Runs SQL on the test database (setup and checks the screens offer no way to read).</summary>
        public static DataTable Sql(string sql)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, con))
            {
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }

        /// <summary>The text of an error page, without its markup.</summary>
        internal static string Shorten(string s)
        {
            if (s == null) return s;
            s = Regex.Replace(s, @"<(style|script)\b.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(Regex.Replace(s, "<[^>]*>", ""), @"\s*\n\s*", "\n").Trim();
            return s.Length < 2000 ? s : s.Substring(0, 2000);
        }
    }

    /// <summary>
    /// The fields of the last page a screen returned, posted back as a browser would: by a button, a control's
    /// auto post-back (__EVENTTARGET) or a grid command. Fields are named by their control ID.
    /// </summary>
    public class Form
    {
        private readonly Site _site;
        private string _path;
        private List<KeyValuePair<string, string>> _fields;
        private List<string> _names;
        public string Html { get; private set; }

        public Form(Site site, string path, string html)
        {
            _site = site;
            _path = path;
            Load(html);
        }

        private void Load(string html)
        {
            Html = html;
            _fields = new List<KeyValuePair<string, string>>();
            _names = new List<string>();
            foreach (Match m in Regex.Matches(html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLower();
                if (name == null) continue;
                _names.Add(name);
                if (type == "submit" || type == "button" || type == "image" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(m.Value, @"\bchecked\b")) continue;
                _fields.Add(new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : ""))));
            }
            foreach (Match m in Regex.Matches(html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null) continue;
                _names.Add(name);
                MatchCollection options = Regex.Matches(m.Groups[2].Value, @"<option\b([^>]*)>", RegexOptions.IgnoreCase);
                Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, @"\bselected\b")) ?? options.Cast<Match>().FirstOrDefault();
                if (chosen != null) _fields.Add(new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(Attr(chosen.Value, "value") ?? "")));
            }
            foreach (Match m in Regex.Matches(html, @"__doPostBack\((?:&#39;|')([^&']+)(?:&#39;|')"))
                _names.Add(m.Groups[1].Value);
            foreach (Match m in Regex.Matches(html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null) continue;
                _names.Add(name);
                _fields.Add(new KeyValuePair<string, string>(name, WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'))));
            }
        }

        private static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, @"\b" + name + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value) : null;
        }

        /// <summary>The full name of the control with this ID (its name ends with $id).</summary>
        public string Name(string id)
        {
            string name = _names.FirstOrDefault(n => n == id || n.EndsWith("$" + id));
            Assert.IsNotNull(name, "no field " + id + " on " + _path);
            return name;
        }

        public string Value(string id)
        {
            string name = Name(id);
            return _fields.Where(f => f.Key == name).Select(f => f.Value).FirstOrDefault();
        }

        public Form Set(string id, string value)
        {
            string name = Name(id);
            _fields.RemoveAll(f => f.Key == name);
            _fields.Add(new KeyValuePair<string, string>(name, value));
            return this;
        }

        public Form Select(string id, string value)
        {
            return Set(id, value);
        }

        public Form Check(string id, bool check)
        {
            string name = Name(id);
            _fields.RemoveAll(f => f.Key == name);
            if (check) _fields.Add(new KeyValuePair<string, string>(name, "on"));
            return this;
        }

        /// <summary>Clicks a submit button.</summary>
        public string Click(string id)
        {
            string name = Name(id);
            Match button = Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().First(m => Attr(m.Value, "name") == name);
            return Submit(new[] { new KeyValuePair<string, string>(name, Attr(button.Value, "value") ?? "") }, "", "");
        }

        /// <summary>Posts back as a control with AutoPostBack (or a LinkButton) does.</summary>
        public string PostBack(string id, string argument = "")
        {
            return Submit(new KeyValuePair<string, string>[0], Name(id), argument);
        }

        /// <summary>Raises a grid's command, e.g. "Select$0", "Delete$1", or a command name and argument.</summary>
        public string Command(string gridId, string argument)
        {
            Match m = Regex.Match(Html, @"__doPostBack\(&#39;([^&]*\$" + gridId + @")&#39;|__doPostBack\('([^']*\$" + gridId + @")'");
            string target = m.Success ? (m.Groups[1].Success && m.Groups[1].Value != "" ? m.Groups[1].Value : m.Groups[2].Value) : "ctl00$ContentPlaceHolder1$" + gridId;
            return Submit(new KeyValuePair<string, string>[0], target, argument);
        }

        /// <summary>Posts back with a given event target: a control inside a grid row, named by its full name.</summary>
        public string PostBackTarget(string target, string argument = "")
        {
            return Submit(new KeyValuePair<string, string>[0], target, argument);
        }

        /// <summary>Clicks a button inside a grid row, named by its full name (e.g. ...$gvList$ctl02$btnEdit).</summary>
        public string ClickNamed(string fullName, string value = "")
        {
            return Submit(new[] { new KeyValuePair<string, string>(fullName, value) }, "", "");
        }

        /// <summary>The full names of the fields whose names end with $id (grid rows repeat an ID).</summary>
        public List<string> Names(string id)
        {
            return _names.Where(n => n.EndsWith("$" + id)).ToList();
        }

        public Form SetNamed(string fullName, string value)
        {
            _fields.RemoveAll(f => f.Key == fullName);
            _fields.Add(new KeyValuePair<string, string>(fullName, value));
            return this;
        }

        private string Submit(IEnumerable<KeyValuePair<string, string>> extra, string target, string argument)
        {
            List<KeyValuePair<string, string>> fields = _fields.Where(f => f.Key != "__EVENTTARGET" && f.Key != "__EVENTARGUMENT").ToList();
            fields.Add(new KeyValuePair<string, string>("__EVENTTARGET", target));
            fields.Add(new KeyValuePair<string, string>("__EVENTARGUMENT", argument));
            fields.AddRange(extra);
            int errors = Site.ErrorLog().Length;
            string html = _site.Post(_path, fields);
            Assert.AreEqual(HttpStatusCode.OK, _site.LastStatus, _path + " post back:\n" + Site.Shorten(html));
            string logged = Site.ErrorLog();
            Assert.AreEqual("", logged.Substring(Math.Min(errors, logged.Length)), _path + " logged an error");
            _path = _site.LastUri.PathAndQuery.TrimStart('/');
            Load(html);
            return html;
        }
    }
}

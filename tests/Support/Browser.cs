using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using NUnit.Framework;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;

namespace ObneLix.Tests
{
    /// <summary>
    /// Debian's headless Chromium, driven through chromedriver, on a site session that is logged in: for what a screen's
    /// own script does (its page method calls, totals and fields).
    /// </summary>
    public sealed class Browser : IDisposable
    {
        public readonly Site Site = new Site();
        private readonly ChromeDriver _driver;

        public Browser()
        {
            Site.Open("Pages/Dashboard.aspx");
            ChromeDriverService service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.SuppressInitialDiagnosticInformation = true;
            ChromeOptions options = new ChromeOptions { BinaryLocation = "/usr/bin/chromium" };
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-dev-shm-usage", "--no-first-run",
                "--disable-background-networking", "--disable-component-update", "--disable-sync");
            _driver = new ChromeDriver(service, options);
            _driver.Navigate().GoToUrl(Site.BaseUrl + "Scripts/obnelix.js");
            _driver.Manage().Cookies.AddCookie(new Cookie(Site.SessionCookie.Name, Site.SessionCookie.Value, "/"));
        }

        /// <summary>Opens a screen as the menu links it, and waits until its page has loaded.</summary>
        public void Open(string path)
        {
            _driver.Navigate().GoToUrl(Site.BaseUrl + Site.WithFormID(path));
            Until(() => (string)_driver.ExecuteScript("return document.readyState") == "complete", path + " loads");
        }

        public IWebElement El(string id) => _driver.FindElement(By.Id(id));

        public string Value(string id) => El(id).GetAttribute("value");

        /// <summary>Types over what a field holds and leaves it, so that its change handler runs.</summary>
        public void Type(string id, string text) => Type(El(id), text);

        public void Type(IWebElement field, string text)
        {
            field.SendKeys(Keys.Control + "a");
            field.SendKeys(text + Keys.Tab);
        }

        public void Select(string id, string value) => _driver.ExecuteScript("var s = document.getElementById(arguments[0]); s.value = arguments[1];", id, value);

        public void Button(string value) => _driver.FindElements(By.CssSelector("input[type=button]")).First(b => b.GetAttribute("value") == value).Click();

        /// <summary>The rows of a table the script fills, as their texts (header row left out).</summary>
        public string[] Rows(string tableId) =>
            ((System.Collections.IEnumerable)_driver.ExecuteScript("return [].slice.call(document.querySelectorAll('#' + arguments[0] + ' tr'), 1).map(function (r) { return r.textContent; });", tableId))
            .Cast<object>().Select(r => (string)r).ToArray();

        /// <summary>The text of the page as shown, alertify's messages included.</summary>
        public string Text => _driver.FindElement(By.TagName("body")).Text;

        /// <summary>Waits (up to 30 s) for what the screen's asynchronous page method calls bring.</summary>
        public void Until(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > 30) Assert.Fail("timed out waiting: " + what);
                Thread.Sleep(100);
            }
        }

        public void Dispose() => _driver.Quit();
    }
}

using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;

namespace ObneLix.Tests.MastersOne
{
    /// <summary>A page method called as the screen's script calls it: Referer = the screen with ?ID=FormID, which
    /// the get methods read for the form's rights (Site.Call sends the bare page, so those fail on the missing ID).</summary>
    static class ScreenCall
    {
        public static JToken Call(string page, string method, object args = null)
        {
            using (HttpClient client = new HttpClient { BaseAddress = new Uri(Site.BaseUrl) })
            {
                client.DefaultRequestHeaders.Add("X-Test-Login", Site.User + ":" + Site.Password);
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, page + "/" + method);
                request.Content = new StringContent(JsonConvert.SerializeObject(args ?? new { }), Encoding.UTF8, "application/json");
                request.Headers.Referrer = new Uri(new Uri(Site.BaseUrl), Site.WithFormID(page));
                using (HttpResponseMessage response = client.SendAsync(request).Result)
                {
                    string body = response.Content.ReadAsStringAsync().Result;
                    Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, page + "/" + method + ":\n" + body);
                    return JObject.Parse(body)["d"];
                }
            }
        }
    }
}

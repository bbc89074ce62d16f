using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace WebDisk.Tests
{
    /// <summary>
    /// A browser session on the running site (start.sh): GETs, WebForms postbacks that carry the page's
    /// hidden fields, and the login cookie that the login pages would set.
    /// </summary>
    public class Site
    {
        public static readonly string Root = Environment.GetEnvironmentVariable("WEBDISK_URL") ?? "http://127.0.0.1:8080";
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
            client.Timeout = TimeSpan.FromSeconds(120);
        }

        /// <summary>A session carrying the login cookie of the given user (the licence check is not passed here).</summary>
        public static Site As(Guid userId)
        {
            Site s = new Site();
            s.Cookies.Add(new Uri(Root), new Cookie(WebDisk_BLL.disk_user_BLL.Key, LoginCookie(userId)));
            return s;
        }

        public static string LoginCookie(Guid userId)
        {
            return disk_Common.CookieEncrypt.CookieValue(userId.ToString());
        }

        public HttpResponseMessage Send(HttpMethod method, string url, HttpContent content = null)
        {
            HttpRequestMessage req = new HttpRequestMessage(method, Root + url) { Content = content };
            return client.SendAsync(req).Result;
        }

        public string Get(string url) { return Text(Send(HttpMethod.Get, url)); }

        /// <summary>The bytes at url, or null when it is not there.</summary>
        public byte[] Download(string url)
        {
            HttpResponseMessage r = Send(HttpMethod.Get, url);
            return r.StatusCode == HttpStatusCode.OK ? r.Content.ReadAsByteArrayAsync().Result : null;
        }

        public static string Text(HttpResponseMessage r) { return r.Content.ReadAsStringAsync().Result; }

        /// <summary>Posts the form of the page at url back to it: its hidden and given fields, as the named button would.</summary>
        public string Postback(string url, IDictionary<string, string> fields, string button = null)
        {
            return Text(PostbackResponse(url, fields, button));
        }

        public HttpResponseMessage PostbackResponse(string url, IDictionary<string, string> fields, string button = null, string page = null)
        {
            Dictionary<string, string> form = Hidden(page ?? Get(url));
            foreach (KeyValuePair<string, string> f in fields) form[f.Key] = f.Value;
            if (button != null) form[button] = "";
            return Send(HttpMethod.Post, url, new FormUrlEncodedContent(form));
        }

        /// <summary>A multipart postback, for the upload pages.</summary>
        public HttpResponseMessage Upload(string url, IDictionary<string, string> fields, string fileField, string fileName, byte[] data, string button)
        {
            Dictionary<string, string> form = Hidden(Get(url));
            foreach (KeyValuePair<string, string> f in fields) form[f.Key] = f.Value;
            form[button] = "";
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in form) content.Add(new StringContent(f.Value), f.Key);
            content.Add(new ByteArrayContent(data), fileField, fileName);
            return Send(HttpMethod.Post, url, content);
        }

        public static string Uniq() { return Guid.NewGuid().ToString("N").Substring(0, 12); }

        public static Dictionary<string, string> Form(params string[] kv)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            for (int i = 0; i < kv.Length; i += 2) d[kv[i]] = kv[i + 1];
            return d;
        }

        /// <summary>The address of a detail page's (disk_Down) 下载 link: Match(page, DownloadLink).</summary>
        public const string DownloadLink = "<a href=\"([^\"]+)\">下载</a>";

        /// <summary>The first group of pattern's first match in text, or "".</summary>
        public static string Match(string text, string pattern) { return Regex.Match(text, pattern).Groups[1].Value; }

        public static Dictionary<string, string> Hidden(string html)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                Match n = Regex.Match(m.Value, "name=\"([^\"]*)\""), v = Regex.Match(m.Value, "value=\"([^\"]*)\"");
                if (n.Success) d[n.Groups[1].Value] = v.Success ? WebUtility.HtmlDecode(v.Groups[1].Value) : "";
            }
            return d;
        }
    }
}

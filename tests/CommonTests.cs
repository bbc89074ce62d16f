/*
 * Checks the disk_Common helpers that other code depends on: string encryption with the shared
 * password key, the encrypted login cookie, tag stripping of user text, and the page-bar markup.
 * The cookie and page-bar facts need an HttpContext, so each runs inside a fresh AppDomain from
 * InOwnDomain and builds requests with Context. Context replaces HttpContext.Current on every
 * call, so a helper always reads the most recently built request. The encryption and text facts
 * call the static helpers directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using disk_Common;
using Xunit;

namespace WebDisk.Tests
{
    /// <summary>The disk_Common rules that login, the security answer, user text and the Admin lists rest on.</summary>
    public class CommonTests
    {
        /// <summary>
        /// Builds a request for the Admin list page with the given query and a response that writes
        /// to a StringWriter, then installs it as HttpContext.Current. Each call discards the
        /// previous request and its cookies, which is how the cookie fact begins with an empty
        /// collection.
        /// </summary>
        static HttpContext Context(string query)
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/"); // Mono's System.Web reads its config from the app path
            // Both domain values must be set before the HttpContext is built on the next line.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            return HttpContext.Current = new HttpContext(new HttpRequest("", "http://127.0.0.1/disk/Admin/list.aspx", query), new HttpResponse(new StringWriter()));
        }

        /// <summary>
        /// Runs a test that needs an HttpContext in an AppDomain of its own: once Mono's System.Web starts in a
        /// domain, that domain reads connection strings from machine.config instead of the tests' App.config.
        /// </summary>
        static void InOwnDomain(CrossAppDomainDelegate test)
        {
            // The new domain copies this domain's setup, so it gets the same base directory and
            // configuration file. Unload runs in finally, so the domain and the System.Web state
            // it started are dropped even when an assertion inside throws.
            AppDomain domain = AppDomain.CreateDomain("web", null, AppDomain.CurrentDomain.SetupInformation);
            try { domain.DoCallBack(test); }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void EncryptIsDeterministicRoundTripsAndFitsUrPass()
        {
            string pass = "Abc123!@#xyz7890";
            string stored = EncryptString.Encrypt(pass, EncryptString.passKey);
            Assert.Equal(stored, EncryptString.Encrypt(pass, EncryptString.passKey));
            Assert.NotEqual(pass, stored);
            Assert.Equal(pass, EncryptString.Decrypt(stored, EncryptString.passKey));
            Assert.Equal("答案", EncryptString.Decrypt(EncryptString.Encrypt("答案", EncryptString.passKey), EncryptString.passKey));
            // A null input does not throw, and it round-trips to an empty string rather than to
            // null.
            Assert.Equal("", EncryptString.Decrypt(EncryptString.Encrypt(null, EncryptString.passKey), EncryptString.passKey));
            // Ties a 31-character input to an encrypted length of at most 50 characters.
            Assert.True(EncryptString.Encrypt(new string('x', 31), EncryptString.passKey).Length <= 50);
        }

        [Fact]
        public void LoginCookieRoundTripsAndBadCookieReadsEmpty()
        {
            InOwnDomain(() =>
            {
                string id = Guid.NewGuid().ToString();
                Context("");
                // SetEncryptedCookie writes to the current Response. The expected value is
                // whatever CookieValue computes for the same id, and it may contain only letters,
                // digits, dot, underscore and hyphen.
                CookieEncrypt.SetEncryptedCookie("diskMyUserKey", id);
                string value = HttpContext.Current.Response.Cookies["diskMyUserKey"].Value;
                Assert.Equal(CookieEncrypt.CookieValue(id), value);
                Assert.Matches("^[A-Za-z0-9._-]+$", value);

                // A fresh context models the next request carrying the cookie back, and reading it
                // must yield the original id.
                Context("").Request.Cookies.Add(new HttpCookie("diskMyUserKey", value));
                Assert.Equal(id, CookieEncrypt.GetEncryptedCookieValue("diskMyUserKey"));
                // A value that CookieValue did not produce reads as an empty string, not as an
                // exception.
                Context("").Request.Cookies.Add(new HttpCookie("diskMyUserKey", "forged"));
                Assert.Equal("", CookieEncrypt.GetEncryptedCookieValue("diskMyUserKey"));
                // With no cookie at all, the result is also empty.
                Context("");
                Assert.Equal("", CookieEncrypt.GetEncryptedCookieValue("diskMyUserKey"));
            });
        }

        [Fact]
        public void InputTextDropsTagsTrimsAndCuts()
        {
            // Tags are removed and both ends trimmed before the cut to 8 characters, so the result
            // has no leading spaces and ends at "hello wo".
            Assert.Equal("hello wo", PageValidate.InputText("  <b>hello</b> world<script>x</script> ", 8));
            // A lone "<" with no closing ">" is kept, and only the trailing space is trimmed.
            Assert.Equal("a<b", PageValidate.InputText("a<b ", 50));
        }

        [Fact]
        public void PageBarLinksKeepQueryAndChangePage()
        {
            InOwnDomain(() =>
            {
                // The existing query holds an escaped "&" inside key; every link must keep
                // key=a%26b as it is and replace only the page number.
                Context("key=a%26b&page=3");
                Literal lit = new Literal();
                // With 95 records, current page 3 and 10 per page, there are 10 pages. The
                // expected hrefs, in order, are 1, 2, 1, 2, 4, 5, 4, 10, and none of them points
                // to page 3 itself.
                StaticOper.markPageNav(new Page(), lit, 95, 3, 10, 2, 2);
                string[] links = Regex.Matches(lit.Text, "href=\"\\?([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                Assert.Equal(new[] { 1, 2, 1, 2, 4, 5, 4, 10 }.Select(p => "key=a%26b&page=" + p), links);
                Assert.Contains("共95条记录 第3/10页", lit.Text);
            });
        }
    }
}

/*
 * Drives the entry pages over HTTP with Site: the captcha images, both login forms, Exit,
 * registration, enrolment and two password-recovery flows. Each fact then checks the database
 * through disk_user_BLL. AddUser creates users with fresh names, so facts do not collide.
 * Multi-step flows pass each reply page into the next PostbackResponse, and Action reads the form
 * target when a step moves to another URL. Those steps must therefore run in order on the same
 * Site, sharing its cookies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using WebDisk_BLL;
using WebDisk_Model;
using Xunit;
using static WebDisk.Tests.Site;

namespace WebDisk.Tests
{
    /// <summary>The entry pages through the running site: captcha, logins, Exit, licence registration, enrolment, password recovery.</summary>
    public class EntryTests
    {
        /// <summary>A user added through the BLL (password and answer are encrypted by Add).</summary>
        static disk_user_Model AddUser(string phone = null)
        {
            // "old1" and the answer are the plain values that later facts type in. The tip is made
            // unique so a reply page can be matched to this user.
            disk_user_Model m = new disk_user_Model { ur_id = Guid.NewGuid(), ur_name = "n", ur_user = "u" + Uniq(), ur_pass = "old1",
                ur_tip = "问题" + Uniq(), ur_Answer = "答案", ur_phone = phone, ur_isLogin = true, ur_cdate = DateTime.Now };
            Assert.True(new disk_user_BLL().Add(m));
            return m;
        }

        /// <summary>The action of the page's form (where a Server.Transfer'd page posts back to).</summary>
        static string Action(string page)
        {
            // Takes the first form's action attribute and HTML-decodes it, because an "&" in the
            // query appears as &amp; in markup. When no form matches, the result is an empty
            // string.
            return System.Net.WebUtility.HtmlDecode(Regex.Match(page, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void CaptchaImagesLoadWithASession()
        {
            foreach (string url in new[] { "/disk/Admin/ValidCode.aspx", "/disk/login/N93_validCode.aspx" })
            {
                Site s = new Site();
                HttpResponseMessage r = s.Send(HttpMethod.Get, url);
                byte[] png = r.Content.ReadAsByteArrayAsync().Result;
                Assert.Equal("image/png", r.Content.Headers.ContentType.MediaType.ToLower());
                // The first four bytes are the PNG signature. Byte 19 is the low byte of the
                // big-endian IHDR width, so 80 here means a width of 80 pixels, assuming the width
                // is below 256.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4).ToArray());
                Assert.Equal(80, png[19]); // IHDR width
                // Each captcha page must also issue a session cookie along with the image.
                Assert.NotNull(s.Cookies.GetCookies(new Uri(Site.Root))["ASP.NET_SessionId"]);
            }
        }

        [Fact]
        public void BothLoginsShowTheLicenceRefusalAndSetNoCookie()
        {
            Site s = new Site();
            // The captcha text "x" is arbitrary, and the admin form must still answer with the
            // licence refusal alert.
            string admin = s.Postback("/disk/Admin/AdminLogin.aspx", Form("txtUser", TestData.AdminUser, "txtPass", TestData.AdminPassword, "txtCode", "x"), "BtnLogin");
            Assert.Contains("alert('本软件（产品 A005）未授权", admin);
            // The image button's click arrives as the btn_sumbit.x and .y fields. This form must
            // answer with the server-connection alert.
            string manager = s.Postback("/disk/login/disk_SysLogin.aspx", Form("txtUsername", TestData.AdminUser, "txtPassword", TestData.AdminPassword,
                "txtValidCode", "x", "btn_sumbit.x", "1", "btn_sumbit.y", "1"));
            Assert.Contains("alert(' 连接服务器异常！')", manager);
            // Neither reply may leave the login cookie named by disk_user_BLL.Key.
            Assert.Null(s.Cookies.GetCookies(new Uri(Site.Root))[disk_user_BLL.Key]);
        }

        [Fact]
        public void ExitClearsTheLoginCookie()
        {
            // The request starts logged in as the admin. Exit must redirect to the admin login
            // page and remove the cookie.
            Site s = Site.As(TestData.Admin);
            HttpResponseMessage r = s.Send(HttpMethod.Get, "/disk/Admin/Exit.aspx");
            Assert.Equal("/disk/Admin/AdminLogin.aspx", r.Headers.Location.OriginalString);
            Assert.Null(s.Cookies.GetCookies(new Uri(Site.Root))[disk_user_BLL.Key]);
        }

        [Fact]
        public void RegisterEndsInTheRefusalAndRemovesTheAccount()
        {
            Site s = new Site();
            // The page is fetched first so that its form state can be posted back with the submit.
            string url = "/regsiter/Register.aspx", page = s.Get(url), user = "r" + Uniq();
            Assert.Contains("id=\"from1\"", page);
            Assert.Contains("name=\"TxtTelePhone\"", page);
            Dictionary<string, string> f = Form("TxtCustName", "单位", "TxtContacts", "联系人", "TxtQQ", "1", "TxtTelePhone", "139" + Uniq(), "TxtEmail", "a@b.c",
                "txtt_user", user, "txtt_pass", "p1", "txtt_pass2", "p1", "txtNewQuestion", "q", "txtNewAnswer", "a");
            // Registration fails at the licence step, and the account created along the way must
            // not remain.
            Assert.Contains("alert('注册失败：无法连接授权服务器！')", Site.Text(s.PostbackResponse(url, f, "btnSubmit", page)));
            Assert.False(new disk_user_BLL().isExistUser(user));
            // Reusing the admin's user name must be refused with the name-taken message.
            f["txtt_user"] = TestData.AdminUser;
            Assert.Contains("用户名已存在", s.Postback(url, f, "btnSubmit"));
        }

        [Fact]
        public void EnrollCreatesAUserOnceOnly()
        {
            Site s = new Site();
            string url = "/disk/login/enroll.aspx", user = "e" + Uniq();
            Dictionary<string, string> f = Form("txtur_name", "学生", "txtur_user", user, "txtur_pass", "pw1", "txtPass2", "pw1", "txttw", "q", "txthd", "a");
            Assert.Contains("您已注册成功", s.Postback(url, f, "btnSubmit"));
            // The enrolled user can log in with the posted password, may log in, and is not an
            // admin.
            disk_user_Model m = new disk_user_BLL().login(user, "pw1");
            Assert.True(m.ur_isLogin && !m.ur_isAdmin);
            // Posting the identical form again must be refused as a duplicate name.
            Assert.Contains("错误：用户名" + user + "已存在", s.Postback(url, f, "btnSubmit"));
        }

        [Fact]
        public void GetPassChangesThePasswordAfterTheRightAnswer()
        {
            disk_user_Model m = AddUser();
            Site s = new Site();
            string url = "/disk/login/getPass.aspx";
            // The first step posts only the user name, and the reply shows that user's question.
            // Each later step posts against the previous reply page.
            string tw = s.Postback(url, Form("txtUserName", m.ur_user), "btnOk");
            Assert.Contains(m.ur_tip, tw);
            // A wrong answer must not show the new-password fields.
            string wrong = s.PostbackResponse(url, Form("txthd", "错"), "btnSubmit", tw).Content.ReadAsStringAsync().Result;
            Assert.DoesNotContain("txtur_pass", wrong);
            string update = s.PostbackResponse(url, Form("txthd", "答案"), "btnSubmit", tw).Content.ReadAsStringAsync().Result;
            // The password form is posted against the page returned for the right answer;
            // afterwards only "new1" logs in.
            Assert.Contains("已修改密码", Site.Text(s.PostbackResponse(url, Form("txtur_pass", "new1", "txtPass2", "new1"), "btnUpdate", update)));
            Assert.Null(new disk_user_BLL().login(m.ur_user, "old1"));
            Assert.NotNull(new disk_user_BLL().login(m.ur_user, "new1"));
            Assert.Contains("该用户不存在", s.Postback(url, Form("txtUserName", "x" + Uniq()), "btnOk"));
        }

        [Fact]
        public void RecoveryChainChangesUserAndPassword()
        {
            disk_user_Model m = AddUser("138" + Uniq());
            Site s = new Site();
            string url = "/regsiter/RPUser.aspx";
            // A phone number with no account is refused.
            Assert.Contains("手机号码没有对应的账号", s.Postback(url, Form("txtPhone", "0" + Uniq()), "btnSubmit"));
            string reply = s.Postback(url, Form("txtPhone", m.ur_phone), "btnSubmit");
            Assert.Contains(m.ur_tip, reply);
            // Answers are posted to the reply's form action, not to RPUser.aspx.
            Assert.Contains("密码提问失败", Site.Text(s.PostbackResponse(Action(reply), Form("txtOldAnswer", "错"), "btnSubmit", reply)));
            string retrieve = Site.Text(s.PostbackResponse(Action(reply), Form("txtOldAnswer", "答案"), "btnSubmit", reply));
            // The right answer leads to a form whose action is RetrievePass.aspx.
            Assert.StartsWith("/regsiter/RetrievePass.aspx", Action(retrieve));
            string user = "n" + Uniq();
            // That form changes both the user name and the password, and logging in with the new
            // pair returns the same ur_id.
            Assert.Contains("密码已修改", Site.Text(s.PostbackResponse(Action(retrieve), Form("txtt_user", user, "txtt_pass", "new2"), "btnUpdate", retrieve)));
            Assert.Equal(m.ur_id, new disk_user_BLL().login(user, "new2").ur_id);
            Assert.Contains("找回密码：输入手机号码", new Site().Get("/regsiter/RetrievePass.aspx?id=" + m.ur_id)); // not answered: back to RPUser
        }

        [Fact]
        public void UpdatePassWritesOnlyUserAndPasswordAndRefusesATakenName()
        {
            disk_user_BLL bll = new disk_user_BLL();
            disk_user_Model m = AddUser("137" + Uniq());
            // GetPhoneModel finds the user by phone number and returns null for an unknown number.
            Assert.Equal(m.ur_id, bll.GetPhoneModel(m.ur_phone).ur_id);
            Assert.Null(bll.GetPhoneModel("0" + Uniq()));
            string user = "p" + Uniq();
            // UpdatePass returns an empty string on success and a message otherwise. The model
            // carries only the id, user name and password, and the next check shows the tip,
            // phone, answer and login flag are left as they were.
            Assert.Equal("", bll.UpdatePass(new disk_user_Model { ur_id = m.ur_id, ur_user = user, ur_pass = "new3" }));
            disk_user_Model after = bll.login(user, "new3");
            Assert.Equal(new object[] { m.ur_id, m.ur_tip, m.ur_phone, "答案", true }, new object[] { after.ur_id, after.ur_tip, after.ur_phone,
                disk_Common.EncryptString.Decrypt(after.ur_Answer, disk_Common.EncryptString.passKey), after.ur_isLogin });
            // A name held by another user is refused, and the earlier change stays in place.
            Assert.Equal("用户名已存在，请重新填写！", bll.UpdatePass(new disk_user_Model { ur_id = m.ur_id, ur_user = TestData.AdminUser, ur_pass = "x" }));
            Assert.NotNull(bll.login(user, "new3"));
        }
    }
}

/*
 * Drives the Header menu, the home resource list, password change, notices and users through the
 * running site. Setup and checks mix HTTP calls on Site with direct BLL calls such as
 * SetAuthoritySet, login and GetModel. AddUser is shared with AdminCatalogFilesTests: it loads the
 * insert page, lets Tick add the permission-set checkbox found in that markup, posts the form
 * against that page, and reads the new id by logging in through disk_user_BLL. Id pulls a record's
 * GUID from its edit link in a list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WebDisk_BLL;
using WebDisk_Model;
using Xunit;
using static WebDisk.Tests.Site;

namespace WebDisk.Tests
{
    /// <summary>Admin UI (1) through the running site: Header menu, home list, passEdit, notices, users.</summary>
    public class AdminUsersNoticesTests
    {
        static readonly Guid Admin = TestData.Admin;
        /// <summary>
        /// U and N are the page folders for users and notices.
        /// </summary>
        const string U = "/disk/Admin/user/", N = "/disk/Admin/notice/";

        /// <summary>Ticks the CheckBoxList box labelled text, as a browser posts it.</summary>
        static Dictionary<string, string> Tick(Dictionary<string, string> f, string page, string text)
        {
            // The pattern finds a dllAuthority$n checkbox followed by its label. The label must
            // equal text exactly, which is why set names are unique.
            Match m = Regex.Match(page, "name=\"(dllAuthority\\$\\d+)\" value=\"([^\"]*)\"[^<]*<label[^>]*>" + text + "<");
            // A ticked checkbox is posted as its name with its value; unticked boxes are left out.
            f[m.Groups[1].Value] = m.Groups[2].Value;
            return f;
        }

        /// <summary>Adds a user on disk_user_Insert.aspx, ticking the permission set named set; its id from disk_user_BLL.login.</summary>
        internal static Guid AddUser(Site s, string user, string pass, string set = null)
        {
            // The insert page is fetched first because Tick needs its checkbox markup and the
            // postback is sent against that same page.
            string url = U + "disk_user_Insert.aspx", page = s.Get(url);
            Dictionary<string, string> f = Form("txtname", "T" + user, "txtuser", user, "txtpassword", pass, "chkur_isLogin", "on", "txt_content", "");
            if (set != null) Tick(f, page, set);
            Assert.Contains("保存成功", Site.Text(s.PostbackResponse(url, f, "BtnSubmit", page)));
            // The id comes from a BLL login with the same credentials, so the username must be
            // unique.
            return new disk_user_BLL().login(user, pass).ur_id;
        }

        static string Id(string html, string page)
        {
            // The pattern accepts upper- or lower-case hex in the id.
            return Regex.Match(html, page + "\\?id=([0-9a-fA-F-]{36})").Groups[1].Value;
        }

        [Fact]
        public void HeaderMenuFollowsPermissionsAndLoginIsRequired()
        {
            // An anonymous session asking for the admin home gets the login page link.
            Assert.Contains("/disk/login/disk_SysLogin.aspx", new Site().Get("/disk/Admin/web/index.aspx"));
            Site admin = Site.As(Admin);
            string home = admin.Get("/disk/Admin/web/index.aspx");
            // The admin sees all nine menu links.
            foreach (string page in new[] { "AuthoritySet/disk_AuthoritySet_List", "user/disk_user_List", "Catalog/disk_Catalog_List",
                "ResourceFile/disk_recourceFile_Insert", "ResourceFile/disk_recourceFile_List", "ResourceScore/disk_rescourceScore_List",
                "ResourceComment/disk_resourceComment_List", "notice/disk_notice_List", "web/backup" })
                Assert.Contains("href=\"/disk/Admin/" + page + ".aspx\"", home);
            Assert.Contains("系统管理员", home);

            string set = "notice" + Uniq();
            // The set is created straight through the BLL with one right, rather than through the
            // page.
            Assert.True(new disk_AuthoritySet_BLL().SetAuthoritySet(Authority.disk_Notice_Add, set, ""));
            Site noticer = Site.As(AddUser(admin, "u" + Uniq(), "p", set));
            // A user holding only disk_Notice_Add sees the notice list and insert links, but no
            // user or backup links. The user list then refuses them.
            string menu = noticer.Get(N + "disk_notice_List.aspx");
            Assert.Contains("href=\"/disk/Admin/notice/disk_notice_List.aspx\"", menu);
            Assert.Contains("disk_notice_Insert.aspx", menu);
            Assert.DoesNotContain("disk_user_List.aspx", menu);
            Assert.DoesNotContain("backup.aspx", menu);
            Assert.Contains("您没有权限使用该功能", noticer.Get(U + "disk_user_List.aspx"));
        }

        [Fact]
        public void HomeListsAndFiltersResourceFiles()
        {
            // The catalog and file records are inserted directly through the BLL; no file is
            // uploaded, so df_path is never read here.
            disk_Catalog_Model c = new disk_Catalog_Model { dc_id = Guid.NewGuid(), dc_parent = Guid.Empty, dc_name = "c" + Uniq(), dc_show = true, dc_cdate = DateTime.Now };
            Assert.True(new disk_Catalog_BLL().Add(c));
            string name = "f" + Uniq();
            Assert.True(new disk_ResourceFile_BLL().Add(new disk_ResourceFile_Model { df_id = Guid.NewGuid(), df_dcid = c.dc_id, df_urid = Admin,
                df_name = name, df_size = 5, df_ext = ".txt", df_path = "/x.txt", df_cdate = DateTime.Now, df_code = "code" }));
            // The home list filters on both name and catalog id, and shows the catalog's name in
            // the row.
            string list = Site.As(Admin).Get("/disk/Admin/web/index.aspx?df_name=" + name + "&catalog=" + c.dc_id);
            Assert.Contains(name, list);
            Assert.Contains(c.dc_name, list);
            Assert.Contains("共1条记录", list);
            // The record sets no recommend flag, so asking for recommended files only leaves zero
            // rows.
            Assert.Contains("共0条记录", Site.As(Admin).Get("/disk/Admin/web/index.aspx?df_name=" + name + "&df_Recommend=true"));
        }

        [Fact]
        public void PassEditRefusesWrongOldPasswordAndChangesIt()
        {
            string user = "u" + Uniq();
            Site s = Site.As(AddUser(Site.As(Admin), user, "old1"));
            string url = "/disk/Admin/passEdit.aspx";
            // A wrong old password is refused, and the next line shows the old password still logs
            // in.
            Assert.Contains("原密码不一致", s.Postback(url, Form("txt_oldpass", "bad", "txt_pass", "new1", "txt_confirm", "new1"), "BtnSubmit"));
            Assert.NotNull(new disk_user_BLL().login(user, "old1"));
            Assert.Contains("保存成功", s.Postback(url, Form("txt_oldpass", "old1", "txt_pass", "new1", "txt_confirm", "new1"), "BtnSubmit"));
            Assert.Null(new disk_user_BLL().login(user, "old1"));
            Assert.NotNull(new disk_user_BLL().login(user, "new1"));
        }

        [Fact]
        public void NoticesAddSearchEditToggleDelete()
        {
            Site s = Site.As(Admin);
            string t = "n" + Uniq();
            foreach (string title in new[] { t + "a", t + "b" })
                Assert.Contains("保存成功", s.Postback(N + "disk_notice_Insert.aspx", Form("txtn_title", title, "txt_content", "c", "ckn_open", "on"), "BtnSubmit"));
            string list = s.Get(N + "disk_notice_List.aspx?n_title=" + t + "a");
            Assert.Contains("共1条记录", list);
            string id = Id(list, "disk_notice_Edit.aspx");

            // ckn_top is ticked and ckn_open is left out, so after saving the notice is on top and
            // no longer open.
            Assert.Contains("保存成功", s.Postback(N + "disk_notice_Edit.aspx?id=" + id, Form("txtn_title", t + "a2", "txt_content", "c2", "ckn_top", "on"), "BtnSubmit"));
            list = s.Get(N + "disk_notice_List.aspx?n_title=" + t + "a2");
            // Each toggle link carries the state a click would set. state=false therefore means
            // the notice is currently on top.
            Assert.Contains("checkid=" + id + "&state=false", list);   // now on top
            Assert.Contains("openid=" + id + "&openstate=true", list);  // no longer open

            // Clicking both links flips both flags, and the links then offer the opposite values.
            s.Get(N + "disk_notice_List.aspx?checkid=" + id + "&state=false");
            s.Get(N + "disk_notice_List.aspx?openid=" + id + "&openstate=true");
            list = s.Get(N + "disk_notice_List.aspx?n_title=" + t + "a2");
            Assert.Contains("checkid=" + id + "&state=true", list);
            Assert.Contains("openid=" + id + "&openstate=false", list);
            // The toggles leave the content saved by the edit unchanged.
            Assert.Equal("c2", new disk_Notice_BLL().GetModel(new Guid(id)).n_message);

            string id2 = Id(s.Get(N + "disk_notice_List.aspx?n_title=" + t + "b"), "disk_notice_Edit.aspx");
            Assert.Contains("\"state\":1", s.Get(N + "disk_notice_List.aspx?deleteid=" + id));
            // Deleting one notice leaves one of the two prefixed notices.
            Assert.Contains("共1条记录", s.Get(N + "disk_notice_List.aspx?n_title=" + t));
            Assert.Contains("\"state\":1", s.Get(N + "disk_notice_List.aspx?deleteselect=" + id2));
            Assert.Contains("共0条记录", s.Get(N + "disk_notice_List.aspx?n_title=" + t));
        }

        [Fact]
        public void UsersAddRefuseDuplicateEditToggleDelete()
        {
            Site s = Site.As(Admin);
            string user = "u" + Uniq(), set = "set" + Uniq();
            // The set created here is ticked on the edit page below.
            Assert.True(new disk_AuthoritySet_BLL().SetAuthoritySet(Authority.disk_Notice_Edit, set, ""));
            Guid id = AddUser(s, user, "p1");
            // A duplicate username is refused with "已存在", whatever the other fields hold.
            Assert.Contains("已存在", s.Postback(U + "disk_user_Insert.aspx", Form("txtname", "x", "txtuser", user, "txtpassword", "p"), "BtnSubmit"));
            Assert.Contains("共1条记录", s.Get(U + "disk_user_List.aspx?ur_user=" + user));

            string url = U + "disk_user_Edit.aspx?id=" + id, page = s.Get(url);
            Assert.Contains("value=\"" + user + "\"", page);
            // The edit renames the user to "N" + user, changes the password, ticks the set and
            // leaves out chkur_isLogin.
            Assert.Contains("保存成功", Site.Text(s.PostbackResponse(url, Tick(Form("txtname", "N" + user, "txtuser", user, "txtpassword", "p2", "txt_content", "note"), page, set), "BtnSubmit", page)));
            Assert.NotNull(new disk_user_BLL().login(user, "p2"));
            // After saving, the edit page shows the set's checkbox ticked.
            Assert.Matches("checked=\"checked\"[^<]*<label[^>]*>" + set + "<", s.Get(url));
            string list = s.Get(U + "disk_user_List.aspx?ur_name=N" + user);
            Assert.Contains("checkid=" + id + "&state=true", list); // login forbidden by the edit
            // Following the link flips the flag back, so the list then offers state=false.
            s.Get(U + "disk_user_List.aspx?checkid=" + id + "&state=true");
            Assert.Contains("checkid=" + id + "&state=false", s.Get(U + "disk_user_List.aspx?ur_user=" + user));

            Guid id2 = AddUser(s, user + "b", "p");
            Assert.Contains("\"state\":1", s.Get(U + "disk_user_List.aspx?deleteid=" + id));
            Assert.Contains("\"state\":1", s.Get(U + "disk_user_List.aspx?deleteselect=" + id2));
            Assert.Contains("共0条记录", s.Get(U + "disk_user_List.aspx?ur_name=" + user));
        }

        [Fact]
        public void ListActionsNeedTheirRights()
        {
            Site s = Site.As(Admin);
            string set = "add" + Uniq(), t = "n" + Uniq();
            // The set holds add rights for notices and users, but no right to edit, toggle or
            // delete them.
            Assert.True(new disk_AuthoritySet_BLL().SetAuthoritySet(Authority.disk_Notice_Add + "," + Authority.disk_User_ADD, set, ""));
            Site adder = Site.As(AddUser(s, "u" + Uniq(), "p", set));
            Assert.Contains("保存成功", s.Postback(N + "disk_notice_Insert.aspx", Form("txtn_title", t, "txt_content", "c", "ckn_open", "on"), "BtnSubmit"));
            Guid notice = new Guid(Id(s.Get(N + "disk_notice_List.aspx?n_title=" + t), "disk_notice_Edit.aspx")), user = AddUser(s, "u" + Uniq(), "p");
            // Responses are ignored; the refusal is checked in the database afterwards.
            foreach (string q in new[] { "checkid=" + notice + "&state=true", "openid=" + notice + "&openstate=false", "deleteid=" + notice, "deleteselect=" + notice })
                adder.Get(N + "disk_notice_List.aspx?" + q);
            foreach (string q in new[] { "checkid=" + user + "&state=false", "deleteid=" + user, "deleteselect=" + user })
                adder.Get(U + "disk_user_List.aspx?" + q);
            disk_Notice_Model n = new disk_Notice_BLL().GetModel(notice);
            // The notice stays off top and open, and the user can still log in, so every toggle
            // and delete was refused.
            Assert.Equal(new[] { false, true, true }, new[] { n.n_top, n.n_open, new disk_user_BLL().GetModel(user).ur_isLogin });
        }

        [Fact]
        public void UserAuthorityTreeShowsAndSavesOwnGrants()
        {
            Site s = Site.As(Admin);
            Guid id = AddUser(s, "u" + Uniq(), "p");
            // The child node for disk_User_ADD; its checked value shows whether the user holds
            // that right directly.
            string child = "\"id\":\"" + Authority.disk_User_ADD.ToLower() + "\",\"text\":\"添加用户\",\"attributes\":{\"type\":\"child\"},\"checked\":";
            Assert.Contains(child + "false", s.Get(U + "disk_user_Authority.aspx?setID=" + id));
            // The page for a user embeds the tree URL with setID set to that user's id.
            Assert.Contains("setID=" + id, s.Get(U + "disk_user_Authority.aspx?id=" + id));
            // list with key saves rights on the user itself, not through a permission set.
            Assert.Contains("已保存设置", s.Get(U + "disk_user_Authority.aspx?list=" + Authority.disk_User_ADD + "&key=" + id));
            Assert.Contains(child + "true", s.Get(U + "disk_user_Authority.aspx?setID=" + id));
            // The user's menu follows the grant: the insert link appears, and notice links stay
            // hidden.
            string menu = Site.As(id).Get(U + "disk_user_List.aspx");
            Assert.Contains("disk_user_Insert.aspx", menu);
            Assert.DoesNotContain("disk_notice_List.aspx", menu);
        }
    }
}

/*
 * Drives the manager pages of the running site over HTTP, mostly as the seeded admin, to check
 * listing, insert, edit, toggle and delete for terms, notices, users and permission sets, and that
 * rights reach the pages. The helpers chain together: AddSet and AddUser create rows through the
 * pages, and Row reads a new row's id back from a dataview's JSON. Each test names its rows with
 * Uniq, so runs do not collide with other data. The tests check the pages' response text only and
 * do not query the database directly.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WebDisk_BLL;
using Xunit;
using static WebDisk.Tests.Site;

namespace WebDisk.Tests
{
    /// <summary>Manager UI (1) through the running site: index, disk_main, notices, terms, users, setAS, permission sets.</summary>
    public class ManagerTests
    {
        /// <summary>
        /// Base path of the manager pages; every page URL in these tests is built on it.
        /// </summary>
        const string M = "/disk/_admin/manager/";
        /// <summary>
        /// Static, so one session carrying the seeded admin's login cookie serves all tests.
        /// </summary>
        static readonly Site Admin = Site.As(TestData.Admin);

        /// <summary>The id of the one dataview row whose field is value (filtered by that field).</summary>
        static string Row(string dataview, string field, string value)
        {
            // Asks for the first page of at most ten rows, filtered by field, with the value
            // URL-escaped.
            string json = Admin.Get(M + dataview + "?rows=10&page=1&" + field + "=" + Uri.EscapeDataString(value));
            // The id extracted below is only unambiguous if exactly one row matched, so any other
            // count fails the test here.
            Assert.Contains("\"total\":1,", json);
            // Takes the first 36-character lowercase hex-and-dash id in the JSON, which is the
            // GUID in its string form.
            return Regex.Match(json, "\"id\":\"([0-9a-f-]{36})\"").Groups[1].Value;
        }

        static string SetShow(string page, string id, string column, bool show)
        {
            // Toggles a boolean column of one row by GET and returns the raw reply, which callers
            // check for "state":1.
            return Admin.Get(M + page + "?id=" + id + "&column=" + column + "&show=" + (show ? "true" : "false"));
        }

        static string AddUser(string user, string setId)
        {
            // The insert page is fetched once and reused as the postback source, so the checkbox
            // names found below and the hidden fields come from the same render.
            string url = M + "disk_user/disk_user_insert.aspx", page = Admin.Get(url);
            Dictionary<string, string> f = Form("txtur_name", "N" + user, "txtur_user", user, "txtur_pass", "p", "chkur_isLogin", "on", "txtur_note", "");
            // The set's checkbox is named dllAuthority$N for some index N; the regex finds that
            // name from the value attribute. With a null setId no set is ticked.
            if (setId != null) f[Regex.Match(page, "name=\"(dllAuthority\\$\\d+)\" value=\"" + setId + "\"").Groups[1].Value] = setId;
            // The insert page reports success with a script that reloads the opener's last page.
            Assert.Contains("window.opener.reload('last')", Site.Text(Admin.PostbackResponse(url, f, "btnClose", page)));
            return Row("disk_user/disk_user_dataview.aspx", "ur_user", user);
        }

        static string AddSet(string name, string clist)
        {
            // The tree page saves a set from a GET carrying the comma-separated authority list,
            // name and note, and answers with its saved message.
            Assert.Contains("已保存权限集", Admin.Get(M + "disk_AuthoritySet/disk_AuthorityTree.aspx?clist=" + clist + "&name=" + name + "&note=n"));
            return Row("disk_AuthoritySet/disk_AuthoritySet_dataview.aspx", "as_name", name);
        }

        [Fact]
        public void IndexAndMainPage()
        {
            string index = Admin.Get(M + "index/index.aspx");
            // Each manager section must appear on the index as a relative ../disk_X.aspx link.
            foreach (string p in new[] { "main", "ResourceFile", "Catalog", "ResourceComment", "ResourceScore", "Notice", "Term", "user", "AuthoritySet" })
                Assert.Contains("href=\"../disk_" + p + ".aspx\"", index);
            // When getCurrentTerm returns null, the expected term id is the empty string.
            string main = Admin.Get(M + "disk_main.aspx"), current = new disk_Term_BLL().getCurrentTerm()?.t_id.ToString() ?? "";
            // The grid's page size is rendered from config entry 3, so the page must echo that
            // stored value.
            Assert.Contains("pageSize: " + new disk_Config_BLL().GetModel(3).c_value + ",", main);
            Assert.Contains("df_term: '" + current + "'", main);
            Assert.Contains("<option value=\"\">全部学期</option>", main);
            // A session without the login cookie gets the login page's path back instead of the
            // list. Redirects are not followed, so the body is checked as is.
            Assert.Contains("/disk/login/disk_SysLogin.aspx", new Site().Get(M + "disk_user.aspx"));
        }

        [Fact]
        public void TermsAddEditSetCurrentDelete()
        {
            // Both terms share this unique prefix, so filtering by the prefix alone finds both of
            // them and nothing else.
            string t = "t" + Uniq();
            foreach (string n in new[] { t + "a", t + "b" })
                Assert.Contains("window.opener.reload('last')", Admin.Postback(M + "disk_Term/disk_Term_Insert.aspx", Form("txtt_name", n), "btnSubmit"));
            string a = Row("disk_Term/disk_Term_dataview.aspx", "t_name", t + "a"), b = Row("disk_Term/disk_Term_dataview.aspx", "t_name", t + "b");
            Assert.Contains("window.opener.reload()", Admin.Postback(M + "disk_Term/disk_Term_Edit.aspx?id=" + a, Form("txtt_name", t + "c"), "btnSubmit"));
            // Renaming keeps the row's id.
            Assert.Equal(a, Row("disk_Term/disk_Term_dataview.aspx", "t_name", t + "c"));

            Assert.Contains("\"state\":1", SetShow("disk_Term/disk_Term_SetShow.aspx", a, "t_current", true));
            // Setting b current after a must clear a. Row's total check below proves it, because a
            // second current term anywhere would make the total 2.
            Assert.Contains("\"state\":1", SetShow("disk_Term/disk_Term_SetShow.aspx", b, "t_current", true));
            Assert.Equal(b, Row("disk_Term/disk_Term_dataview.aspx", "t_current", "true"));  // the only current term
            // The main page preselects the current term in its term dropdown.
            Assert.Contains("selected=\"selected\">" + t + "b<", Admin.Get(M + "disk_main.aspx"));
            // The prefix filter matches both rows; with one row per page, page 2 holds b.
            Assert.Contains("\"total\":2,\"rows\":[{\"id\":\"" + b + "\"", Admin.Get(M + "disk_Term/disk_Term_dataview.aspx?rows=1&page=2&t_name=" + t));  // paging

            // Delete takes a comma-separated id list and reports how many rows it removed, here 2.
            Assert.Contains("\"state\":1,\"data\":2", Admin.Get(M + "disk_Term/disk_Term_Delete.aspx?deleteList=" + a + "," + b));
            // The renamed term still carries the prefix, so a total of 0 shows that both rows are
            // gone.
            Assert.Contains("\"total\":0,", Admin.Get(M + "disk_Term/disk_Term_dataview.aspx?rows=10&page=1&t_name=" + t));
        }

        [Fact]
        public void NoticesAddEditLookToggleDelete()
        {
            string t = "n" + Uniq();
            Assert.Contains("window.opener.reload('last')", Admin.Postback(M + "disk_Notice/disk_Notice_Insert.aspx", Form("txtn_title", t, "txtn_message", "<b>m</b>"), "btnClose"));
            string id = Row("disk_Notice/disk_Notice_dataview.aspx", "n_title", t);
            // The edit ticks chkn_top and leaves n_open unticked; the dataview below shows those
            // states.
            Assert.Contains("window.opener.reload()", Admin.Postback(M + "disk_Notice/disk_Notice_Edit.aspx?id=" + id, Form("txtn_title", t + "e", "txtn_message", "<b>m2</b>", "chkn_top", "on"), "btnSubmit"));
            Assert.Contains("<b>m2</b>", Admin.Get(M + "disk_Notice/disk_Notice_Look.aspx?id=" + id));
            Assert.Contains("\"n_top\":\"True\",\"n_open\":\"False\"", Admin.Get(M + "disk_Notice/disk_Notice_dataview.aspx?rows=10&page=1&n_title=" + t + "e"));
            SetShow("disk_Notice/disk_Notice_SetShow.aspx", id, "n_top", false);
            Assert.Contains("\"state\":1", SetShow("disk_Notice/disk_Notice_SetShow.aspx", id, "n_open", true));
            Assert.Contains("\"n_top\":\"False\",\"n_open\":\"True\"", Admin.Get(M + "disk_Notice/disk_Notice_dataview.aspx?rows=10&page=1&n_title=" + t + "e"));
            Assert.Contains("\"state\":1,\"data\":1", Admin.Get(M + "disk_Notice/disk_Notice_Delete.aspx?deleteList=" + id));
            Assert.Contains("\"total\":0,", Admin.Get(M + "disk_Notice/disk_Notice_dataview.aspx?rows=10&page=1&n_title=" + t + "e"));
        }

        [Fact]
        public void UsersAddEditToggleDelete()
        {
            // The set grants only notice-add, so the new user's notice page should enable add
            // alone.
            string user = "u" + Uniq(), set = AddSet("s" + Uniq(), Authority.disk_Notice_Add);
            string id = AddUser(user, set);
            Assert.Contains("var add = true, edit = false, remove = false;", Site.As(new Guid(id)).Get(M + "disk_Notice.aspx"));
            // A second insert with the same login name is refused with the "already exists"
            // message.
            Assert.Contains("已存在", Admin.Postback(M + "disk_user/disk_user_insert.aspx", Form("txtur_name", "x", "txtur_user", user, "txtur_pass", "p"), "btnClose"));

            string url = M + "disk_user/disk_user_edit.aspx?id=" + id;
            // The edit page renders the user's set checkbox as checked.
            Assert.Matches("name=\"dllAuthority\\$\\d+\" checked=\"checked\" value=\"" + set + "\"", Admin.Get(url));
            // The posted form carries no dllAuthority field, so the user's set is left unticked.
            Assert.Contains("window.opener.reload()", Admin.Postback(url, Form("txtur_name", "E" + user, "txtur_user", user, "txtur_pass", "", "txtur_note", "x", "chkur_isLogin", "on"), "btnSubmit"));
            Assert.Contains("您没有权限使用该功能", Site.As(new Guid(id)).Get(M + "disk_Notice.aspx"));  // set unticked by the edit
            Assert.Contains("\"state\":1", SetShow("disk_user/disk_user_SetShow.aspx", id, "ur_isLogin", false));
            Assert.Contains("\"ur_name\":\"E" + user + "\",\"ur_user\":\"" + user + "\",\"ur_isLogin\":\"False\"", Admin.Get(M + "disk_user/disk_user_dataview.aspx?rows=10&page=1&ur_user=" + user));
            Assert.Contains("\"state\":1,\"data\":1", Admin.Get(M + "disk_user/disk_user_Delete.aspx?deleteList=" + id));
            Assert.Contains("\"total\":0,", Admin.Get(M + "disk_user/disk_user_dataview.aspx?rows=10&page=1&ur_user=" + user));
        }

        [Fact]
        public void SetAsSavesAndClearsUserRights()
        {
            // The user is created with no set, so any rights must come from setAS.
            string id = AddUser("u" + Uniq(), null), setAS = M + "disk_user/disk_user_setAS.aspx";
            Site user = Site.As(new Guid(id));
            Assert.Contains("您没有权限使用该功能", user.Get(M + "disk_user.aspx"));
            Assert.Contains("var id = '" + id + "'", Admin.Get(setAS + "?id=" + id));
            // Saves rights directly on the user: the list holds authority ids and key is the user
            // id.
            Assert.Contains("已保存设置", Admin.Get(setAS + "?list=" + Authority.disk_User_ADD + "," + Authority.disk_User_Edit + "&key=" + id));
            // The tree JSON lists authority ids in lowercase and marks the saved ones as checked.
            Assert.Contains("\"id\":\"" + Authority.disk_User_Edit.ToLower() + "\",\"text\":\"修改用户\",\"attributes\":{\"type\":\"child\"},\"checked\":true", Admin.Get(setAS + "?setID=" + id));
            Assert.Contains("var add = true, edit = true, remove = false;", user.Get(M + "disk_user.aspx"));
            // The older Admin area's header menu also reads these rights.
            Assert.Contains("disk_user_List.aspx", user.Get("/disk/Admin/web/index.aspx"));  // the Admin Header follows too
            Assert.Contains("已保存设置", Admin.Get(setAS + "?list=&key=" + id));  // an empty list clears them all
            Assert.Contains("您没有权限使用该功能", user.Get(M + "disk_user.aspx"));
            Assert.DoesNotContain("\"checked\":true", Admin.Get(setAS + "?setID=" + id));
            Assert.DoesNotContain("disk_user_List.aspx", user.Get("/disk/Admin/web/index.aspx"));
        }

        [Fact]
        public void PermissionSetsAddEditDelete()
        {
            // The set starts with notice-add only, so the edit below must replace that list, not
            // add to it.
            string name = "s" + Uniq(), id = AddSet(name, Authority.disk_Notice_Add), tree = M + "disk_AuthoritySet/disk_AuthorityTree_Edit.aspx";
            // Saving a new set under an existing name is refused.
            Assert.Contains("已存在", Admin.Get(M + "disk_AuthoritySet/disk_AuthorityTree.aspx?clist=" + Authority.disk_Notice_Add + "&name=" + name + "&note="));
            Assert.Contains("value=\"" + name + "\"", Admin.Get(tree + "?asid=" + id));
            // asKey selects the set to update; the list now holds edit and delete, and the name
            // gains an "e" suffix.
            Assert.Contains("已保存权限集", Admin.Get(tree + "?clist=" + Authority.disk_Notice_Edit + "," + Authority.disk_Notice_Delete + "&name=" + name + "e&note=n&asKey=" + id));
            string json = Admin.Get(tree + "?setID=" + id);
            // Notice-add is now unchecked, which proves the saved list replaced the old one.
            Assert.Contains("\"text\":\"添加公告\",\"attributes\":{\"type\":\"child\"},\"checked\":false", json);
            Assert.Contains("\"text\":\"删除公告\",\"attributes\":{\"type\":\"child\"},\"checked\":true", json);
            // The rename keeps the set's id.
            Assert.Equal(id, Row("disk_AuthoritySet/disk_AuthoritySet_dataview.aspx", "as_name", name + "e"));
            Assert.Contains("var add = true, edit = true, remove = true;", Admin.Get(M + "disk_AuthoritySet.aspx"));
            Assert.Contains("\"state\":1", Admin.Get("/disk/Admin/AuthoritySet/disk_AuthoritySet_List.aspx?deleteselect=" + id));  // the grid's remove
            // The name filter also matches the renamed set, whose name begins with name, so a
            // total of 0 proves it was deleted.
            Assert.Contains("\"total\":0,", Admin.Get(M + "disk_AuthoritySet/disk_AuthoritySet_dataview.aspx?rows=10&page=1&as_name=" + name));
        }
    }
}

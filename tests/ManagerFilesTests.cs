/*
 * Drives the manager pages as the admin and reads results from their JSON: catalogs, resource
 * files, the file detail page, and the comment and score grids. The helpers chain together.
 * NewFile makes sure a term is current, adds a catalog when none is given, uploads, and then finds
 * the new df_id by name in the file grid. Path reads a file's stored path for Download to fetch.
 * Ids are pulled out of JSON by regex, and an empty match means "not found", so facts find their
 * rows through unique names rather than by assuming an empty database.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using WebDisk_BLL;
using Xunit;
using static WebDisk.Tests.Site;

namespace WebDisk.Tests
{
    /// <summary>Manager UI (2) through the running site: catalogs, resource files, detail page, comment and score grids.</summary>
    public class ManagerFilesTests
    {
        /// <summary>
        /// M is the manager folder; C, F and T are its catalog, file and term subfolders.
        /// </summary>
        const string M = "/disk/_admin/manager/", C = M + "disk_Catalog/", F = M + "disk_ResourceFile/", T = M + "disk_Term/";
        /// <summary>
        /// One admin session per test instance, shared by every helper.
        /// </summary>
        readonly Site admin = Site.As(TestData.Admin);

        /// <summary>The current term's id; when none is set, a term is added and made current on the Term pages.</summary>
        string CurrentTerm()
        {
            // Asks the term grid for one row with t_current=true; an empty match means no term is
            // current.
            string id = Match(admin.Get(T + "disk_Term_dataview.aspx?rows=1&page=1&t_current=true"), "\"id\":\"([0-9a-f-]{36})\"");
            if (id != "") return id;
            string name = "t" + Uniq();
            // Otherwise, adds a term under a unique name, finds its id by that name, and sets
            // t_current on it through SetShow.
            admin.Postback(T + "disk_Term_Insert.aspx", Form("txtt_name", name), "btnSubmit");
            id = Match(admin.Get(T + "disk_Term_dataview.aspx?rows=1&page=1&t_name=" + name), "\"id\":\"([0-9a-f-]{36})\"");
            admin.Get(T + "disk_Term_SetShow.aspx?column=t_current&show=true&id=" + id);
            return id;
        }

        /// <summary>A catalog added on disk_Catalog_Insert.aspx under parent; its id from the tree grid's JSON.</summary>
        string AddCatalog(string name, string parent = "-1")
        {
            // The insert page must answer with the script that reloads its opener. The facts use
            // the default parent of -1 for catalogs at the top of the tree.
            Assert.Contains("window.opener.reload('last')", admin.Postback(C + "disk_Catalog_Insert.aspx?parent=" + parent,
                Form("txtdc_name", name, "txtdc_sort", "0", "chkdc_show", "on"), "btnSubmit"));
            // The new id is found in the tree JSON by its name, so names must be unique across the
            // whole tree.
            return Match(admin.Get(C + "disk_Catalog_Nav.aspx"), "\"id\":\"([0-9a-f-]{36})\",\"name\":\"" + name + "\"");
        }

        string Delete(string catalog) { return admin.Get(C + "disk_Catalog_Delete.aspx?deleteKey=" + catalog); }

        HttpResponseMessage Upload(Site s, string catalog, string name, byte[] data)
        {
            // Success is a 302 redirect; a refused upload comes back as page text.
            return s.Upload(F + "disk_ResourceFile_Insert.aspx?id=" + catalog, Form("catalog", catalog, "txtName", name, "CKEditorControl", "note"), "InputFile", "a.txt", data, "btnSubmit");
        }

        /// <summary>
        /// Returns the first page of up to 10 file-grid rows for the query, as the admin unless
        /// another Site is given.
        /// </summary>
        string Rows(string query, Site s = null) { return (s ?? admin).Get(F + "disk_ResourceFile_dataview.aspx?rows=10&page=1&" + query); }

        /// <summary>Uploads a file into catalog (a new one if null); returns its df_id.</summary>
        string NewFile(string name, string catalog = null, byte[] data = null)
        {
            // Called first because the insert page refuses uploads when no term is current.
            CurrentTerm();
            Assert.Equal(HttpStatusCode.Found, Upload(admin, catalog ?? AddCatalog("c" + Uniq()), name, data ?? new byte[10]).StatusCode);
            return Match(Rows("df_name=" + name), "\"id\":\"([0-9a-f-]{36})\"");
        }

        string Path(string id) { return Match(Rows("df_id=" + id), "\"df_path\":\"([^\"]*)\""); }

        [Fact]
        public void CatalogsAddUnderParentEditAndHide()
        {
            // b is added under a, and the tree JSON then nests b in a's children.
            string u = Uniq(), a = AddCatalog("ca" + u), b = AddCatalog("cb" + u, a);
            Assert.Contains("var add = true, edit = true, remove = true", admin.Get(M + "disk_Catalog.aspx"));
            Assert.Contains("\"name\":\"ca" + u + "\",\"children\":[{\"id\":\"" + b + "\",\"name\":\"cb" + u + "\"", admin.Get(C + "disk_Catalog_Nav.aspx"));

            string edit = C + "disk_Catalog_Edit.aspx?id=" + b;
            // Making a catalog its own parent is refused.
            Assert.Contains("父目录与当前目录相同", admin.Postback(edit, Form("txt_parent", b, "txtdc_name", "x", "txtdc_sort", "0"), "btnClose"));
            // A valid edit moves b under a, renames it to "cd" plus the suffix, and sets its sort
            // to 5.
            Assert.Contains("window.opener.reload()", admin.Postback(edit, Form("txt_parent", a, "txtdc_name", "cd" + u, "txtdc_sort", "5", "chkdc_show", "on"), "btnClose"));
            // Moving a under its own child b is refused.
            Assert.Contains("父目录不能是当前目录的子目录", admin.Postback(C + "disk_Catalog_Edit.aspx?id=" + a, Form("txt_parent", b, "txtdc_name", "ca" + u, "txtdc_sort", "0"), "btnClose"));
            Assert.Contains("\"state\":1", admin.Get(C + "disk_Catalog_SetShow.aspx?column=dc_show&show=false&id=" + b));
            // A user added through AdminUsersNoticesTests.AddUser gets the no-permission message
            // from SetShow.
            Assert.Contains("您没有权限使用该功能", Site.As(AdminUsersNoticesTests.AddUser(admin, "u" + u, "p")).Get(C + "disk_Catalog_SetShow.aspx?column=dc_show&show=true&id=" + b));
            // The tree now shows b with its new name, hidden, and with sort 5.
            Assert.Contains("\"id\":\"" + b + "\",\"name\":\"cd" + u + "\",\"dc_show\":\"False\",\"dc_sort\":\"5\"", admin.Get(C + "disk_Catalog_Nav.aspx"));
            // With hide=1, hidden catalogs are left out of the tree.
            Assert.DoesNotContain("cd" + u, admin.Get(C + "disk_Catalog_Tree.aspx?hide=1"));
        }

        [Fact]
        public void CatalogDeletedOnlyWhenEmpty()
        {
            string u = Uniq(), a = AddCatalog("ca" + u), b = AddCatalog("cb" + u, a), file = NewFile("f" + u, b);
            // A parent with a child catalog cannot be deleted, and neither can a catalog that
            // holds a file.
            Assert.Contains("包含子目录无法删除", Delete(a));
            Assert.Contains("存在资源无法删除", Delete(b));
            Assert.Contains("已删除该项", admin.Get(F + "disk_ResourceFile_Delete.aspx?deleteKey=" + file));
            // Once the file is gone, b can be deleted, and then a, the latter through deleteList.
            Assert.Contains("\"state\":1", Delete(b));
            Assert.Contains("\"state\":1", admin.Get(C + "disk_Catalog_Delete.aspx?deleteList=" + a));
            Assert.DoesNotContain(u, admin.Get(C + "disk_Catalog_Nav.aspx"));
        }

        [Fact]
        public void FileUploadsIntoCurrentTermAndCatalogAndFilters()
        {
            string u = Uniq(), term = CurrentTerm(), c = AddCatalog("c" + u), other = Guid.NewGuid().ToString();
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 2048));
            // The catalog filter takes a comma-separated list; an unknown id next to c still
            // matches c's file.
            string id = NewFile("f" + u, c, data), rows = Rows("catalog=" + other + "," + c + "&df_term=" + term);
            Assert.Contains("\"dc_name\":\"c" + u + "\"", rows);
            // 2048 bytes are shown as "2.00 KB".
            Assert.Contains("\"df_name\":\"f" + u + "\",\"df_Recommend\":\"False\",\"df_size\":\"2.00 KB\"", rows);
            Assert.Contains("\"t_name\":\"" + Match(admin.Get(T + "disk_Term_dataview.aspx?rows=1&page=1&t_id=" + term), "\"t_name\":\"([^\"]*)\"") + "\"", rows);
            Assert.Equal(data, admin.Download(Path(id)));
            // Filtering by the unknown catalog or the unknown term on its own finds nothing.
            Assert.Contains("\"total\":0", Rows("catalog=" + other + "&df_name=f" + u));
            Assert.Contains("\"total\":0", Rows("df_term=" + other + "&df_name=f" + u));
            // The current term is offered in the file page's term list.
            Assert.Contains("<option value=\"" + term + "\">", admin.Get(M + "disk_ResourceFile.aspx"));
        }

        [Fact]
        public void UploadRefusedOverTenMegabytesOrWithoutCurrentTerm()
        {
            string term = CurrentTerm();
            // 10 MB plus 512 KB is above the 10 MB limit named in the refusal.
            Assert.Contains("资源文件最大上传10M", Site.Text(Upload(admin, AddCatalog("c" + Uniq()), "b" + Uniq(), new byte[10 * 1024 * 1024 + 512 * 1024])));
            // With t_current cleared, the insert page asks for a current term. The finally block
            // restores the term, so later facts still find it.
            admin.Get(T + "disk_Term_SetShow.aspx?column=t_current&show=false&id=" + term);
            try { Assert.Contains("请先设置一个当前学期！", admin.Get(F + "disk_ResourceFile_Insert.aspx")); }
            finally { admin.Get(T + "disk_Term_SetShow.aspx?column=t_current&show=true&id=" + term); }
        }

        [Fact]
        public void FileListShowsOwnFilesOnlyWithoutAllRight()
        {
            string set = "rf" + Uniq(), user = "u" + Uniq(), c = AddCatalog("c" + Uniq()), mine = NewFile("m" + Uniq(), c);
            // Creates a set holding only the file-add right through the Add page's query string.
            Assert.Contains("已保存权限集", admin.Get("/disk/Admin/AuthoritySet/disk_Authority_Add.aspx?clist=" + Authority.disk_ResourceFile_Add + "&name=" + set + "&note="));
            string insert = "/disk/Admin/user/disk_user_Insert.aspx", page = admin.Get(insert);
            var box = Regex.Match(page, "name=\"(dllAuthority\\$\\d+)\" value=\"([^\"]*)\"[^<]*<label[^>]*>" + set + "<");   // checked boxes post their value
            admin.PostbackResponse(insert, Form("txtname", user, "txtuser", user, "txtpassword", "p", "chkur_isLogin", "on",
                box.Groups[1].Value, box.Groups[2].Value), "BtnSubmit", page);
            // The new user uploads into the same catalog and sees only its own file (total 1),
            // while the admin sees both.
            Site s = Site.As(new disk_user_BLL().login(user, "p").ur_id);
            Assert.Equal(HttpStatusCode.Found, Upload(s, c, "o" + user, new byte[5]).StatusCode);
            Assert.Contains("\"total\":1", Rows("catalog=" + c, s));
            Assert.Contains("o" + user, Rows("catalog=" + c, s));
            Assert.Contains("\"total\":2", Rows("catalog=" + c));
        }

        [Fact]
        public void FileRecommended()
        {
            string id = NewFile("f" + Uniq());
            // SetShow on df_Recommend answers state 1, and the grid then reads True.
            Assert.Contains("\"state\":1", admin.Get(F + "disk_ResourceFile_SetShow.aspx?column=df_Recommend&show=true&id=" + id));
            Assert.Contains("\"df_Recommend\":\"True\"", Rows("df_id=" + id));
        }

        [Fact]
        public void FileReplacedOnEditPage()
        {
            // old keeps the first path so the fact can check that the replaced file is gone.
            string u = Uniq(), c = AddCatalog("c" + u), id = NewFile("f" + u, c), old = Path(id);
            byte[] data = Encoding.ASCII.GetBytes("replaced");
            Assert.Contains("window.opener.reload()", Site.Text(admin.Upload(F + "disk_ResourceFile_Edit.aspx?id=" + id,
                Form("txtdf_name", "g" + u, "ddldf_dcid", c, "ddlTerm", CurrentTerm(), "txtdf_code", "k", "txtdf_note", ""), "InputFile", "b.txt", data, "btnSubmit")));
            // The 8 bytes of "replaced" are shown as "8 byte", next to the new name.
            Assert.Contains("\"df_name\":\"g" + u + "\",\"df_Recommend\":\"False\",\"df_size\":\"8 byte\"", Rows("df_id=" + id));
            Assert.Null(admin.Download(old));
            Assert.Equal(data, admin.Download(Path(id)));
        }

        [Fact]
        public void FileDeletedFileOnlyOrRecordAndFile()
        {
            string u = Uniq(), c = AddCatalog("c" + u), a = NewFile("a" + u, c), b = NewFile("b" + u, c), pa = Path(a), pb = Path(b);
            // deleteFile removes only the stored file. The record stays with an empty df_path, and
            // the detail page then offers no download link.
            Assert.Contains("已删除该项的资源文件", admin.Get(F + "disk_ResourceFile_Delete.aspx?deleteFile=" + a));
            Assert.Null(admin.Download(pa));
            Assert.Contains("\"df_path\":\"\"", Rows("df_id=" + a));
            Assert.DoesNotMatch(DownloadLink, admin.Get(F + "disk_Down.aspx?id=" + a));
            // deleteList removes both the record and its file, leaving one row in the catalog.
            Assert.Contains("\"data\":1", admin.Get(F + "disk_ResourceFile_Delete.aspx?deleteList=" + b));
            Assert.Null(admin.Download(pb));
            Assert.Contains("\"total\":1", Rows("catalog=" + c));
        }

        [Fact]
        public void DetailPageRatesAndPagesComments()
        {
            byte[] data = Encoding.ASCII.GetBytes("data");
            string name = "f" + Uniq(), url = F + "disk_Down.aspx?id=" + NewFile(name, null, data);
            // The same user posts scores of 5 and then 4, and the page must then show an average
            // of 4.0.
            admin.Postback(url, Form("hfScore", "5"), "btnSubmit");
            admin.Postback(url, Form("hfScore", "4"), "btnSubmit");
            // After eleven comments, the first page shows comment10 but not comment0; comment0
            // appears on pager page 2.
            for (int i = 0; i < 11; i++) admin.Postback(url, Form("txtPj", "comment" + i), "btnSubmit");
            string page = admin.Get(url);
            Assert.Contains(name, page);
            Assert.Matches("<input[^>]*hfAvgScore[^>]*value=\"4.0\"", page);
            Assert.Contains("comment10<", page);
            Assert.DoesNotContain("comment0<", page);
            // Page 2 is reached by a pager postback through __EVENTTARGET, with no button posted.
            page = admin.Postback(url, Form("__EVENTTARGET", "PagerButtom", "__EVENTARGUMENT", "2"), null);
            Assert.Contains("comment0<", page);
            Assert.Equal(data, admin.Download(Match(page, DownloadLink)));   // the file, still offered after a postback
        }

        [Fact]
        public void CommentAndScoreGridsListAndFilter()
        {
            string name = "f" + Uniq(), text = "c" + Uniq();
            // One post carries both a score and a comment. Each grid then lists one row for the
            // file's name, and none when also filtered by an unknown user name.
            admin.Postback(F + "disk_Down.aspx?id=" + NewFile(name), Form("hfScore", "3", "txtPj", text), "btnSubmit");
            foreach (string grid in new[] { "ResourceComment", "ResourceScore" })
            {
                Assert.Contains("disk_" + grid + "/disk_" + grid + "_dataview.aspx", admin.Get(M + "disk_" + grid + ".aspx"));
                string url = M + "disk_" + grid + "/disk_" + grid + "_dataview.aspx?rows=10&page=1&df_name=" + name;
                Assert.Contains("\"total\":1", admin.Get(url));
                Assert.Contains("\"total\":0", admin.Get(url + "&ur_name=nobody"));
            }
            Assert.Contains("\"rc_comment\":\"" + text + "\"", admin.Get(M + "disk_ResourceComment/disk_ResourceComment_dataview.aspx?rows=10&page=1&df_name=" + name));
            Assert.Contains("\"rs_score\":\"3\"", admin.Get(M + "disk_ResourceScore/disk_ResourceScore_dataview.aspx?rows=10&page=1&df_name=" + name));
        }
    }
}

/*
 * Drives the admin pages for permission sets, catalogs, resource files, scores and comments over
 * HTTP, then checks the returned HTML, folder-tree JSON and downloaded bytes. Most calls run as
 * the seeded admin; permission tests run as users made by AdminUsersNoticesTests.AddUser holding a
 * set created in the same test. AddCatalog posts the insert form and reads the new id back from
 * the folder tree. Upload posts the multipart insert form, List filters the file list by name, and
 * NewFile chains them into a fresh catalog. Each test builds its names from Uniq(), and name
 * filters such as df_name and as_name then match only that test's rows.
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
    /// <summary>Admin UI (2) through the running site: permission sets, catalogs, resource files, detail page, scores, comments.</summary>
    public class AdminCatalogFilesTests
    {
        /// <summary>
        /// A, C and F are the page folders for permission sets, catalogs and resource files. Tree
        /// returns the folder tree as JSON; with ?hide=1 it leaves out catalogs whose show flag is
        /// off.
        /// </summary>
        const string A = "/disk/Admin/AuthoritySet/", C = "/disk/Admin/Catalog/", F = "/disk/Admin/ResourceFile/",
            Tree = "/disk/_admin/manager/disk_Catalog/disk_Catalog_Tree.aspx";
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own admin Site.
        /// </summary>
        readonly Site admin = Site.As(TestData.Admin);

        /// <summary>A user added on disk_user_Insert.aspx, holding the permission set named set (if any).</summary>
        Guid AddUser(string set = null) { return AdminUsersNoticesTests.AddUser(admin, "u" + Uniq(), "p", set); }

        /// <summary>A catalog added on disk_Catalog_Insert.aspx under parent ("-1": the root); its id from the folder tree.</summary>
        string AddCatalog(string name, string parent = "-1")
        {
            // chkdc_show is ticked so the new catalog is visible and still appears in the
            // Tree?hide=1 checks. The response must contain the save-success text.
            Assert.Contains("保存成功", admin.Postback(C + "disk_Catalog_Insert.aspx?parent=" + parent,
                Form("txt_parent", parent, "txtdc_name", name, "txtdc_sort", "0", "chkdc_show", "on"), "btnSubmit"));
            // The plain Tree URL lists hidden catalogs too. The name goes into the pattern
            // unescaped, so it must hold no regex metacharacters, and it must be unique or another
            // catalog's id could match first.
            return Match(admin.Get(Tree), "\"id\":\"([0-9a-f-]{36})\",\"text\":\"" + name + "\"");
        }

        /// <summary>
        /// Returns the raw response rather than its text. Callers can then check for the 302
        /// redirect a successful insert gives, or read the error message through Site.Text.
        /// </summary>
        HttpResponseMessage Upload(Site s, string catalog, string name, string file, byte[] data)
        {
            return s.Upload(F + "disk_recourceFile_Insert.aspx", Form("catalog", catalog, "txtName", name, "CKEditorControl", "note"), "InputFile", file, data, "btnSubmit");
        }

        /// <summary>
        /// Because file names are unique, the list's record count shows whether the file exists:
        /// "共1条记录" for one record, "共0条记录" for none.
        /// </summary>
        string List(Site s, string name) { return s.Get(F + "disk_recourceFile_List.aspx?df_name=" + name); }

        /// <summary>Uploads a file into a new catalog; returns its df_id.</summary>
        string NewFile(string name)
        {
            // A successful upload answers with a redirect (Found); a refused one renders the page
            // with a message instead.
            Assert.Equal(HttpStatusCode.Found, Upload(admin, AddCatalog("c" + Uniq()), name, "a.txt", Encoding.ASCII.GetBytes("data")).StatusCode);
            // The name filter leaves one row, so the first disk_Down link carries this file's
            // df_id.
            return Match(List(admin, name), "disk_Down.aspx\\?id=([0-9a-f-]{36})");
        }

        [Fact]
        public void PermissionSetGivesItsUserExactlyThoseMenus()
        {
            // rights uses the comma-separated Authority key format that the clist parameter and
            // SetAuthoritySet both accept.
            string name = "as" + Uniq(), rights = Authority.disk_Catalog_Add + "," + Authority.disk_ResourceScore_Delete;
            // fill=1 renders the full permission tree. Keys appear there in lower case, hence
            // ToLower.
            Assert.Contains(Authority.disk_Catalog_Add.ToLower(), admin.Get(A + "disk_Authority_Add.aspx?fill=1"));
            Assert.Contains("已保存权限集", admin.Get(A + "disk_Authority_Add.aspx?clist=" + rights + "&name=" + name + "&note=n"));
            // Saving the same name a second time is refused with "已存在".
            Assert.Contains("已存在", admin.Get(A + "disk_Authority_Add.aspx?clist=" + rights + "&name=" + name + "&note=n"));
            string id = Match(admin.Get(A + "disk_AuthoritySet_List.aspx?as_name=" + name), "disk_AuthoritySet_Edit.aspx\\?asid=([0-9a-f-]{36})");
            // The edit link uses asid, but the tree data is fetched with setID. A granted right
            // shows as a child node with checked:true.
            Assert.Contains("\"id\":\"" + Authority.disk_Catalog_Add.ToLower() + "\",\"text\":\"添加目录\",\"attributes\":{\"type\":\"child\"},\"checked\":true",
                admin.Get(A + "disk_AuthoritySet_Edit.aspx?setID=" + id));

            Site user = Site.As(AddUser(name));
            // Any admin page carries the header menu. With disk_Catalog_Add and
            // disk_ResourceScore_Delete, only the catalog list and score list links appear.
            string menu = user.Get(C + "disk_Catalog_List.aspx");
            foreach (string page in new[] { "Catalog/disk_Catalog_List", "ResourceScore/disk_rescourceScore_List" })
                Assert.Contains("/disk/Admin/" + page + ".aspx", menu);
            foreach (string page in new[] { "AuthoritySet/disk_AuthoritySet_List", "user/disk_user_List", "ResourceFile/disk_recourceFile_Insert",
                "ResourceFile/disk_recourceFile_List", "ResourceComment/disk_resourceComment_List", "notice/disk_notice_List", "web/backup" })
                Assert.DoesNotContain("/disk/Admin/" + page + ".aspx", menu);

            // asKey makes this an update of the existing set, replacing its rights with
            // disk_User_ADD only. The checks below show the user's access changes on the very next
            // request.
            Assert.Contains("已保存权限集", admin.Get(A + "disk_AuthoritySet_Edit.aspx?clist=" + Authority.disk_User_ADD + "&name=" + name + "&note=&asKey=" + id));
            // Catalog access is gone, so the page answers with the no-permission text.
            Assert.Contains("您没有权限使用该功能", user.Get(C + "disk_Catalog_List.aspx"));
            Assert.Contains("/disk/Admin/user/disk_user_List.aspx", user.Get("/disk/Admin/user/disk_user_Insert.aspx"));
            // A single deleteid answers with JSON "state":1 on success.
            Assert.Contains("\"state\":1", admin.Get(A + "disk_AuthoritySet_List.aspx?deleteid=" + id));
            Assert.Contains("共0条记录", admin.Get(A + "disk_AuthoritySet_List.aspx?as_name=" + name));
        }

        [Fact]
        public void CatalogsNestRefuseDeleteWithChildrenHideAndMove()
        {
            // b is created under a, giving a two-level chain.
            string u = Uniq(), a = AddCatalog("ca" + u), b = AddCatalog("cb" + u, a);
            Assert.Contains("ca" + u + "</td>", admin.Get(C + "disk_Catalog_List.aspx"));
            // The list draws cb with two tree-indent spans, one level deeper than ca.
            Assert.Contains("<span class='tree-indent'></span><span class='tree-indent'></span>cb" + u, admin.Get(C + "disk_Catalog_List.aspx"));
            // A catalog that still has children is refused with "包含子目录", and a stays in place.
            Assert.Contains("包含子目录", admin.Get(C + "disk_Catalog_List.aspx?deleteid=" + a));

            // Setting state=false turns off b's show flag. The response is ignored; the tree
            // checks below show the effect.
            admin.Get(C + "disk_Catalog_List.aspx?id=" + b + "&state=false");
            Assert.DoesNotContain("cb" + u, admin.Get(Tree + "?hide=1"));
            // The unfiltered tree still holds the hidden b as ca's first child.
            Assert.Contains("\"text\":\"ca" + u + "\",\"children\":[{\"id\":\"" + b + "\",\"text\":\"cb" + u + "\"", admin.Get(Tree));

            // A catalog cannot be its own parent.
            Assert.Contains("父目录与当前目录相同", admin.Postback(C + "disk_Catalog_Edit.aspx?id=" + b, Form("txt_parent", b, "txtdc_name", "cb" + u, "txtdc_sort", "0"), "btnSubmit"));
            // Moving a under its own child b would make a cycle, so the edit is refused.
            Assert.Contains("父目录不能是当前目录的子目录", admin.Postback(C + "disk_Catalog_Edit.aspx?id=" + a, Form("txt_parent", b, "txtdc_name", "ca" + u, "txtdc_sort", "0"), "btnSubmit"));
            // b is renamed to cd, moved to the root and shown again. The next line finds it in the
            // ?hide=1 tree.
            Assert.Contains("保存成功", admin.Postback(C + "disk_Catalog_Edit.aspx?id=" + b, Form("txt_parent", "-1", "txtdc_name", "cd" + u, "txtdc_sort", "0", "chkdc_show", "on"), "btnSubmit"));
            Assert.Contains("\"id\":\"" + b + "\",\"text\":\"cd" + u + "\"", admin.Get(Tree + "?hide=1"));
            // Both catalogs are now childless, so deleteselect removes both and reports the count,
            // 2.
            Assert.Contains("已删除2个目录", admin.Get(C + "disk_Catalog_List.aspx?deleteselect=" + a + "," + b));
            Assert.DoesNotContain(u, admin.Get(Tree));
        }

        [Fact]
        public void FilesUploadUnderCatalogPathListDownloadReplaceDelete()
        {
            string u = Uniq(), c1 = AddCatalog("c1" + u), c2 = AddCatalog("c2" + u, c1);
            byte[] d1 = Encoding.UTF8.GetBytes("first 文件 " + u), d2 = new byte[3000], d3 = Encoding.ASCII.GetBytes("replaced");
            new Random().NextBytes(d2);
            Assert.Equal(HttpStatusCode.Found, Upload(admin, c1, "f1" + u, "a.txt", d1).StatusCode);
            Assert.Equal(HttpStatusCode.Found, Upload(admin, c2, "f2" + u, "b.pdf", d2).StatusCode);

            string l1 = List(admin, "f1" + u), l2 = List(admin, "f2" + u), id2 = Match(l2, "disk_Down.aspx\\?id=([0-9a-f-]{36})");
            Assert.Contains("<td>" + d1.Length + "</td>", l1);
            // Each row shows a 32-character uppercase hex value.
            Assert.Matches("<td>[0-9A-F]{32}</td>", l2);
            // Stored paths mirror the catalog chain under /disk/uploads, c1…/c2… for the nested
            // catalog. The stored name keeps the upload's base name, adds an underscore and a
            // suffix, and keeps the extension.
            string p1 = Match(l1, "href=\"(/disk/uploads/c1" + u + "/a_[^\"]+\\.txt)\""), p2 = Match(l2, "href=\"(/disk/uploads/c1" + u + "/c2" + u + "/b_[^\"]+\\.pdf)\"");
            Assert.Equal(d1, admin.Download(p1));
            Assert.Equal(d2, admin.Download(p2));
            // A catalog that holds files cannot be deleted ("存在资源"), even though it has no
            // children.
            Assert.Contains("存在资源", admin.Get(C + "disk_Catalog_List.aspx?deleteid=" + c2));

            // The edit page takes a new file in the same multipart post, along with the name,
            // catalog and code fields.
            Assert.Contains("保存成功", Site.Text(admin.Upload(F + "disk_recourceFile_Edit.aspx?id=" + id2,
                Form("txtdf_name", "f2" + u, "ddldf_dcid", c2, "txtdf_code", "code" + u, "txtdf_note", ""), "InputFile", "c.txt", d3, "btnSubmit")));
            l2 = List(admin, "f2" + u);
            // The replacement is stored as c_….txt in the same catalog folder, so its extension
            // can change from the original's.
            string p3 = Match(l2, "href=\"(/disk/uploads/c1" + u + "/c2" + u + "/c_[^\"]+\\.txt)\"");
            Assert.Contains("<td>code" + u + "</td>", l2);
            // The replaced file is no longer served; Download gives null for it here.
            Assert.Null(admin.Download(p2));
            Assert.Equal(d3, admin.Download(p3));

            // deleteFile removes only the stored file. The record stays, as the next three lines
            // show: the file is gone, the detail page has no download link, and the list still
            // counts one record.
            Assert.Contains("已删除该项的资源文件", admin.Get(F + "disk_recourceFile_List.aspx?deleteFile=" + id2));
            Assert.Null(admin.Download(p3));
            Assert.DoesNotMatch(DownloadLink, admin.Get(F + "disk_Down.aspx?id=" + id2));
            Assert.Contains("共1条记录", List(admin, "f2" + u));
            // deleteid removes the record together with its stored file.
            Assert.Contains("已删除该项", admin.Get(F + "disk_recourceFile_List.aspx?deleteid=" + Match(l1, "disk_Down.aspx\\?id=([0-9a-f-]{36})")));
            Assert.Null(admin.Download(p1));
            Assert.Contains("共0条记录", List(admin, "f1" + u));
        }

        [Fact]
        public void UploadRefusesTooLargeOrDisallowedFile()
        {
            string c = AddCatalog("c" + Uniq()), name = "f" + Uniq();
            // 10 × 1024 × 1024 + 200 × 1024 = 10,690,560 bytes, just over the 10M limit named in
            // the message.
            Assert.Contains("资源文件最大上传10M", Site.Text(Upload(admin, c, name, "big.txt", new byte[10 * 1024 * 1024 + 200 * 1024])));
            // The .exe extension is refused before anything is saved.
            Assert.Contains("不是系统允许的上传扩展名", Site.Text(Upload(admin, c, name, "x.exe", new byte[10])));
            // "-1" stands for the root, which is not an upload target, so the page asks for a
            // catalog.
            Assert.Contains("请选择上传目录", Site.Text(Upload(admin, "-1", name, "a.txt", new byte[10])));
            // None of the three refused uploads left a record.
            Assert.Contains("共0条记录", List(admin, name));
        }

        [Fact]
        public void FileListShowsOwnFilesOnlyWithoutAllRight()
        {
            string set = "rf" + Uniq(), mine = "m" + Uniq(), other = "o" + Uniq();
            // The set grants only disk_ResourceFile_Add, without the right to see every user's
            // files.
            Assert.Contains("已保存权限集", admin.Get(A + "disk_Authority_Add.aspx?clist=" + Authority.disk_ResourceFile_Add + "&name=" + set + "&note="));
            Site user = Site.As(AddUser(set));
            string c = AddCatalog("c" + Uniq());
            Assert.Equal(HttpStatusCode.Found, Upload(user, c, mine, "a.txt", new byte[5]).StatusCode);
            Assert.Equal(HttpStatusCode.Found, Upload(admin, c, other, "a.txt", new byte[5]).StatusCode);
            // The user's list shows only files they uploaded; the admin's file with the same
            // catalog is filtered out, while the admin sees both.
            Assert.Contains("共1条记录", List(user, mine));
            Assert.Contains("共0条记录", List(user, other));
            Assert.Contains("共1条记录", List(admin, mine));
        }

        [Fact]
        public void ListActionsNeedTheirRights()
        {
            // c is separate from the catalog NewFile creates, so catalog actions and file actions
            // are checked on different targets.
            string set = "add" + Uniq(), c = AddCatalog("c" + Uniq()), name = "f" + Uniq(), id = NewFile(name);
            // The set grants add rights only, with no delete or show/hide rights.
            Assert.Contains("已保存权限集", admin.Get(A + "disk_Authority_Add.aspx?clist=" + Authority.disk_Catalog_Add + "," + Authority.disk_ResourceFile_Add + "&name=" + set + "&note="));
            Site user = Site.As(AddUser(set));
            // Each response is ignored. The check after the loop confirms that c was neither
            // deleted nor hidden.
            foreach (string q in new[] { "deleteid=" + c, "deleteselect=" + c, "id=" + c + "&state=false" })
                user.Get(C + "disk_Catalog_List.aspx?" + q);
            Assert.Contains("\"id\":\"" + c + "\"", admin.Get(Tree + "?hide=1"));
            // None of the three delete forms may remove the record or the stored file.
            foreach (string q in new[] { "deleteFile=" + id, "deleteid=" + id, "deleteselect=" + id })
                user.Get(F + "disk_recourceFile_List.aspx?" + q);
            // The stored bytes still download, so even deleteFile was refused.
            Assert.Equal(Encoding.ASCII.GetBytes("data"), admin.Download(Match(List(admin, name), "href=\"(/disk/uploads/[^\"]+)\"")));
        }

        [Fact]
        public void DetailPageAveragesRatingsAndPagesComments()
        {
            string name = "f" + Uniq(), url = F + "disk_Down.aspx?id=" + NewFile(name);
            // Ratings: the admin gives 5, then 4, and another user gives 5. The average is (4 + 5)
            // / 2 = 4.5.
            admin.Postback(url, Form("hfScore", "5"), "btnSubmit");
            admin.Postback(url, Form("hfScore", "4"), "btnSubmit");   // a second rating by the same user replaces the first
            Site.As(AddUser()).Postback(url, Form("hfScore", "5"), "btnSubmit");
            // Eleven comments, one postback each, are enough to spill onto a second page.
            for (int i = 0; i < 11; i++) admin.Postback(url, Form("txtPj", "comment" + i), "btnSubmit");

            string page = admin.Get(url);
            Assert.Contains(name, page);
            Assert.Matches("<input[^>]*hfAvgScore[^>]*value=\"4.5\"", page);
            // The first page holds 10 comments, newest first, so comment10 is on it.
            Assert.Equal(10, Regex.Matches(page, "class=\"comment\"").Count);
            Assert.Contains("comment10", page);
            // There is no button here: __EVENTTARGET and __EVENTARGUMENT fire the PagerButtom
            // pager's change to page 2.
            page = admin.Postback(url, Form("__EVENTTARGET", "PagerButtom", "__EVENTARGUMENT", "2"), null);
            Assert.Equal(1, Regex.Matches(page, "class=\"comment\"").Count);
            // The oldest comment, comment0, is alone on page 2.
            Assert.Contains("comment0<", page);
            Assert.Equal(Encoding.ASCII.GetBytes("data"), admin.Download(Match(page, DownloadLink)));   // the file, still offered after a postback
        }

        [Fact]
        public void ScoresAndCommentsListFilterDelete()
        {
            string name = "f" + Uniq(), url = F + "disk_Down.aspx?id=" + NewFile(name), text = "c" + Uniq();
            // One postback stores both a score and a comment.
            admin.Postback(url, Form("hfScore", "3", "txtPj", text), "btnSubmit");
            // S is the score list and M is the comment list.
            string S = "/disk/Admin/ResourceScore/disk_rescourceScore_List.aspx", M = "/disk/Admin/ResourceComment/disk_resourceComment_List.aspx";

            string scores = admin.Get(S + "?df_name=" + name);
            Assert.Contains("共1条记录", scores);
            Assert.Contains("<td>3</td>", scores);
            // ur_name narrows the df_name filter further; an unknown user gives zero rows.
            Assert.Contains("共0条记录", admin.Get(S + "?df_name=" + name + "&ur_name=nobody"));
            // The id to delete comes from the row's chk checkbox value.
            Assert.Contains("\"state\":1", admin.Get(S + "?deleteid=" + Match(scores, "name=\"chk\" value=\"([0-9a-f-]{36})\"")));
            Assert.Contains("共0条记录", admin.Get(S + "?df_name=" + name));

            string comments = admin.Get(M + "?df_name=" + name);
            Assert.Contains(text, comments);
            Assert.Contains("共0条记录", admin.Get(M + "?df_name=" + name + "&ur_name=nobody"));
            // Comments are deleted through deleteselect, with the same checkbox id.
            Assert.Contains("\"state\":1", admin.Get(M + "?deleteselect=" + Match(comments, "name=\"chk\" value=\"([0-9a-f-]{36})\"")));
            Assert.Contains("共0条记录", admin.Get(M + "?df_name=" + name));
        }
    }
}

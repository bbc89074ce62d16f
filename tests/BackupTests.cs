/*
 * Runs the backup page end to end as the admin: a backup adds one file to the databaseBak folder,
 * a restore rolls the database back to it, a download returns the file's bytes and a removal
 * deletes it from disk. Listed reads the page's file list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using WebDisk_BLL;
using WebDisk_Model;
using Xunit;

namespace WebDisk.Tests
{
    public class BackupTests
    {
        const string Url = "/disk/Admin/web/backup.aspx";
        /// <summary>
        /// The path climbs from the test binary folder to the site's backup folder, so it depends
        /// on the build output layout.
        /// </summary>
        static readonly string Dir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../web/disk/Admin/web/databaseBak"));

        static List<string> Listed(string html)
        {
            // Each option value in the page's ListBox is a backup file name.
            return Regex.Matches(html, "<option[^>]*value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        [Fact]
        public void BackupRestoreDownloadDelete()
        {
            Site site = Site.As(TestData.Admin);
            List<string> before = Listed(site.Get(Url));
            List<string> after = Listed(site.Postback(Url, new Dictionary<string, string>(), "btnBack"));
            // Single requires exactly one new file since the first listing.
            string bak = after.Except(before).Single();

            // A notice added after the backup is gone once the backup is restored.
            disk_Notice_Model n = new disk_Notice_Model { n_id = Guid.NewGuid(), n_title = "bak" + Guid.NewGuid().ToString("N").Substring(0, 8), n_message = "m", n_cdate = DateTime.Now };
            disk_Notice_BLL notices = new disk_Notice_BLL();
            Assert.True(notices.Add(n));
            site.Postback(Url, new Dictionary<string, string> { { "ListBox", bak } }, "btnhy");
            // The connection pools are cleared, so the next query opens a fresh connection after
            // the restore.
            SqlConnection.ClearAllPools();
            Assert.Null(new WebDisk_DAL.disk_Notice_DAL().GetDataItem(n.n_id));
            // The notice's id is free again, so adding it a second time succeeds.
            Assert.True(notices.Add(n));

            HttpResponseMessage down = site.PostbackResponse(Url, new Dictionary<string, string> { { "ListBox", bak } }, "btnGetBack");
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, bak)), down.Content.ReadAsByteArrayAsync().Result);

            Assert.DoesNotContain(bak, Listed(site.Postback(Url, new Dictionary<string, string> { { "ListBox", bak } }, "removeFile")));
            Assert.False(File.Exists(Path.Combine(Dir, bak)));
        }
    }
}

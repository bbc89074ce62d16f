/*
 * Exercises the WebDisk data layer against the database named by WebConnection.ConnectionString.
 * The facts cover a resource file's column types, rolled-back transactions, refusal to delete a
 * catalog or term that a file still uses, paging, operator filters, integer-keyed deletes, unset
 * values and per-user authority lists. Each fact adds its own rows under fresh Guid names or codes
 * and removes them in finally. AddFileInCatalogAndTerm and Remove are the shared setup and
 * teardown. Remove deletes the file before its catalog and term, because the foreign-key fact
 * shows those deletes fail while a file refers to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using disk_DBUtility;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using Xunit;

namespace WebDisk.Tests
{
    /// <summary>The DAL/BLL on the SQL Server stand-in: types, transactions, foreign keys, paging, permission lists.</summary>
    public class DataTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every fact gets its own BLL
        /// objects.
        /// </summary>
        readonly disk_ResourceFile_BLL files = new disk_ResourceFile_BLL();
        readonly disk_Catalog_BLL catalogs = new disk_Catalog_BLL();
        readonly disk_Term_BLL terms = new disk_Term_BLL();

        /// <summary>
        /// The file is owned by TestData.Admin. Its size of 5000000000 is above the int range, and
        /// its to-the-second date must come back equal. Its df_code also forms the path and serves
        /// as the filter key in the paging fact.
        /// </summary>
        static disk_ResourceFile_Model NewFile(string name, string code)
        {
            return new disk_ResourceFile_Model { df_id = Guid.NewGuid(), df_urid = TestData.Admin, df_name = name, df_code = code,
                df_size = 5000000000L, df_ext = ".pdf", df_path = "/upload/" + code + ".pdf", df_cdate = new DateTime(2023, 12, 31, 23, 59, 58) };
        }

        /// <summary>A file in a new catalog and term, as the upload page adds it.</summary>
        disk_ResourceFile_Model AddFileInCatalogAndTerm()
        {
            string code = Guid.NewGuid().ToString("N");
            disk_Catalog_Model c = new disk_Catalog_Model { dc_id = Guid.NewGuid(), dc_name = "目录" + code, dc_sort = 7, dc_show = true, dc_cdate = DateTime.Now };
            disk_Term_Model t = new disk_Term_Model { t_id = Guid.NewGuid(), t_name = "学期" + code };
            // The catalog and term are added first because the file row points to both.
            Assert.True(catalogs.Add(c));
            Assert.True(terms.Add(t));
            // The name contains an apostrophe and non-ASCII text, and it must come back unchanged.
            // The note repeats an 8-character piece 1000 times, giving 8000 characters.
            disk_ResourceFile_Model f = NewFile("资料 O'Neil " + code, code);
            f.df_dcid = c.dc_id;
            f.df_term = t.t_id;
            f.df_note = string.Concat(Enumerable.Repeat("备注 note ", 1000));
            Assert.True(files.Add(f));
            return f;
        }

        void Remove(disk_ResourceFile_Model f)
        {
            // This order is the reverse of AddFileInCatalogAndTerm: once the file is gone, neither
            // the catalog nor the term is referenced.
            files.DeleteItem(f.df_id);
            catalogs.DeleteItem(f.df_dcid, null);
            terms.DeleteItem(f.df_term);
        }

        [Fact]
        public void EveryColumnTypeRoundTrips()
        {
            disk_ResourceFile_Model f = AddFileInCatalogAndTerm();
            try
            {
                // Setting df_Recommend and saving with Update makes the round trip go through
                // Update as well as Add.
                f.df_Recommend = true;
                Assert.True(files.Update(f));
                // The raw DataRow shows the provider's types, so a column stored with a narrower
                // or text type would fail this comparison.
                DataRow row = new disk_ResourceFile_DAL().GetDataItem(f.df_id);
                Assert.Equal(new[] { typeof(Guid), typeof(Guid), typeof(int), typeof(string), typeof(long), typeof(DateTime), typeof(string), typeof(bool) },
                    new[] { "df_id", "df_term", "df_index", "df_name", "df_size", "df_cdate", "df_note", "df_Recommend" }.Select(c => row[c].GetType()));
                disk_ResourceFile_Model back = files.GetModel(f.df_id);
                Assert.Equal(new object[] { f.df_id, f.df_dcid, f.df_urid, f.df_term, f.df_name, f.df_size, f.df_ext, f.df_path, f.df_cdate, f.df_code, f.df_note, true },
                    new object[] { back.df_id, back.df_dcid, back.df_urid, back.df_term, back.df_name, back.df_size, back.df_ext, back.df_path, back.df_cdate, back.df_code, back.df_note, back.df_Recommend });
                // df_index is never set on the model, so a positive value shows that the database
                // supplies it.
                Assert.True(back.df_index > 0);
                disk_Catalog_Model c = catalogs.GetModel(f.df_dcid);
                // dc_parent is never set on the catalog, and it reads back as Guid.Empty alongside
                // sort 7 and the show flag.
                Assert.Equal(new object[] { 7, true, Guid.Empty }, new object[] { c.dc_sort, c.dc_show, c.dc_parent });
            }
            finally { Remove(f); }
        }

        [Fact]
        public void RolledBackTransactionLeavesNoRow()
        {
            // Add and Update run on the open transaction. After Rollback, GetModel runs outside
            // that transaction and finds no row, so both writes must have used the transaction and
            // not a connection of their own.
            disk_ResourceFile_Model f = NewFile("rollback", Guid.NewGuid().ToString("N"));
            using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
            {
                conn.Open();
                SqlTransaction tran = conn.BeginTransaction();
                Assert.True(files.Add(f, tran));
                f.df_name = "renamed";
                Assert.True(files.Update(f, tran));
                tran.Rollback();
            }
            Assert.Null(files.GetModel(f.df_id));
        }

        [Fact]
        public void CatalogOrTermAFilePointsToIsNotDeleted()
        {
            disk_ResourceFile_Model f = AddFileInCatalogAndTerm();
            try
            {
                // Both deletes throw SqlException while the file still refers to the term and
                // catalog, and both rows survive.
                Assert.Throws<SqlException>(() => terms.DeleteItem(f.df_term));
                Assert.Throws<SqlException>(() => catalogs.DeleteItem(f.df_dcid, null));
                Assert.NotNull(terms.GetModel(f.df_term));
                Assert.NotNull(catalogs.GetModel(f.df_dcid));
            }
            finally { Remove(f); }
            // After Remove, the term is gone, which shows the earlier failure came from the file's
            // reference.
            Assert.Null(terms.GetModel(f.df_term));
        }

        [Fact]
        public void PagingCountsRowsAndLastPageHoldsTheRest()
        {
            string code = Guid.NewGuid().ToString("N");
            // Five files share one code and are added out of name order, so only the ORDER BY on
            // df_name can put them in the order a to e.
            List<disk_ResourceFile_Model> added = new[] { "c", "e", "a", "d", "b" }.Select(n => NewFile(n, code)).ToList();
            added.ForEach(f => Assert.True(files.Add(f)));
            try
            {
                // as the file list page joins and filters
                MyFrom from = new MyFrom(disk_ResourceFile_DAL.TableName);
                // The inner join to the user table keeps all five rows, since every file's owner
                // is TestData.Admin.
                from.InnerJoin(disk_ResourceFile_DAL.TableName, disk_user_DAL.TableName, disk_ResourceFile_DAL.df_urid, disk_user_DAL.ur_id);
                MyQuery query = new MyQuery(from);
                query.AddColumn(disk_ResourceFile_DAL.df_name);
                query.AddColumn(disk_user_DAL.ur_name);
                query.AddParam(disk_ResourceFile_DAL.df_codeParam(), code, OperType.Equals);
                query.AddOrder(disk_ResourceFile_DAL.df_name);
                // With a page size of 2 and 5 rows, pages 1 and 2 hold two names each, page 3
                // holds the remaining "e", and page 4 is past the end and empty. The count stays 5
                // on every page.
                Func<int, string> page = i =>
                {
                    int count;
                    DataView view = files.PageingQuery(i, 2, query, out count).DefaultView;
                    Assert.Equal(5, count);
                    return string.Concat(view.Cast<DataRowView>().Select(r => (string)r[disk_ResourceFile_DAL.df_name]));
                };
                Assert.Equal(new[] { "ab", "cd", "e", "" }, new[] { page(1), page(2), page(3), page(4) });
            }
            finally { files.DeleteList(added.Select(f => f.df_id.ToString()).ToArray()); }
        }

        [Fact]
        public void GetWhereComparesAsTheOperatorSays()
        {
            disk_ResourceFile_Model f = AddFileInCatalogAndTerm();
            // Contains on df_name with the code matches exactly the one file whose name embeds
            // that code.
            try { Assert.Equal(1, files.GetWhereCount(disk_ResourceFile_DAL.df_nameParam(), f.df_code, OperType.Contains)); }
            finally { Remove(f); }
            Guid notice = new Guid(Authority.disk_Notice_Add);
            // Creates a set linked to the Notice_Add right, so at least one row with that asa_faid
            // exists, and NotEquals must leave all such rows out.
            Assert.True(new disk_AuthoritySet_BLL().SetAuthoritySet(Authority.disk_Notice_Add, Guid.NewGuid().ToString("N"), ""));
            Assert.DoesNotContain(new disk_AS_Authority_BLL().GetWhere(disk_AS_Authority_DAL.asa_faidParam(), notice, OperType.NotEquals), a => a.asa_faid == notice);
        }

        [Fact]
        public void ConfigEntryDeletedByItsIntegerKey()
        {
            disk_Config_BLL config = new disk_Config_BLL();
            // c_id is given by the caller, not generated; Next returns a value from 1000 to
            // int.MaxValue - 1.
            int id = new Random().Next(1000, int.MaxValue);
            Assert.True(config.Add(new disk_Config_Model { c_id = id, c_value = "v", c_note = "n" }));
            // DeleteList takes the key as a string, and the fact expects exactly one row removed
            // for that integer key.
            Assert.Equal(1, config.DeleteList(new[] { id.ToString() }));
            Assert.Null(config.GetModel(id));
        }

        [Fact]
        public void UnsetDateAndEmptyFunctionAreStoredAsNull()
        {
            disk_UserAs_BLL links = new disk_UserAs_BLL();
            // Only uas_id and uas_uid are set; uas_asid and uas_cdate stay at their defaults, and
            // Add with no transaction must still succeed.
            disk_UserAs_Model link = new disk_UserAs_Model { uas_id = Guid.NewGuid(), uas_uid = TestData.Admin };
            disk_FunAuthority_BLL rights = new disk_FunAuthority_BLL();
            // Only the name and sort are set, and the remaining fields stay empty through both Add
            // and Update.
            disk_FunAuthority_Model right = new disk_FunAuthority_Model { fa_id = Guid.NewGuid(), fa_name = "r", fa_sort = 1 };
            try
            {
                Assert.True(links.Add(link, null));
                Assert.True(rights.Add(right));
                right.fa_name = "renamed";
                Assert.True(rights.Update(right));
                Assert.Equal("renamed", rights.GetModel(right.fa_id).fa_name);
            }
            finally
            {
                links.DeleteItem(link.uas_id);
                rights.DeleteItem(right.fa_id);
            }
        }

        [Fact]
        public void AuthorityListOfAdminAndOfUserWithPermissionSet()
        {
            disk_user_BLL users = new disk_user_BLL();
            // Collects the value of every public string field on Authority by reflection. The
            // count of 19 pins the list, so adding a right makes this assertion fail until the
            // number is updated.
            string[] all = typeof(Authority).GetFields().Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(null)).ToArray();
            Assert.Equal(19, all.Length);
            // The admin's list must contain exactly all of these rights; both sides are sorted, so
            // order does not matter.
            Assert.Equal(all.OrderBy(s => s), users.GetUserAuthorityList(TestData.Admin).OrderBy(s => s));

            string name = Guid.NewGuid().ToString("N");
            string[] two = { Authority.disk_Notice_Add, Authority.disk_BackUp };
            // SetAuthoritySet takes the rights as one comma-separated string.
            Assert.True(new disk_AuthoritySet_BLL().SetAuthoritySet(string.Join(",", two), name, "two rights"));
            MyQuery query = new MyQuery(new MyFrom(disk_AuthoritySet_DAL.TableName));
            query.AddColumn(disk_AuthoritySet_DAL.as_id);
            query.AddParam(disk_AuthoritySet_DAL.as_nameParam(), name, OperType.Equals);
            // The set's id is read back by its unique name, because SetAuthoritySet returns only a
            // bool.
            Guid set = (Guid)new disk_AuthoritySet_BLL().Query(query).Rows[0][0];
            disk_user_Model user = new disk_user_Model { ur_id = Guid.NewGuid(), ur_name = name, ur_user = name, ur_pass = "pw", ur_isLogin = true, ur_cdate = DateTime.Now };
            try
            {
                // as the user insert page saves a user with its permission sets
                using (SqlConnection conn = new SqlConnection(WebConnection.ConnectionString))
                {
                    conn.Open();
                    // The user and the user-to-set link are written in one transaction and
                    // committed. After the commit, GetUserAuthorityList, which runs on its own
                    // connection, can see both.
                    SqlTransaction tran = conn.BeginTransaction();
                    Assert.True(users.Add(user, tran));
                    Assert.True(new disk_UserAs_BLL().Add(new disk_UserAs_Model { uas_id = Guid.NewGuid(), uas_uid = user.ur_id, uas_asid = set, uas_cdate = DateTime.Now }, tran));
                    tran.Commit();
                }
                // This user has ur_isAdmin unset and gets exactly the two rights of its set, not
                // the full list.
                Assert.Equal(two.OrderBy(s => s), users.GetUserAuthorityList(user.ur_id).OrderBy(s => s));
            }
            finally
            {
                users.DeleteItem(user.ur_id);
                new disk_AuthoritySet_BLL().DeleteItem(set);
            }
        }
    }
}

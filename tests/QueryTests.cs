/*
 * Checks how MyQuery builds the where clause, parameter list, order clauses and full SQL in
 * memory, with no database. Each test starts from the same joined query and inspects the strings
 * and SqlParameter list it produces.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using disk_DBUtility;
using Xunit;

namespace WebDisk.Tests
{
    /// <summary>The query-building rules the list pages rest on (MyQuery, no database).</summary>
    public class QueryTests
    {
        /// <summary>
        /// Gives each parameter both the @-prefixed name and the bare column as SourceColumn.
        /// </summary>
        static SqlParameter Param(string column, SqlDbType type)
        {
            return new SqlParameter("@" + column, type) { SourceColumn = column };
        }

        static MyQuery FileQuery()
        {
            MyFrom from = new MyFrom("disk_ResourceFile");
            from.InnerJoin("disk_ResourceFile", "disk_user", "df_urid", "ur_id");
            MyQuery query = new MyQuery(from);
            query.AddColumn("df_id");
            query.AddColumn("ur_name");
            return query;
        }

        [Fact]
        public void WhereEqualsContainsAndRawCondition()
        {
            MyQuery query = FileQuery();
            Guid user = Guid.NewGuid();
            query.AddParam(Param("df_urid", SqlDbType.UniqueIdentifier), user);
            query.AddParam(Param("ur_name", SqlDbType.NVarChar), "ab", OperType.Contains);
            // A raw condition is added as given and wrapped in parentheses in the where clause.
            query.AddParam("df_dcid in ('1','2')");
            Assert.Equal("df_urid = @df_urid and ur_name like @ur_name and (df_dcid in ('1','2'))", query.ToWhere());
            // Values keep the order they were added in; Contains wraps the value for LIKE, so "ab"
            // becomes "%ab%".
            Assert.Equal(new object[] { user, "%ab%" }, query.ToParameter().ConvertAll(p => p.Value).ToArray());
            Assert.Equal("select df_id,ur_name from disk_ResourceFile inner join disk_user on disk_ResourceFile.df_urid=disk_user.ur_id"
                + " where df_urid = @df_urid and ur_name like @ur_name and (df_dcid in ('1','2'))", query.ToSql());
        }

        [Fact]
        public void RepeatedPlaceholderKeepsBothConditions()
        {
            MyQuery query = FileQuery();
            query.AddParam(Param("df_urid", SqlDbType.UniqueIdentifier), Guid.NewGuid());
            query.AddParam(Param("df_urid", SqlDbType.UniqueIdentifier), Guid.NewGuid(), OperType.Equals);
            // ToWhere is called twice on purpose: the second call must return the same clause, not
            // add the conditions again.
            query.ToWhere();
            // The second use of df_urid gets a numbered placeholder, @df_urid1, so both conditions
            // and both values are kept.
            Assert.Equal("df_urid = @df_urid and df_urid = @df_urid1", query.ToWhere());
            Assert.Equal(new[] { "@df_urid", "@df_urid1" }, query.ToParameter().ConvertAll(p => p.ParameterName).ToArray());
        }

        [Fact]
        public void OrderAndReverseOrderServeSqlAndDataView()
        {
            MyQuery query = FileQuery();
            query.AddOrder("ur_name", true);
            query.AddOrder("df_id");
            query.AddOrder("ur_name", false);
            // The second ur_name order is ignored, so ur_name keeps its first direction (DESC) and
            // first position.
            Assert.Equal("ur_name DESC, df_id ASC", query.ToOrder());
            Assert.Equal("ur_name ASC, df_id DESC", query.ToReverseOrder());
            Assert.EndsWith(" order by ur_name DESC, df_id ASC", query.ToSql());
            DataTable dt = new DataTable();
            dt.Columns.Add("df_id", typeof(int));
            dt.Columns.Add("ur_name");
            dt.Rows.Add(1, "a");
            dt.Rows.Add(2, "b");
            dt.Rows.Add(3, "b");
            dt.DefaultView.Sort = query.ToOrder();
            // ur_name DESC puts the two "b" rows (2, 3) before "a" (1), and df_id ASC orders the
            // tied pair as 2 then 3.
            Assert.Equal(new object[] { 2, 3, 1 }, new object[] { dt.DefaultView[0]["df_id"], dt.DefaultView[1]["df_id"], dt.DefaultView[2]["df_id"] });
        }
    }
}

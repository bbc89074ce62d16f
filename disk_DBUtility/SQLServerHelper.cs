/*
 * Runs commands against SQL Server through one private core. The string overloads open a
 * connection for the single call, the transaction overload reuses the transaction's connection,
 * and each public method only says what to do with the prepared command. Parameters are attached
 * for the call and detached in a finally block, which lets one array serve several commands in a
 * row, as in SqlPagingHandler.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace disk_DBUtility
{
    /// <summary>
    /// SQL Server 数据访问帮助类
    /// </summary>
    public static class SQLServerHelper
    {
        /// <summary>
        /// 在连接（或事务）上执行命令。参数值为 null 时按 DBNull 传；执行后清空命令的参数集合，
        /// 调用方可以在下一次调用中再用同一批参数对象。
        /// </summary>
        private static T Execute<T>(SqlConnection conn, SqlTransaction tran, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, Func<SqlCommand, T> run)
        {
            using (SqlCommand cmd = new SqlCommand(cmdText, conn, tran))
            {
                cmd.CommandType = cmdType;
                foreach (SqlParameter parm in cmdParms)
                {
                    // The caller's parameter is changed in place and keeps DBNull afterwards.
                    // ADO.NET treats a null Value as a parameter that was not supplied.
                    if (parm.Value == null)
                    {
                        parm.Value = DBNull.Value;
                    }
                    // An SqlParameter can sit in only one command's collection at a time, and
                    // adding one that is still held elsewhere throws, hence the Clear below.
                    cmd.Parameters.Add(parm);
                }
                try
                {
                    return run(cmd);
                }
                finally
                {
                    // Also runs when run throws, so a failed call still releases the parameters.
                    cmd.Parameters.Clear();
                }
            }
        }

        private static T Execute<T>(string connectionString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, Func<SqlCommand, T> run)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // The connection is disposed as soon as run returns, so run must finish reading by
                // then. A reader could not be handed out this way.
                return Execute(conn, null, cmdType, cmdText, cmdParms, run);
            }
        }

        /// <summary>
        /// 执行命令，返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return Execute(connectionString, cmdType, cmdText, commandParameters, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// 在事务中执行命令，返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // trans.Connection is null once the transaction is committed or rolled back, so this
            // works only while the transaction is open.
            return Execute(trans.Connection, trans, cmdType, cmdText, commandParameters, cmd => cmd.ExecuteNonQuery());
        }

        /// <summary>
        /// 返回第一行第一列，没有行时为 null
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // Gives null when there are no rows and DBNull.Value when the first value is NULL.
            return Execute(connectionString, cmdType, cmdText, commandParameters, cmd => cmd.ExecuteScalar());
        }

        /// <summary>
        /// 返回查询结果集
        /// </summary>
        public static DataTable DataTable(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return Execute(connectionString, cmdType, cmdText, commandParameters, cmd =>
            {
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt;
            });
        }

        /// <summary>
        /// 返回结果集的第一行，没有行时为 null
        /// </summary>
        public static DataRow DataRow(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            DataTable dt = DataTable(connectionString, cmdType, cmdText, commandParameters);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
    }
}

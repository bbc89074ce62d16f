using System.Configuration;

namespace disk_DBUtility
{
    /// <summary>
    /// 数据库连接字符串，取自 Web.config 的 connectionStrings
    /// </summary>
    public static class WebConnection
    {
        /// <summary>
        /// 网盘数据库连接字符串（名为 disk_ConnectionString）
        /// </summary>
        public static string ConnectionString
        {
            get { return GetConnectionString("disk_ConnectionString"); }
        }

        /// <summary>
        /// 按名称获取连接字符串
        /// </summary>
        public static string GetConnectionString(string name)
        {
            return ConfigurationManager.ConnectionStrings[name].ConnectionString;
        }
    }
}

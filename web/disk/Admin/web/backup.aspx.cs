/*
 * Lists, creates, restores, deletes and downloads SQL Server backup files kept in the databaseBak
 * folder under this page. Page_Load sets dir on every request, and each handler builds its file
 * path by appending the name chosen in the list box to it. Bind refills the list box from that
 * folder and is called after each change. A backup runs on the site connection. A restore uses a
 * separate connection string, first ends every other session on the database, then restores with
 * REPLACE and clears the connection pools.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using WebDisk_Model;
using System.Data.SqlClient;
using WebDisk_DAL;
using disk_DBUtility;
using disk_Common;
using System.IO;

public partial class disk_Admin_web_backup : System.Web.UI.Page
{
    string dir = string.Empty; 
    protected void Page_Load(object sender, EventArgs e)
    {
        // This has to run before any click handler, since all of them read dir; the path ends with
        // a slash, so a file name can be appended directly.
        dir = Server.MapPath("~/disk/Admin/web/databaseBak/");
        // Binding only on the first load keeps the list from view state on postbacks, so
        // SelectedValue is still the item the user picked.
        if (!IsPostBack)
            Bind();
    }
    #region 数据备份
    private void Bind()
    {
        DirectoryInfo dirInfo = new DirectoryInfo(dir);
        // Every file in the folder is listed, whatever its extension.
        FileInfo[] fileInfo = dirInfo.GetFiles();
        ListBox.Items.Clear();
        foreach (FileInfo fi in fileInfo)
        { ListBox.Items.Add(fi.Name); }
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {


        // The name is a timestamp followed by a new Guid in parentheses, with .bak added below, so
        // two backups made in the same second still get different names.
        string databaseBakDir = string.Format("{0}{1}({2})", dir, DateTime.Now.ToString("yyyyMMddhhmmss"), Guid.NewGuid().ToString());

        // The command switches to master before backing up, and the target path is passed in as
        // the @bakFile parameter rather than joined into the SQL.
        string sql = "use master;" + "backup database jaltalor_Networkdisk to disk=@bakFile;";
        SqlConnection connection = new SqlConnection(WebConnection.ConnectionString);
        connection.Open();
        try
        {
            SqlCommand cmd = new SqlCommand(sql, connection);
            cmd.Parameters.AddWithValue("@bakFile", databaseBakDir + ".bak");
            cmd.CommandTimeout = 3600;//延长连接时间 1小时
            cmd.ExecuteNonQuery();
            MessageBox.Show(this.Page, "数据备份成功！");
            // The list is rebound only after a successful backup, so the new file shows up in it.
            Bind();
        }
        catch (Exception ex)
        {
            MessageBox.Show(this.Page, "数据备份失败！");
        }
        finally
        {
            connection.Close();
        }
    }
    #endregion
    #region 数据库还原
    protected void btnhy_Click(object sender, EventArgs e)
    {
        // SelectedValue is empty when nothing is selected, which is the case checked here.
        string databaseBakFileName = ListBox.SelectedValue;
        if (databaseBakFileName == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择还原的备份文件!");
            return;
        }
        string databaseBakDir1 = string.Format("{0}{1}", dir, databaseBakFileName);
        string sql = "restore database jaltalor_Networkdisk from disk = @bakFile WITH REPLACE ;";
        SqlConnection connection = new SqlConnection(WebConnection.GetConnectionString("disk_masterString"));
        connection.Open();
        try
        {
            // SQL Server needs exclusive access to restore over a database, so every session
            // connected to it is found here and killed first.
            SqlCommand cmd1 = new SqlCommand("SELECT spid FROM dbo.sysprocesses ,dbo.sysdatabases WHERE dbo.sysprocesses.dbid= dbo.sysdatabases.dbid AND dbo.sysdatabases.Name='jaltalor_Networkdisk'", connection);
            SqlDataReader dr = cmd1.ExecuteReader();
            List<short> sList = new List<short>();
            while (dr.Read())
                sList.Add(dr.GetInt16(0));
            dr.Close();
            for (int i = 0; i < sList.Count; i++)
            {
                cmd1 = new SqlCommand(string.Format("KILL {0}", sList[i]), connection);
                cmd1.ExecuteNonQuery();
            }
            SqlCommand cmd = new SqlCommand(sql, connection);
            cmd.Parameters.AddWithValue("@bakFile", databaseBakDir1);
            cmd.CommandTimeout = 3600;//延长连接时间 1小时
            cmd.ExecuteNonQuery();
            MessageBox.Show(this.Page, "已还原数据库！");
            // ClearAllPools drops pooled connections whose sessions were killed above, so later
            // requests open fresh ones.
            SqlConnection.ClearAllPools();
            Bind();
        }
        catch (Exception ex)
        {
            MessageBox.Show(this.Page, "数据库还原失败！");
        }
        finally
        {
            connection.Close();
        }
    }
    #endregion
    #region
    protected void removeFile_Click(object sender, System.EventArgs e)
    {
        string databaseBakFileName = ListBox.SelectedValue;
        if (databaseBakFileName == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择删除的备份文件!");
            return;
        }
        string databaseBakDir1 = string.Format(string.Format("{0}{1}", dir, databaseBakFileName));
        // File.Delete does not throw when the file is already gone; the list is then rebound from
        // the folder.
        File.Delete(databaseBakDir1);
        Bind();
    }
    #endregion
    protected void btnGetBack_Click(object sender, EventArgs e)
    {
        string databaseBakFileName = ListBox.SelectedValue;
        if (databaseBakFileName == string.Empty)
        {
            MessageBox.Show(this.Page, "请选择下载的备份文件!");
            return;
        }
        string databaseBakDir1 = string.Format(string.Format("{0}{1}", dir, databaseBakFileName));
        Response.ContentType = "application/octet-stream";
        // The attachment header makes the browser save the file under its backup name;
        // TransmitFile sends it without loading it into memory, and Response.End keeps page HTML
        // out of the download.
        Response.AddHeader("Content-Disposition", string.Format("attachment;filename={0}", Path.GetFileName(databaseBakDir1)));
        Response.TransmitFile(databaseBakDir1);
        Response.End();
    }
}

/*
 * Page_Load sets three string flags from the resource-file add, delete and edit rights that
 * disk_user_BLL reports for the current user. bindTerm renders the list of terms into a string for
 * the page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using disk_Common;

public partial class disk__admin_manager_disk_ResourceFile : System.Web.UI.Page
{
    public string id = string.Empty;
    public string add = "false";
    public string edit = "false";
    public string remove = "false";

    /// <summary>
    /// 按当前用户的权限设置添加、修改、删除按钮
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Each flag below checks its own code with Contains, so the argument order does not
        // matter.
        List<string> authority = new disk_user_BLL().IsExistAuthority(Authority.Or, false,
            Authority.disk_ResourceFile_Add, Authority.disk_ResourceFile_Delete, Authority.disk_ResourceFile_Edit);
        if (authority.Contains(Authority.disk_ResourceFile_Add)) this.add = "true";
        if (authority.Contains(Authority.disk_ResourceFile_Edit)) this.edit = "true";
        if (authority.Contains(Authority.disk_ResourceFile_Delete)) this.remove = "true";
    }

    /// <summary>
    /// Fills a new StringBuilder from every term that disk_Term_BLL.Fill returns and gives back the
    /// text. Unlike the term list on the main page, it passes only true, with no "全部学期" label or
    /// current term id.
    /// </summary>
    public string bindTerm()
    {
        StringBuilder sb = new StringBuilder();
        disk_Term_BLL tBll = new disk_Term_BLL();
        StaticOper.FillSBDWList(tBll.Fill(), sb, true);
        return sb.ToString();
    }
}

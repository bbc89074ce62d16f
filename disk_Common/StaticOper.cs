/*
 * Page helpers used across the site. They turn ~/ paths into paths under the application's virtual
 * root and write a pager bar into a Literal whose links keep the current query string. They list
 * terms from a DataTable with t_id and t_name columns, either as DropDownList items or as option
 * markup, and they make a code for an uploaded file from its size and the clock.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace disk_Common
{
    /// <summary>
    /// 页面公用操作
    /// </summary>
    public class StaticOper
    {
        /// <summary>
        /// 把 ~/ 开头的地址换成站点地址
        /// </summary>
        public static string ResolveUrl(string url)
        {
            // Example: with the application at /disk, "~/a.aspx" becomes "/disk/a.aspx". At the
            // site root, "/" trims to empty and the result is "/a.aspx".
            return url.StartsWith("~/") ? (HttpRuntime.AppDomainAppVirtualPath ?? "/").TrimEnd('/') + url.Substring(1) : url;
        }

        public static void MessagePop(Page page, string msg)
        {
            MessageBox.Show(page, msg);
        }

        /// <summary>
        /// 分页栏：首页、上一页、当前页前 before 页到后 after 页、下一页、尾页；链接保留当前查询串，只改 page=
        /// </summary>
        public static void markPageNav(Page page, Literal lit, int recordCount, int currentPage, int pageSize, int before, int after)
        {
            // Ceiling division with at least one page: 25 records at 10 per page gives (25+9)/10 =
            // 3, and 0 records still gives 1. A pageSize of 0 throws.
            int pageCount = Math.Max(1, (recordCount + pageSize - 1) / pageSize);
            NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);
            // Request.QueryString is read-only, so it is copied into a writable collection whose
            // ToString gives an encoded query string, and page is overwritten for each link.
            query.Add(HttpContext.Current.Request.QueryString);
            StringBuilder sb = new StringBuilder(string.Format("共{0}条记录 第{1}/{2}页 ", recordCount, currentPage, pageCount));
            Action<int, string> link = (p, text) =>
            {
                query["page"] = p.ToString();
                // Out-of-range pages and the current page render as plain text, so first and
                // previous are inert on page 1. The query is formatted at this moment, so each
                // link keeps its own page value.
                sb.AppendFormat(p < 1 || p > pageCount || p == currentPage ? "<span>{1}</span> " : "<a href=\"?{0}\">{1}</a> ", query, text);
            };
            link(1, "首页");
            link(currentPage - 1, "上一页");
            // Example: currentPage 5, before 2, after 3 and pageCount 6 list pages 3 to 6. The
            // window is clipped to 1..pageCount and is not widened to make up for the cut.
            for (int i = Math.Max(1, currentPage - before); i <= Math.Min(pageCount, currentPage + after); i++)
                link(i, i.ToString());
            link(currentPage + 1, "下一页");
            link(pageCount, "尾页");
            lit.Text = sb.ToString();
        }

        /// <summary>
        /// 学期下拉框（t_id, t_name），isFirst 时先加一项“请选择”
        /// </summary>
        public static void FillDwList(DataTable dt, DropDownList ddl, bool isFirst)
        {
            ddl.Items.Clear();
            if (isFirst) ddl.Items.Add(new ListItem("请选择", string.Empty));
            foreach (DataRow dr in dt.Rows)
                ddl.Items.Add(new ListItem(dr["t_name"].ToString(), dr["t_id"].ToString()));
        }

        /// <summary>
        /// 学期选项 &lt;option&gt;，写入 &lt;select&gt; 或 easyui-combobox；isFirst 时先加一项“请选择”
        /// </summary>
        public static void FillSBDWList(DataTable dt, StringBuilder sb, bool isFirst)
        {
            FillSBDWList(dt, sb, isFirst ? "请选择" : null, null);
        }

        public static void FillSBDWList(DataTable dt, StringBuilder sb, string firstText)
        {
            FillSBDWList(dt, sb, firstText, null);
        }

        /// <summary>
        /// firstText 为值为空的首项，selectedValue 为选中项的 t_id
        /// </summary>
        public static void FillSBDWList(DataTable dt, StringBuilder sb, string firstText, string selectedValue)
        {
            if (firstText != null) sb.AppendFormat("<option value=\"\">{0}</option>", HttpUtility.HtmlEncode(firstText));
            foreach (DataRow dr in dt.Rows)
                sb.AppendFormat("<option value=\"{0}\"{1}>{2}</option>", dr["t_id"],
                    string.Equals(dr["t_id"].ToString(), selectedValue, StringComparison.OrdinalIgnoreCase) ? " selected=\"selected\"" : string.Empty,
                    HttpUtility.HtmlEncode(dr["t_name"].ToString()));
        }

        /// <summary>
        /// 资源文件的编码（df_code）：文件大小与当前时间的 MD5
        /// </summary>
        public static string PCode(long size)
        {
            // Two calls with the same size in the same tick give the same code. The result is the
            // uppercase hex MD5 string.
            return FormsAuthentication.HashPasswordForStoringInConfigFile(size + "_" + DateTime.Now.Ticks, "MD5");
        }
    }
}

/*
 * Emits alert and redirect JavaScript for a page. Text and url go through JavaScriptStringEncode
 * before they enter single-quoted literals, and every method except WriterScript registers a
 * startup script through ResponseScript.
 */
using System.Web;
using System.Web.UI;

namespace disk_Common
{
    /// <summary>
    /// 页面提示与脚本
    /// </summary>
    public class MessageBox
    {
        /// <summary>
        /// 弹出提示
        /// </summary>
        public static void Show(Page page, string msg)
        {
            ResponseScript(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        }

        /// <summary>
        /// 页面加载完后弹出提示
        /// </summary>
        public static void LoadShow(Page page, string msg)
        {
            ResponseScript(page, "window.onload=function(){alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');};");
        }

        /// <summary>
        /// 弹出提示后转到 url
        /// </summary>
        public static void ShowAndRedirect(Page page, string msg, string url)
        {
            ResponseScript(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');window.location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
        }

        /// <summary>
        /// 在页面（表单末尾）运行脚本
        /// </summary>
        public static void ResponseScript(Page page, string script)
        {
            // The script is its own registration key, so an identical script added twice in one
            // request runs only once.
            page.ClientScript.RegisterStartupScript(page.GetType(), script, script, true);
        }

        /// <summary>
        /// 直接向输出写入脚本
        /// </summary>
        public static void WriterScript(Page page, string script)
        {
            // Written into the response at once, ahead of any markup rendered later, and without
            // encoding.
            page.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }
    }
}

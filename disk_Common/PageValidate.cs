/*
 * Holds the allowed upload extensions and a cleaner for free text that users type in.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace disk_Common
{
    /// <summary>
    /// 用户输入检查
    /// </summary>
    public class PageValidate
    {
        /// <summary>
        /// 允许上传的资源文件扩展名（小写，带点）
        /// </summary>
        public static List<string> allowList = new List<string> { ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".pdf", ".txt",
            ".rar", ".zip", ".7z", ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".swf", ".flv", ".mp3", ".mp4", ".wmv", ".avi" };

        /// <summary>
        /// 去掉 HTML 标签和首尾空白，截到 maxLength 个字符
        /// </summary>
        public static string InputText(string text, int maxLength)
        {
            // Anything from '<' to the next '>' is removed, so "a<b" with no closing '>' stays as
            // it is, and a null text throws. Example: "<b>hello</b> " with maxLength 3 gives
            // "hel".
            text = Regex.Replace(text, "<[^>]*>", string.Empty).Trim();
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
    }
}

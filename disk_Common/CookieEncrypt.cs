/*
 * Encrypts a value with EncryptString under passKey and maps its Base64 into cookie text, and
 * reads such a cookie back by undoing both steps in reverse order. Both directions work only
 * inside a request, through HttpContext.Current.
 */
using System.Web;

namespace disk_Common
{
    /// <summary>
    /// 加密的 cookie：值为 EncryptString.Encrypt(value, EncryptString.passKey)，其中 '+' '/' '=' 换成 '-' '_' '.'
    /// </summary>
    public class CookieEncrypt
    {
        public static void SetEncryptedCookie(string name, string value)
        {
            HttpContext.Current.Response.Cookies.Add(new HttpCookie(name, CookieValue(value)));
        }

        /// <summary>
        /// value 加密后的 cookie 值（测试也用它造登录 cookie）
        /// </summary>
        public static string CookieValue(string value)
        {
            return EncryptString.Encrypt(value, EncryptString.passKey).Replace('+', '-').Replace('/', '_').Replace('=', '.');
        }

        /// <summary>
        /// 读出 cookie 的明文；没有或无法解密时为空串
        /// </summary>
        public static string GetEncryptedCookieValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            if (cookie == null) return string.Empty;
            try
            {
                return EncryptString.Decrypt(cookie.Value.Replace('-', '+').Replace('_', '/').Replace('.', '='), EncryptString.passKey);
            }
            catch
            {
                // Undecodable Base64 or a padding failure in Decrypt lands here, so a damaged
                // cookie and a missing one both give the same empty string.
                return string.Empty;
            }
        }
    }
}

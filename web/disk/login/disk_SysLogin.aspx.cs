/*
 * Handles the login form in a fixed order. It checks the software licence through
 * RegisterClient.CheckKeyOnline, then the captcha that N93_validCode left in the session, then the
 * length of the trimmed username and password, and finally the credentials through
 * disk_user_BLL.login. Only when every step passes and the user's login flag is set does it store
 * the user id in an encrypted cookie and redirect to the admin index page. Any failure shows a
 * message and stops there.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WebDisk_BLL;
using disk_Common;
using _25175RegisterClient;
using disk_DBUtility;

public partial class disk_login_disk_SysLogin : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void btn_sumbit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // a stays true only when CheckKeyOnline returns exactly "true". Every Err code, any
        // unknown string and any exception set it false, and the login steps are skipped.
        bool a = true;       //授权验证不通过为false
        RegisterClient client = new RegisterClient();
        try
        {
            switch (client.CheckKeyOnline("A05", WebConnection.ConnectionString))
            {
                case "Err0":
                    a = false;
                    StaticOper.MessagePop(this, " 连接服务器异常！");
                    break;
                case "Err1":
                    a = false;
                    StaticOper.MessagePop(this, " 提交验证的资料不完整！");
                    break;
                case "Err2":
                    a = false;
                    // Err2 and Err6 differ from the other codes: they run a script that sends the
                    // browser to the registration page rather than only showing a popup.
                    MessageBox.WriterScript(this, " alert('本软件未授权！');location.href='../../regsiter/Register.aspx'");
                    break;
                case "Err3":
                    a = false;
                    StaticOper.MessagePop(this, " 授权检查失败！");
                    break;
                case "Err4":
                    a = false;
                    StaticOper.MessagePop(this, " 授权已到期！");
                    break;
                case "Err5":
                    a = false;
                    StaticOper.MessagePop(this, " 授权已到期！");
                    break;
                case "Err6":
                    a = false;
                    MessageBox.WriterScript(this, " alert('本软件未授权！');location.href='../../regsiter/Register.aspx'");
                    break;
                case "true":
                    a = true;
                    break;
                default:
                    a = false;
                    StaticOper.MessagePop(this, " 验证出现未知错误！");
                    break;

            }
        }
        catch (Exception)
        {
            // An exception during the licence check, for example a failed database connection, is
            // handled the same way as a refused licence.
            a = false;
            StaticOper.MessagePop(this, " 授权验证失败！请检查数据库连接是否正常");
        }
        if (a)
        {
            string code = this.txtValidCode.Text;
            object ob = Session["CheckCode"];
            // The session code is cleared before the comparison, so each captcha image serves a
            // single attempt, right or wrong. A new image must be loaded before trying again.
            Session["CheckCode"] = null;
            // ob is null when no image was requested in this session or its code was already used.
            // The comparison ignores case, so "ab3d" matches "AB3D".
            if (ob == null || code.ToLower() != ob.ToString().ToLower())
            {
                labTs.Text = "验证码输入不正确";
                return;
            }
            
            
            string pw = this.txtPassword.Text.Trim();
            string name = this.txtUsername.Text.Trim();
            // The 16-character limits apply after trimming, so leading and trailing spaces don't
            // count toward them.
            if(pw.Length > 16)
            {
                disk_Common.MessageBox.Show(Page, "密码最多可输入16位字符");
                return;
            }
            if(name.Length > 16)
            {
               MessageBox.Show(Page, "用户名最多可输入16位字符");
                return;
            }

            disk_user_BLL bll = new disk_user_BLL();
            WebDisk_Model.disk_user_Model m = bll.login(name, pw);
            if (m != null)
            {
                // A user found with matching credentials is still refused when ur_isLogin is
                // false.
                if (m.ur_isLogin)
                {
                    // The cookie is named by disk_user_BLL.Key and holds the user's Guid id.
                    CookieEncrypt.SetEncryptedCookie(disk_user_BLL.Key, m.ur_id.ToString());
                    Response.Redirect("~/disk/_admin/manager/index/index.aspx");
                }
                else
                {
                    MessageBox.Show(this.Page, "当前用户已禁止登录！");
                }
            }
            else
            {
                MessageBox.Show(this.Page, " 用户名或密码错误 登录失败！");
            }
        }
    }
}

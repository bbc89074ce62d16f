/*
 * Handles the admin login form: the click handler runs an online registration check, then a
 * one-time image code check against the session, then a credential lookup. Only a user who passes
 * all three and is allowed to log in gets an encrypted id cookie and is sent to the admin index.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

public partial class disk_Admin_AdminLogin : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// 登录操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnLogin_Click(object sender, EventArgs e)
    {
        string sRegMessage = "";
        regsiter.RegisterClient register = new regsiter.RegisterClient("A005");
        // A failed registration check shows its message and stops before any form field is read.
        if (!register.CheckKeyOnline(out sRegMessage))
        {
            disk_Common.MessageBox.Show(this, sRegMessage);
            return;
        };

        string username = this.txtUser.Text;
        string password = this.txtPass.Text;
        string checkcode = this.txtCode.Text;
        // CheckCode is stored by the ValidCode page when it draws the image and serves one attempt.
        // If it is missing, no new image was fetched in this session or the session has expired.
        if (Session["CheckCode"] != null)
        {
            string sSessionCheck = Session["CheckCode"].ToString();
            // The code is cleared before the comparison, so a wrong guess also uses it up. The
            // next submit then falls into the expired branch until a new image is loaded.
            Session["CheckCode"] = null;
            // Both sides are lowered, so the match ignores case: typed "k8mn" matches stored
            // "K8MN".
            if (sSessionCheck.ToLower().Equals(checkcode.ToLower()))
            {

                WebDisk_Model.disk_user_Model userModel = new WebDisk_BLL.disk_user_BLL().login(username, password);
                // A null model means no user matched the name and password.
                if (userModel != null)
                {
                    // Correct credentials are still refused when ur_isLogin is false.
                    if (userModel.ur_isLogin == false)
                    {
                        disk_Common.MessageBox.Show(this.Page, "当前用户已禁止登录！");
                    }
                    else
                    {
                        // The user id is stored encrypted under the cookie name disk_user_BLL.Key,
                        // the same name Exit.aspx expires to log out.
                        disk_Common.CookieEncrypt.SetEncryptedCookie(WebDisk_BLL.disk_user_BLL.Key, userModel.ur_id.ToString());
                        Response.Redirect("~/disk/Admin/web/index.aspx");
                    }
                }
                else
                {
                    disk_Common.MessageBox.Show(this.Page, " 用户名或密码错误 登录失败！");

                }
            }
            else
            {
                disk_Common.MessageBox.Show(this, "验证码错误");
            }
        }
        else
        {
            disk_Common.MessageBox.Show(this, "验证码已失效");
        }
    }
}

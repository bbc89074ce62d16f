/*
 * Registers a new user from the enrollment form. It builds a disk_user_Model with a fresh Guid id,
 * the admin flag off, login enabled and the current time. Registration is refused if the username
 * already exists. Otherwise the user is added and sent to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_Common;


public partial class disk_login_enroll : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }



    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string name = txtur_name.Text.Trim();
        string pass = txtur_pass.Text.Trim();
        string user = txtur_user.Text.Trim();
        string pass2 = txtPass2.Text.Trim();
        string tw = txttw.Text.Trim();
        string hd = txthd.Text.Trim();

        disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model = new disk_user_Model();
        model.ur_name = name;
        model.ur_user = user;
        model.ur_pass = pass;
        // tw and hd become the recovery question and answer that getPass.aspx later shows and
        // checks.
        model.ur_tip = tw;
        model.ur_Answer = hd;
        model.ur_id = System.Guid.NewGuid();
        model.ur_isAdmin = false;
        model.ur_isLogin = true;
        model.ur_cdate = System.DateTime.Now;

        // The ur_user column is checked for the entered username, and a match stops before Add is
        // called.
        if (bll.isExist(disk_user_DAL.ur_user, disk_user_DAL.ur_userParam(), model.ur_user))
        {
            MessageBox.Show(this.Page, string.Format("错误：用户名{0}已存在！", model.ur_user));
            return;
        }
        bool result = bll.Add(model);
        if (result)
        {
            // Both confirm choices lead to the login page.
            MessageBox.ResponseScript(this.Page, "if(confirm('您已注册成功！')){location.href='disk_SysLogin.aspx'}else{location.href='disk_SysLogin.aspx'}");
        }
        else
        {
            MessageBox.Show(this.Page, "注册用户失败！");            
        }
    }
}

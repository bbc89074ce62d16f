/*
 * Runs a three-step password reset across postbacks. btnOk finds the user by username and shows
 * the stored hint, btnSubmit checks the answer, and btnUpdate saves a new password. The user's id
 * is carried in ViewState, so btnSubmit and btnUpdate rely on btnOk having already run on this
 * page. Panels are hidden and shown so that one step is visible at a time.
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



public partial class disk_login_getPass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected void btnOk_Click(object sender, EventArgs e)
    {
        WebDisk_BLL.disk_user_BLL bll = new disk_user_BLL();
        string name = this.txtUserName.Text.Trim();
        disk_user_Model model =
            bll.DataRowToModel(bll.GetWhereDataRow(disk_user_DAL.ur_userParam(), name, disk_DBUtility.OperType.Equals));
        if (model == null)
        {
            MessageBox.Show(this.Page, "该用户不存在！");
            return;
        }
        // HtmlEncode makes the stored hint display as plain text rather than markup.
        this.litContent.Text = HttpUtility.HtmlEncode(model.ur_tip);
        this.namePanel.Visible = false;
        this.twPanel.Visible = true;
        // Later steps load the user again from this id instead of looking up the username a second
        // time.
        ViewState["id"] = model.ur_id;
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string Answer = txthd.Text.Trim();
        disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model=bll.GetModel(new Guid(ViewState["id"].ToString()));
        // The typed answer is encrypted with passKey and compared against the stored ur_Answer. On
        // a mismatch the panels stay as they are and no message appears.
        if(model.ur_Answer==EncryptString.Encrypt(Answer, EncryptString.passKey))
        {
            this.twPanel.Visible = false;
            this.updatePanel.Visible = true;
        }
        
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        string pass = txtur_pass.Text.Trim();
        string pass2 = txtPass2.Text.Trim();
        // The two entries are compared after trimming and must match exactly, case included.
        if (pass != pass2)
        {
            MessageBox.Show(this.Page, "两次密码输入不一致！");
            return;
        }
        WebDisk_BLL.disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model = bll.GetModel(new Guid(ViewState["id"].ToString()));
        // The new password is saved encrypted with the same passKey used for the answer check.
        model.ur_pass = EncryptString.Encrypt(pass, EncryptString.passKey);
        bool result = bll.Update(model);
        if (result)
        {           
           MessageBox.ResponseScript(this.Page, "if(confirm('已修改密码！')){location.href='disk_SysLogin.aspx'}else{location.href='disk_SysLogin.aspx'}");
        }
        else
        {
            MessageBox.Show(this.Page, "修改密码失败！");         
        }
    }
}

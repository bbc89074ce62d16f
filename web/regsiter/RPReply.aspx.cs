/*
 * Second step of password recovery: shows the security question for the account chosen in RPUser
 * and checks the typed answer. Page_Load keeps the account id in ViewState so that postbacks know
 * which account they act on. It sends the visitor back to RPUser when the id is missing or
 * unknown. A correct answer in btnSubmit_Click stores the id in Context.Items and transfers to
 * RetrievePass. btnUpdate_Click instead saves a new user name and password here, after checking
 * the answer again.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;

public partial class regsiter_RPReply : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                disk_user_BLL bll = new disk_user_BLL();
                // new Guid throws if id is not a valid GUID string.
                Guid gid = new Guid(Request["id"]);
                this.ViewState["gid"] = gid.ToString();
                disk_user_Model userModel = bll.GetModel(gid);
                // Server.Transfer ends this page's execution, so the question line below only runs
                // for an existing user.
                if (userModel == null)
                    Server.Transfer("RPUser.aspx", true);

                litOldQuestion.Text = userModel.ur_tip;
            }
            else
            {
                Server.Transfer("RPUser.aspx", true);
            }
        }
    }

    //更新的响应事件
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        disk_user_BLL bll = new disk_user_BLL();
        Guid gid = new Guid(this.ViewState["gid"].ToString());
        disk_user_Model userModel = bll.GetModel(gid);

        string answer = this.txtOldAnswer.Text;
        // The stored answer is decrypted with passKey and compared exactly, including case and
        // spaces.
        if (answer== EncryptString.Decrypt(userModel.ur_Answer, EncryptString.passKey))
        {
            // Context.Items lasts for this request only and survives Server.Transfer, so
            // RetrievePass sees the id only when it arrives through this branch.
            Context.Items["RetrievePass.id"] = userModel.ur_id.ToString();
            Server.Transfer(string.Format("RetrievePass.aspx?id={0}", userModel.ur_id), true);
        }
        else
        {
            MessageBox.Show(this, "密码提问失败！");
        }
    }

    //更新的响应事件
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        //更新操作
        int result = Save();
        if (result == 1)
        {
            MessageBox.Show(this, "保存成功！");
        }
        else if (result == 2)
        {
            MessageBox.Show(this, "错误！保存失败");
        }
    }

    /// <summary>
    /// 保存用户
    /// </summary>
    /// <returns></returns>
    private int Save()
    {
        // Save returns 1 when UpdatePass reports no error and 3 after showing a message. The
        // lengths are checked here before InputText is called with the same limits of 50 and 100.
        if (txtt_user.Text.Length > 50)
        {
            MessageBox.Show(this.Page, "用户名最多只能填写50个字符！当前" + txtt_user.Text.Length + "字符");
            return 3;
        }

        if (txtt_pass.Text.Length > 100)
        {
            MessageBox.Show(this.Page, "密码最多只能填写100个字符！当前" + txtt_pass.Text.Length + "字符");
            return 3;
        }

        DateTime cdate = System.DateTime.Now;
        string ur_user = PageValidate.InputText(txtt_user.Text, 50);
        string ur_pass = PageValidate.InputText(txtt_pass.Text, 100);

        disk_user_Model userkindmodel = new disk_user_Model();
        disk_user_BLL userkindbll = new disk_user_BLL();
        userkindmodel.ur_id = new Guid(this.ViewState["gid"].ToString());

        // The answer is checked again here because this button saves without going through
        // btnSubmit_Click.
        disk_user_Model storedModel = userkindbll.GetModel(userkindmodel.ur_id);
        if (storedModel == null
            || this.txtOldAnswer.Text != EncryptString.Decrypt(storedModel.ur_Answer, EncryptString.passKey))
        {
            MessageBox.Show(this.Page, "密码提问失败！");
            return 3;
        }

        // The model sent to UpdatePass holds only the id, user name and password, not the other
        // fields of the stored record.
        userkindmodel.ur_user = ur_user;
        userkindmodel.ur_pass = ur_pass;
        
        // An empty string from UpdatePass means success; any other text is shown to the user as
        // the error.
        string ret = userkindbll.UpdatePass(userkindmodel);
        if (ret != string.Empty)
        {
            MessageBox.Show(this.Page, ret);
            return 3;
        }
        else if (!string.IsNullOrEmpty(ret))//保存失败
        {
            return 2;
        }

        return 1;
    }
}

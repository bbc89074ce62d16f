/*
 * Last step of password recovery: lets the visitor set a new user name and password for the
 * account whose answer RPReply accepted. Page_Load continues only when the query-string id matches
 * the one RPReply put in Context.Items during the same transfer; otherwise it returns to RPUser.
 * The id is then kept in ViewState for the postback. btnUpdate_Click saves through Save and
 * transfers to RPComplete when Save returns 1.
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

public partial class regsiter_RetrievePass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                disk_user_BLL bll = new disk_user_BLL();
                Guid urid = new Guid(Request["id"]);
                string answeredId = Context.Items["RetrievePass.id"] as string;
                // A direct request with a valid id fails here, because Context.Items lacks the
                // entry outside the transfer from RPReply.
                if (answeredId == null || answeredId != urid.ToString())
                {
                    Server.Transfer("RPUser.aspx", true);
                }
                this.ViewState["id"] = urid.ToString();
            }
            else
            {
                Server.Transfer("RPUser.aspx", true);
            }
        }
    }

    //更新的响应事件
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        //更新操作
        int result = Save();
        if (result == 1)
        {
            Server.Transfer("RPComplete.aspx", true);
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

        disk_user_BLL userbll = new disk_user_BLL();
        // The stored record is loaded and only its user name and password are replaced before
        // UpdatePass, so its other fields are passed back unchanged.
        disk_user_Model usermodel = userbll.GetModel(new Guid(this.ViewState["id"].ToString()));

        usermodel.ur_id = new Guid(this.ViewState["id"].ToString());
        usermodel.ur_user = ur_user;
        usermodel.ur_pass = ur_pass;
        
        // An empty return means success. Otherwise the text is shown and 3 is returned, keeping
        // the visitor on this page.
        string ret = userbll.UpdatePass(usermodel);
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

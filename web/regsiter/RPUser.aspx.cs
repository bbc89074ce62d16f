/*
 * First step of password recovery: looks up the account by the trimmed phone number and transfers
 * to RPReply with that account's id. If no account matches, it shows a message and stays on the
 * page.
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

public  partial class RetrievePass_RPUser : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
	}

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        string ur_phone = PageValidate.InputText(txtPhone.Text.Trim(), 50);

        disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model = bll.GetPhoneModel(ur_phone);

        if (model!=null)
        {
            Server.Transfer(string.Format("RPReply.aspx?id={0}",model.ur_id),true);
        }
        else
        {
            MessageBox.Show(this, "手机号码没有对应的账号！");
        }
    }
}

/*
 * Changes the logged-in administrator's password. The old password typed in is encrypted with
 * passKey and compared with the stored value, and only on a match is the new password encrypted
 * the same way and saved; a mismatch or a failed save shows a message instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jayrock.Json;
using WebDisk_Model;
using disk_DBUtility;
using WebDisk_BLL;
using WebDisk_DAL;
using disk_Common;


public partial class disk_Admin_passEdit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #region 保存按钮事件
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // Page.IsValid reflects the form's required and compare validators, so the handler stops
        // here when they fail.
        if (!Page.IsValid) return;
        Guid ur_id = new Guid(disk_user_BLL.GetLoginID());

        // The comparison is done between encrypted values: the typed old password, trimmed and
        // encrypted, must equal the stored ur_pass exactly.
        string ur_passold = EncryptString.Encrypt(txt_oldpass.Text.Trim(), EncryptString.passKey);

        string ur_pass = txt_pass.Text.Trim();
        string ur_confirm = txt_confirm.Text.Trim();

        disk_user_BLL bll = new disk_user_BLL();
        disk_user_Model model = bll.GetModel(ur_id);
        // When no user is found for the login id, the handler returns without showing any message.
        if (model != null)
        {
            if (model.ur_pass.Equals(ur_passold))
            {
                model.ur_id = ur_id;
                // The new password is trimmed before it is encrypted, so spaces at either end are
                // not part of it.
                model.ur_pass = EncryptString.Encrypt(ur_pass, EncryptString.passKey);
                if (bll.Update(model))
                {
                    MessageBox.Show(this.Page, "保存成功");
                    return;
                }
                else
                {
                    MessageBox.Show(this.Page, "保存失败");
                    return;
                }
            }
            else
            {
                MessageBox.Show(this.Page, "原密码不一致");
                return;
            }

        }
    }
    #endregion
}

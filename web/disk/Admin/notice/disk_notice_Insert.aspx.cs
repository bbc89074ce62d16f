/*
 * Creates a new notice from the form with a fresh Guid id and the current time as its date. On
 * success it redirects to the notice list; otherwise it shows an error and stays on the form.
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


public partial class disk_Admin_notice_disk_notice_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //非法登录的退回首页
        disk_user_BLL.AdminNotLoginBack();
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        // The title goes through PageValidate.InputText with a limit of 100, while the content is
        // stored exactly as typed.
        string n_title = PageValidate.InputText(txtn_title.Text, 100);
        string n_content = txt_content.Text;
        bool n_top = ckn_top.Checked;
        bool n_open = ckn_open.Checked;
        disk_Notice_Model model = new disk_Notice_Model();
        disk_Notice_BLL bll = new disk_Notice_BLL();
        // Each submit makes a new Guid, so submitting twice adds two separate notices.
        model.n_id = Guid.NewGuid();
        model.n_title = n_title;
        model.n_message = n_content;
        model.n_top = n_top;
        model.n_open = n_open;
        model.n_cdate = DateTime.Now;
        if (bll.Add(model))
        {
            MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/notice/disk_notice_List.aspx");
        }
        else
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }
}

/*
 * Edits an existing notice. On the first load it reads the id from the request, keeps it in
 * ViewState and fills the title, content and the top and open boxes from the stored model; a
 * request without an id gets an error text and ends. On submit it loads the model again by the
 * kept id, overwrites those fields and saves, then redirects to the notice list or shows an error.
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

public partial class disk_Admin_notice_disk_notice_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ////非法登录的退回首页
        disk_user_BLL.AdminNotLoginBack();
        
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // BtnSubmit_Click reads the id back from ViewState, so it has to be stored here on
                // the first load.
                this.ViewState["key"] = Request["id"].ToString();
                disk_Notice_BLL bll = new disk_Notice_BLL();
                disk_Notice_Model model = bll.GetModel(new Guid ( this.ViewState["key"].ToString()));
                    txtn_title.Text=  model.n_title !=null  ? model.n_title.ToString() : string.Empty ;
                    txt_content.Text=  model.n_message !=null  ? model.n_message.ToString() : string.Empty ;
                    ckn_top.Checked=  model.n_top ;
                    ckn_open.Checked=  model.n_open ;
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
                return;
            }
        }
    }
    protected void BtnSubmit_Click(object sender, EventArgs e)
    {
        string n_title = PageValidate.InputText(txtn_title.Text, 100);
        string n_content = txt_content.Text;
        bool n_top = ckn_top.Checked;
        bool n_open = ckn_open.Checked;
        disk_Notice_BLL bll = new disk_Notice_BLL();
        // The model is reloaded rather than built new, so fields the form does not show keep their
        // stored values.
        disk_Notice_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        model.n_title = n_title;
        model.n_message = n_content;
        model.n_top = n_top;
        model.n_open = n_open;
        // n_cdate is set to the current time on every save, not only when the notice is created.
        model.n_cdate = DateTime.Now;
        if (bll.Update(model))
        {
            MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/notice/disk_notice_List.aspx");
        }
        else
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }
}

/*
 * Loads one catalog entry by the GUID in the id query string and shows its parent, name, sort
 * order and visibility in form fields. On submit it validates the input and rejects a parent that
 * is the entry itself or that IsUnder flags, then saves through disk_Catalog_BLL.Update. The
 * entry's key is kept in ViewState between the first request and the postback, so submit_click
 * depends on Page_Load having run once without postback. A root entry's empty parent GUID is shown
 * as the text -1 and converted back on save.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using disk_Common;
using WebDisk_Model;
using WebDisk_BLL;
using System.Data.SqlClient;
using WebDisk_DAL;
	 
public partial class disk_Admin_Catalog_disk_Catalog_Edit : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载时触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called before the IsPostBack branch, so it runs on postbacks as well as on the first
        // request.
        WebDisk_BLL.disk_user_BLL.AdminNotLoginBack();
        if (!IsPostBack) //判断页面静态变量 Page.IsPostBack    
        {
              
                if (Request["id"]!=null)
                {
                    // The key is stored in ViewState so submit_click can reload the same entry; an
                    // id that is not a GUID makes the Guid constructor on the next line throw.
                    this.ViewState["key"] = Request["id"].ToString();
                    WebDisk_BLL.disk_Catalog_BLL bll = new WebDisk_BLL.disk_Catalog_BLL();
                    WebDisk_Model.disk_Catalog_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));		
			        //Parent
			        this.txt_parent.Text=model.dc_parent!=Guid.Empty ? model.dc_parent.ToString() : "-1";
			        //dc_name
			        this.txtdc_name.Text= model.dc_name!=null ? model.dc_name.ToString():string.Empty;
			        //dc_sort
			        this.txtdc_sort.Text= model.dc_sort.ToString();
			        //dc_show
			        this.chkdc_show.Checked= model.dc_show;
			        
                }
                else
                {
                    // Without an id there is nothing to edit, so the request ends here with a
                    // plain message.
                    Response.Write("无效参数！");
                    Response.End();
                }
        }
    }
    
    /// <summary>
    /// 响应提交按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void submit_click(object sender, EventArgs e)
    {
        if (this.txtdc_name.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "目录名称最多只能填写255个字符！当前" + this.txtdc_name.Text.Length + "字符");
            return;
        }
        int sortCount = 0;
        // sortCount only serves the format check; the value is parsed again below once it is known
        // to be valid.
        if (!int.TryParse(this.txtdc_sort.Text, out sortCount))
        {
            MessageBox.Show(this.Page, "错误！目录排序无效的数值格式！");
            return;
        }

        // Maps the -1 sentinel back to Guid.Empty, so a root entry saved unchanged keeps an empty
        // parent; any other text must be a GUID.
        Guid parent = this.txt_parent.Text.ToString() == "-1" ? Guid.Empty : new Guid(this.txt_parent.Text.ToString());
        string dc_name= PageValidate.InputText(this.txtdc_name.Text, 255);
        int dc_sort = int.Parse(this.txtdc_sort.Text);
        bool dc_show= this.chkdc_show.Checked;

        
        WebDisk_BLL.disk_Catalog_BLL bll = new WebDisk_BLL.disk_Catalog_BLL();
        // The model is reloaded rather than built from scratch, so fields not on this form keep
        // their stored values.
        WebDisk_Model.disk_Catalog_Model model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));
        if (parent.CompareTo(model.dc_id) == 0)
        {
            MessageBox.Show(this.Page, "错误！父目录与当前目录相同！");
            return;
        }
        // Rejects any parent that IsUnder(parent, current id) flags, which the message reports as
        // a subdirectory of the current entry.
        if (bll.IsUnder(parent, model.dc_id))
        {
            MessageBox.Show(this.Page, "错误！父目录不能是当前目录的子目录！");
            return;
        }
		model.dc_parent= parent;
		 
		model.dc_name= dc_name;
		 
		model.dc_sort= dc_sort;
		 
		model.dc_show= dc_show;
		 
		// dc_cdate is overwritten with the current time on every edit.
		model.dc_cdate= DateTime.Now;
		 
       if(bll.Update(model))
        {
            MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/Catalog/disk_Catalog_List.aspx");                    
        }
        else
        {
            MessageBox.Show(this, "错误！保存失败");    
        }
    }   
}

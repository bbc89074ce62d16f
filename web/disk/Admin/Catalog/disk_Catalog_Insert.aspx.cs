/*
 * Creates a new catalog entry. Page_Load prefills the parent field from the parent query string,
 * or with -1 for a top-level entry. submit_click calls Save, which validates the form, builds a
 * model with a fresh GUID and passes it to disk_Catalog_BLL.Add. Save returns 1 on success, 2 when
 * Add fails and 3 when validation has already shown its own message.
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
	 
public partial class disk_Admin_Catalog_disk_Catalog_Insert : System.Web.UI.Page
{
    
    /// <summary>
    /// 页面加载时触发
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        WebDisk_BLL.disk_user_BLL.AdminNotLoginBack();
        if (!IsPostBack) //判断页面静态变量 Page.IsPostBack    
        {
            //Parent
            this.txt_parent.Text = "-1";
            // The parent text is taken as given here and only converted to a GUID in Save, where
            // text that is not a GUID throws.
            if (Request["parent"] != null) this.txt_parent.Text = Request["parent"].ToString();
        }
    }
    /// <summary>
    /// 响应提交按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void submit_click(object sender, EventArgs e)
    {
        int result = this.Save();
        // Result 3 has no case because Save already showed the validation error.
        switch (result)
        {
            case 1:
                MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/Catalog/disk_Catalog_List.aspx");
                break;
            case 2:
                MessageBox.Show(this, "错误！保存失败");
                break;
        }
    }

    /// <summary>
    /// 保存 成功返回1 失败返回2
    /// </summary>
    /// <returns></returns>
    private int Save()
    {
        if (this.txtdc_name.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "目录名称最多只能填写255个字符！当前" + this.txtdc_name.Text.Length + "字符");
            return 3;
        }
        int sortCount = 0;
        if (!int.TryParse(this.txtdc_sort.Text, out sortCount))
        {
            MessageBox.Show(this.Page,"错误！目录排序无效的数值格式！");
            return 3;
        }

        // The -1 sentinel becomes null here, and null becomes Guid.Empty when the model is filled.
        string parent = this.txt_parent.Text.ToString() == "-1" ? null : this.txt_parent.Text.ToString();
        string dc_name= PageValidate.InputText(this.txtdc_name.Text, 255);
        int dc_sort = int.Parse(this.txtdc_sort.Text);
        bool dc_show= this.chkdc_show.Checked;

        WebDisk_Model.disk_Catalog_Model model = new WebDisk_Model.disk_Catalog_Model();
        WebDisk_BLL.disk_Catalog_BLL bll = new WebDisk_BLL.disk_Catalog_BLL();
        // The id is generated on the page before Add is called.
        model.dc_id = Guid.NewGuid();
		 
		model.dc_parent= parent == null ? Guid.Empty:new Guid(parent);
		 
		model.dc_name= dc_name;
		 
		model.dc_sort= dc_sort;
		 
		model.dc_show= dc_show;
		 
		model.dc_cdate= DateTime.Now;
		 
       // Maps Add's boolean onto the 1/2 codes that submit_click switches on.
       return bll.Add(model)?1:2;
    }   
}

/*
 * Edits one catalog folder in a popup. The first GET loads the record named by the id query value
 * into the form and keeps that id in ViewState. The save button then reloads the record, applies
 * the form values and writes it back through disk_Catalog_BLL. A parent of "-1" in the form stands
 * for the root, which is stored as Guid.Empty. On success the popup closes and reloads its opener.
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

public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Edit : System.Web.UI.Page
{
    public string value = string.Empty;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // Keeping the id in ViewState lets btnClose_Click reload the same record on
                // postback without the query string.
                this.ViewState["key"] = Request["id"].ToString();
                disk_Catalog_BLL bll = new disk_Catalog_BLL();
                disk_Catalog_Model model = bll.GetModel(new Guid(ViewState["key"].ToString()));

                // A root folder, whose dc_parent is Guid.Empty, is shown as "-1", which is the
                // value btnClose_Click maps back to Guid.Empty.
                txt_parent.Text = model.dc_parent != Guid.Empty ? model.dc_parent.ToString() : "-1";
                txtdc_name.Text = model.dc_name != null ? model.dc_name.ToString() : string.Empty;
                txtdc_sort.Text = model.dc_sort.ToString();
                chkdc_show.Checked = model.dc_show;
            }
            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        if (txtdc_name.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "目录名称最多只能填写255个字符！当前" + txtdc_name.Text.Length + "字符");
            return;
        }
        int sortnum = 0;
        // TryParse only validates here, so the int.Parse below cannot fail once this check passes.
        if (!int.TryParse(txtdc_sort.Text, out sortnum))
        {
            MessageBox.Show(this.Page, "错误！目录排序无效的数值格式！");
            return;
        }
        // Any text other than "-1" must be a GUID, or new Guid throws.
        Guid parent = txt_parent.Text.ToString() == "-1" ? Guid.Empty : new Guid(txt_parent.Text.ToString());
        string name = PageValidate.InputText(txtdc_name.Text, 255);
        int sort = int.Parse(txtdc_sort.Text);
        bool show = chkdc_show.Checked;

        disk_Catalog_Model model;
        disk_Catalog_BLL bll = new disk_Catalog_BLL();
        // The record is reloaded so that columns not on this form keep their stored values, and
        // only the five fields below change.
        model = bll.GetModel(new Guid(this.ViewState["key"].ToString()));

        // Blocks a folder from being made its own parent or put under its own sub-folder, which
        // would make it unreachable from the root and loop the tree builders.
        if (parent.CompareTo(model.dc_id) == 0)
        {
            MessageBox.Show(this.Page, "错误！父目录与当前目录相同！");
            return;
        }
        if (bll.IsUnder(parent, model.dc_id))
        {
            MessageBox.Show(this.Page, "错误！父目录不能是当前目录的子目录！");
            return;
        }
        
        model.dc_parent = parent;
        model.dc_name = name;
        model.dc_sort = sort;
        model.dc_show = show;
        // dc_cdate is reset to the current time on every edit, not only when the folder is
        // created.
        model.dc_cdate = DateTime.Now;

        bool result = bll.Update(model);

        if (result)
        {
            // After a successful update the popup closes and tells its opener to reload.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }
}

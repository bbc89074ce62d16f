/*
 * Creates a catalog folder from a popup form. The parent comes from the parent query value on
 * first load, or defaults to "-1" for the root. Save validates the form, builds a model with a new
 * GUID and adds it through disk_Catalog_BLL. Both buttons share Save and differ only in whether
 * the popup closes after reloading its opener.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_DAL;
using WebDisk_Model;
using WebDisk_BLL;
using disk_Common;

public partial class disk__admin_manager_disk_Catalog_disk_Catalog_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // "-1" marks the root, and Save turns it into Guid.Empty.
            txt_parent.Text = "-1";
            if (Request["parent"] != null)
            {
                txt_parent.Text = Request["parent"].ToString();
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        int result = Save();

        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }

    protected void btnClose_Click(object sender, EventArgs e)
    {
        int result = Save();

        if (result == 1)
        {
            MessageBox.ResponseScript(this, "window.close();window.opener.reload('last');");
        }
        else if (result == 2)
        {
            MessageBox.Show(this.Page, "错误！保存失败");
        }
    }

    /// <summary>
    /// Returns 1 on success, 2 when Add fails and 3 when validation fails. Code 3 has already shown
    /// its own message, so callers act only on 1 and 2.
    /// </summary>
    private int Save()
    {
        if (txtdc_name.Text.Length > 255)
        {
            MessageBox.Show(this.Page, "目录名称最多只能填写255个字符！当前" + txtdc_name.Text.Length + "字符");
            return 3;
        }
        int sortnum = 0;
        if (!int.TryParse(txtdc_sort.Text, out sortnum))
        {
            MessageBox.Show(this.Page, "错误！目录排序无效的数值格式！");
            return 3;
        }

        // "-1" becomes null here and then Guid.Empty below, and any other text must parse as a
        // GUID.
        string parent = txt_parent.Text.ToString() == "-1" ? null : txt_parent.Text.ToString();
        string name = PageValidate.InputText(txtdc_name.Text, 255);
        int sort = int.Parse(txtdc_sort.Text);
        bool show = chkdc_show.Checked;

        disk_Catalog_Model model = new disk_Catalog_Model();
        disk_Catalog_BLL bll = new disk_Catalog_BLL();

        // Each call generates a fresh GUID, so pressing submit twice adds two separate folders.
        model.dc_id = Guid.NewGuid();
        model.dc_parent = parent == null ? Guid.Empty : new Guid(parent);
        model.dc_name = name;
        model.dc_sort = sort;
        model.dc_show = show;
        model.dc_cdate = DateTime.Now;

        bool result = bll.Add(model);
        if (!result)
        {
            return 2;
        }

        return 1;
    }
}

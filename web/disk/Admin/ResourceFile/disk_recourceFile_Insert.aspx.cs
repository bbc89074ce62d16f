/*
 * Creates a new resource file record for a user with the add right, with an optional uploaded
 * file. On submit it checks the catalog from the raw "catalog" request field, then the name and
 * file size. If a file is present, it checks the extension and works out the storage path with a
 * new Guid that also becomes the record id. The record is added with the current user as uploader
 * and a code derived from its size. The file is moved only after the add succeeds, and the page
 * then redirects to the list.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using WebDisk_DAL;
using disk_Common;
using WebDisk_Model;
using WebDisk_BLL;

public partial class disk_Admin_ResourceFile_disk_recourceFile_Insert : System.Web.UI.Page
{
  
    protected void Page_Load(object sender, EventArgs e)
    {
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_ResourceFile_Add);
        disk_user_BLL.AdminNotLoginBack();
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The catalog arrives as a plain request field rather than a server control; both "-1" and
        // a blank value are refused before it is parsed as a Guid.
        if (Request["catalog"].ToString() == "-1")
        {
            MessageBox.LoadShow(this, "请选择上传目录！");
            return ;
        }

        if (Request["catalog"].ToString().Trim() == string.Empty)
        {
            MessageBox.LoadShow(this, "请选择上传目录！");
            return; 
        }

        if (this.txtName.Text.Trim() == string.Empty)
        {
            MessageBox.LoadShow(this, "请填写教学资源名称！");
            return;
        }

        // ContentLength bytes are turned into megabytes rounded to one decimal, so 10.04 MB passes
        // as 10.0 and 10.2 MB is refused.
        float fileSize = (float)Math.Round(((float)(InputFile.ContentLength / 1024.0 / 1024.0)), 1);
        if (fileSize > 10)
        {
            MessageBox.LoadShow(this, "资源文件最大上传10M！");
            return;
        }

        WebDisk_BLL.disk_Catalog_BLL catalogBll = new WebDisk_BLL.disk_Catalog_BLL();
        WebDisk_BLL.disk_ResourceFile_BLL dfBll = new WebDisk_BLL.disk_ResourceFile_BLL();
        string selectedVal = Request["catalog"].ToString();
        Guid catalogId = new Guid(selectedVal);
        string dfpath = string.Empty;
        string ex = string.Empty;

        // Made before the upload step so the same value is the record key and part of the stored
        // file name.
        Guid resouceId = Guid.NewGuid();
        string folder = string.Empty;

        // Without a file, dfpath and ex stay empty and the record is saved with size 0 and no
        // path.
        if (InputFile.HasFile)
        {
            string fileName = InputFile.FileName;

            ex = Path.GetExtension(fileName).Trim().ToLower();
            if (!PageValidate.allowList.Contains(ex))
            {
                MessageBox.Show(this.Page, string.Format("[{0}]教学资源资源文件扩展名,不是系统允许的上传扩展名！", ex));
                return;
            }

            //取得文件夹路径
            string tempPath = catalogBll.GetCataLogPath(catalogId);

            string path = string.Format("{0}{1}", MapPath("~/disk/uploads"), tempPath);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            // When the whole file name is over 55 characters, the name without its extension is
            // cut to its first 50 characters.
            string fname = fileName.Length > 55 ? Path.GetFileNameWithoutExtension(fileName).Substring(0, 50) :
                               Path.GetFileNameWithoutExtension(fileName);
            folder = Path.Combine(path, string.Format("{0}_{1}{2}", fname, resouceId.ToString(), ex));
            // folder is the physical target for MoveTo, and dfpath is the site-relative URL kept
            // in the record.
            dfpath = string.Format("{0}{1}/{2}", "/disk/uploads", tempPath, string.Format("{0}_{1}{2}",
                      fname, resouceId.ToString(), ex));
           
        }

        WebDisk_Model.disk_ResourceFile_Model rf = new WebDisk_Model.disk_ResourceFile_Model();

        rf.df_id = resouceId ;
        rf.df_dcid = catalogId;
        rf.df_name = txtName.Text;
        rf.df_path = dfpath;
        rf.df_size = InputFile.ContentLength;
        rf.df_ext = ex;
        rf.df_cdate = System.DateTime.Now;
        rf.df_note = CKEditorControl.Text;
        rf.df_urid = Guid.Empty;
        // The code is derived from the byte size by StaticOper.PCode.
        rf.df_code = StaticOper.PCode(rf.df_size);

        rf.df_urid = new Guid(disk_user_BLL.getUser());
     

        // The upload is moved only when the insert succeeds, so a failed insert leaves nothing on
        // disk.
        if (dfBll.Add(rf))
        {
            if (InputFile.HasFile)
                InputFile.MoveTo(folder, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
        }
        else
        {
            MessageBox.Show(this, "保存失败");
            return;
        }

        // Reached only after a successful add.
        Response.Redirect("disk_recourceFile_List.aspx");
    }
}

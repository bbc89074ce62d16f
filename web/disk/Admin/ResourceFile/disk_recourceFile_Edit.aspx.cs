/*
 * Lets a user with the edit right change a resource file's code, note, catalog and name, and
 * optionally replace its stored file. The first GET with an id loads the record into the form and
 * keeps the id in ViewState "key"; without an id the page writes a message and ends the response.
 * On submit it checks the size and extension, works out a new storage path under /disk/uploads
 * plus the chosen catalog's path, and updates the record. The old file is deleted and the upload
 * moved into place only after the update succeeds, and the page then redirects to the list.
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

public partial class disk_Admin_ResourceFile_disk_recourceFile_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // Uses AND mode with a single right, so the edit right is the one checked.
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, Authority.disk_ResourceFile_Edit);
        disk_user_BLL.AdminNotLoginBack();

        if (!IsPostBack)
        {
            if (Request["id"] != null)
            {
                // btnSubmit_Click reloads the record from this key on the postback.
                ViewState["key"] = Request["id"].ToString ();

                WebDisk_BLL.disk_ResourceFile_BLL dal = new WebDisk_BLL.disk_ResourceFile_BLL();
                WebDisk_Model.disk_ResourceFile_Model model = dal.GetModel(new Guid(ViewState["key"].ToString()));
                txtdf_code.Text = model.df_code != null ? model.df_code.ToString() : string.Empty;
               
                txtdf_note.Text = model.df_note != null ? model.df_note.ToString() : string.Empty;
                // Setting Text on the drop-down selects the item whose value is the current
                // catalog id.
                ddldf_dcid.Text = model.df_dcid.ToString();
                txtdf_name.Text = model.df_name != null ? model.df_name.ToString() : string.Empty;
            }
            else
            {
                Response.Write("无效参数！"); Response.End();
            }
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        

        // ContentLength is in bytes and is turned into megabytes rounded to one decimal. For
        // example, 10,530,000 bytes is 10.04 MB, which rounds to 10.0 and passes, while 10.2 MB is
        // refused. With no file the length is 0, so this check always passes.
        float fileSize = (float)Math.Round((float)(InputFile.ContentLength / 1024.0 / 1024.0), 1);
        if (fileSize > 10)
        {
            MessageBox.LoadShow(this, "资源文件最大上传10M！");
            return;
        }

        System.DateTime df_cdate = System.DateTime.Now;
        // The code is capped at 50 characters and the name at 255, while the note is saved as
        // typed.
        string df_code = PageValidate.InputText(txtdf_code.Text, 50);
     
        string df_note = txtdf_note.Text;
        string df_dcid = ddldf_dcid.Text;
        string df_name = PageValidate.InputText(txtdf_name.Text, 255);  //教学资源名称



        var bll =  new WebDisk_BLL.disk_ResourceFile_BLL();
        var model =  bll.GetModel(new Guid (ViewState["key"].ToString()));

        string folder = string.Empty;
        string delFile = string.Empty;

        if (InputFile.HasFile)
        {
            string fileName = InputFile.FileName;
            // The extension keeps its dot and is lower-cased, so "Report.PDF" is checked as
            // ".pdf".
            string ex = Path.GetExtension(fileName).Trim().ToLower();
            if (!PageValidate.allowList.Contains(ex))
            {
                MessageBox.LoadShow(this.Page, string.Format("[{0}]文件扩展名,不是系统允许的上传扩展名！", ex));
                return;
            }

            //取得文件夹路径
            WebDisk_BLL.disk_Catalog_BLL catalogBll = new WebDisk_BLL.disk_Catalog_BLL();
            // The newly selected catalog decides the folder, so a replaced file lands under the
            // new catalog's path.
            string tempPath = catalogBll.GetCataLogPath(new Guid(df_dcid));

            string path = string.Format("{0}{1}", MapPath("~/disk/uploads"), tempPath);
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);

            //无论是否替换文件都是生成新的文件名
            string fname = fileName.Length > 55 ? Path.GetFileNameWithoutExtension(fileName).Substring(0, 50) :
                              Path.GetFileNameWithoutExtension(fileName); 
            // Physical target path, with the record id added to the name so files from different
            // records never collide.
            folder = Path.Combine(path, string.Format("{0}_{1}{2}", fname, model.df_id.ToString(), ex));

            //新文件的路径
            string newPath = string.Format("{0}{1}/{2}", "/disk/uploads", tempPath, string.Format("{0}_{1}{2}",
                    fname, model.df_id.ToString(), ex));

            // The old file's physical path is captured now, because df_path is overwritten just
            // below.
            if (model.df_path != null && !model.df_path.Equals(""))
            {
                //记录原文件
                delFile = string.Format(Server.MapPath(string.Format("~{0}", model.df_path)));
            }

            model.df_path = newPath;
            model.df_ext = ex;
            model.df_size = InputFile.ContentLength;
        }

        // The date is reset to now on every save. A catalog change without a new file updates only
        // the record, and the stored file stays where it was.
        model.df_cdate = df_cdate;
        model.df_code = df_code;
       
        model.df_note = df_note;
        model.df_dcid = new Guid(df_dcid);        
        model.df_name = df_name;
       

        // Files are touched only after Update returns true, so a failed save leaves the old file
        // in place and the upload unmoved.
        if (bll.Update(model))
        {
            if (InputFile.HasFile)
            {
                //删除原文件
                if (delFile != string.Empty) File.Delete(delFile);
                // Overwrite matters when the new name matches an existing file, such as the same
                // upload name re-sent into the same catalog.
                InputFile.MoveTo(folder, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
            }
            MessageBox.ShowAndRedirect(this.Page, "保存成功", "/disk/Admin/ResourceFile/disk_recourceFile_List.aspx");
        }
        else
        {
            MessageBox.LoadShow(this, "错误！保存失败");
        }
    }
}

/*
 * Adds a new resource file record, with an optional uploaded file, to a chosen catalog under the
 * current term. Page_Load checks rights and login, preselects the catalog from "id", and on the
 * first load stores the current term's id in ViewState; with no current term it writes a message
 * and ends. btnSubmit_Click validates the input, builds the record with a new id and saves it.
 * Only after a successful save does it move the upload to its final path, and then it redirects to
 * the resource list with the new id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebDisk_BLL;
using System.IO;
using disk_Common;
using WebDisk_Model;

public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Insert : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL ubll = new disk_user_BLL();
        int relation = Authority.AND;
          bool iSSupAdmin= false;
        
          ubll.IsExistAuthority(relation,iSSupAdmin, Authority.disk_ResourceFile_Add); //检查权限

        disk_user_BLL.AdminNotLoginBack(); //未登录返回登录页面

        if (!IsPostBack)
        {
            if (Request["id"] != null && Request["id"].ToString() != string.Empty)          
            {
                catalog.Text = Request["id"].ToString();
            }
            disk_Term_BLL tbll = new disk_Term_BLL();
            disk_Term_Model tModel = tbll.getCurrentTerm();
            // The page stops here without a current term, since every new record takes its term
            // from ViewState["currentTerm"].
            if (tModel==null)
            {
                Response.Write("请先设置一个当前学期！");
                Response.End();
            }
            labTerm.Text = tModel.t_name;
            ViewState["currentTerm"] = tModel.t_id.ToString();


        }
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Request["catalog"] must be present, because ToString on a missing value throws.
        if (Request["catalog"].ToString().Trim() == string.Empty)
        {
            MessageBox.LoadShow(this, "请选择上传目录！");
            return;
        }
        if (txtName.Text.Trim() == string.Empty)
        {
            MessageBox.LoadShow(this, "请填写教案名称！");
            return;
        }

        // Uses the same MB rounding as the edit page: sizes up to just under 10.05 MB pass.
        float contentLength = (float)Math.Round((float)(InputFile.ContentLength / 1024.0 / 1024.0), 1);

        if (contentLength > 10)
        {
            MessageBox.LoadShow(this, "资源文件最大上传10M！");
            return;
        }

        disk_Catalog_BLL cbll = new disk_Catalog_BLL();
        disk_ResourceFile_BLL rfbll = new disk_ResourceFile_BLL();
        Guid dcid = new Guid(Request["catalog"].ToString()); //目录的guid编号
        string filePath = string.Empty; //信纸在数据的路径
        string fileExt = string.Empty; //文件的扩展名
        string fileName = string.Empty;

        // The id is made before the upload so it can go into both the file name and the record.
        Guid df_id = Guid.NewGuid(); //存储文件的guid编号
        string uploadFilePath = string.Empty;

        if (InputFile.HasFile)
        {

            fileName = InputFile.FileName;
            fileExt = Path.GetExtension(fileName).Trim().ToLower(); //上传文件的扩展名

            if (!PageValidate.allowList.Contains(fileExt))
            {
                MessageBox.Show(this.Page, string.Format("[{0}]教案资源文件扩展名,不是系统允许的上传扩展名！", fileExt));
                return;
            }

            string path = cbll.GetCataLogPath(dcid); //判断目录是否存在
            string savePath = string.Format("{0}{1}", MapPath("~/disk/uploads"), path);
          
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
           // The same cut applies: the base name is cut to 50 characters only when the full name
           // is over 55 and the base over 50.
           string  baseName = fileName.Length > 55 && Path.GetFileNameWithoutExtension(fileName).Length > 50 ? (Path.GetFileNameWithoutExtension(fileName)).Substring(0, 50) : Path.GetFileNameWithoutExtension(fileName);
            uploadFilePath = Path.Combine(savePath, string.Format("{0}_{1}{2}",baseName,df_id.ToString(), fileExt));
            // The stored path is "/disk/uploads" + catalog path + "/" + name, which matches the
            // physical uploadFilePath.
            filePath = string.Format("{0}{1}/{2}", "/disk/uploads", path, string.Format("{0}_{1}{2}", baseName, df_id.ToString(), fileExt));
        }

        disk_ResourceFile_Model dfModel = new disk_ResourceFile_Model();
        dfModel.df_id = df_id;
        dfModel.df_term = new Guid(ViewState["currentTerm"].ToString());
        dfModel.df_dcid =dcid;

        dfModel.df_name = txtName.Text;
        dfModel.df_path = filePath;
        // With no file, the size is 0 and the path and extension stay empty.
        dfModel.df_size = InputFile.ContentLength;

        dfModel.df_ext = fileExt;
        dfModel.df_cdate = DateTime.Now;
        dfModel.df_note = CKEditorControl.Text;
        dfModel.df_urid = Guid.Empty;
        dfModel.df_code = StaticOper.PCode(dfModel.df_size);

        // The logged-in user's id replaces the Guid.Empty set just above.
        dfModel.df_urid = new Guid(disk_user_BLL.getUser());

        bool isSuccess = rfbll.Add(dfModel);
        if (isSuccess)
        {
           
            if (InputFile.HasFile)
            {
                // The file is moved only after the record is saved, so a failed save leaves no new
                // file on disk.
                InputFile.MoveTo(uploadFilePath, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
            }
          
          

            
        }
        else
        {
            MessageBox.Show(this, "保存失败");
            return;
        }
        // Goes to the resource list page with the new record's id.
        Response.Redirect(string.Format("{0}?id={1}", this.ResolveUrl("~/disk/_admin/manager/disk_ResourceFile.aspx"), dfModel.df_id));
    }
}

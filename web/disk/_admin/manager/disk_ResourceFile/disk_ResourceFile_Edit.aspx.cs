/*
 * Edits an existing resource file record and can replace its uploaded file. Page_Load checks
 * rights and login, then on the first load fills the form from the record named by "id" and keeps
 * that id in ViewState["key"]; without "id" it writes a message and ends. btnSubmit_Click checks
 * lengths and upload size, reloads the record by ViewState["key"], and rebuilds its stored path if
 * a new file came in. It then saves the record, and only after a successful save deletes the old
 * file and moves the new one into place.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;
using System.IO;

public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Edit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL ubll = new disk_user_BLL();
        int relation = Authority.AND;
        bool iSSupAdmin = false;

        ubll.IsExistAuthority(relation, iSSupAdmin, Authority.disk_ResourceFile_Edit); //检查权限

        disk_user_BLL.AdminNotLoginBack(); //未登录返回登录页面



        if (!IsPostBack)
        {

            if (Request["id"] != null)
            {
                // The submit handler reads the record id from here to reload the same record.
                ViewState["key"] = Request["id"].ToString();

                disk_ResourceFile_BLL modelbll = new disk_ResourceFile_BLL();
                disk_ResourceFile_Model model = modelbll.GetModel(new Guid(ViewState["key"].ToString()));
                #region 填充字段


                // Null text fields show as empty boxes.
                this.txtdf_code.Text = model.df_code != null ? model.df_code.ToString() : string.Empty;
                this.txtdf_note.Text = model.df_note != null ? model.df_note.ToString() : string.Empty;

                this.ddldf_dcid.Text = model.df_dcid.ToString();

                this.txtdf_name.Text = model.df_name != null ? model.df_name.ToString() : string.Empty;

                // The term list must be filled first so that the record's term can be selected in
                // it.
                bindTerm();
                this.ddlTerm.Text = model.df_term.ToString();
              

         

                #endregion
            }

            else
            {
                Response.Write("无效参数！");
                Response.End();
            }
        }


    }
    public void bindTerm()
    {
        disk_Term_BLL tbll = new disk_Term_BLL();
        StaticOper.FillDwList(tbll.Fill(), ddlTerm, false);
    }
    
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        if (txtdf_code.Text.Length > 50)
        {
            MessageBox.LoadShow(this.Page, "提取码最多只能填写50个字符！当前" + txtdf_code.Text.Length + "字符");
            return;
        }

        if (txtdf_name.Text.Length > 255)
        {
            MessageBox.LoadShow(this.Page, "文件名称最多只能填写255个字符！当前" + txtdf_name.Text.Length + "字符");
            return;
        }

        // The size is in MB, rounded to one decimal place: 10,450,000 bytes is 9.97 MB, which
        // rounds to 10.0 and passes, while 10,540,000 bytes is 10.05 MB, which rounds to 10.1 and
        // is rejected; with no file the size is 0.
        float contentLength = (float)Math.Round((float)(InputFile.ContentLength / 1024.0 / 1024.0), 1);

        if (contentLength > 10)
        {
            MessageBox.LoadShow(this, "资源文件最大上传10M！");
            return;
        }

        DateTime currentTime = DateTime.Now;
        string df_code = PageValidate.InputText(this.txtdf_code.Text, 50);
        string df_note = this.txtdf_note.Text;
        string df_dcid = this.ddldf_dcid.Text;
        string df_name = PageValidate.InputText(this.txtdf_name.Text, 255);

        disk_ResourceFile_BLL dfbll = new disk_ResourceFile_BLL();
        disk_ResourceFile_Model dfModel = dfbll.GetModel(new Guid(ViewState["key"].ToString()));

        string uploadPath = string.Empty;
        string oldFilePath = string.Empty;

        if (InputFile.HasFile)
        {
            string fileName = InputFile.FileName;
            // The extension is lower-cased and keeps its dot, e.g. "Plan.DOCX" gives ".docx",
            // before it is checked against allowList.
            string fileExt = Path.GetExtension(fileName).Trim().ToLower(); //上传文件的扩展名

            if (!PageValidate.allowList.Contains(fileExt))
            {
                MessageBox.LoadShow(this.Page, string.Format("[{0}]文件扩展名,不是系统允许的上传扩展名！", fileExt));
                ; return;
            }
            disk_Catalog_BLL cbll = new disk_Catalog_BLL();
            string catalogPath = cbll.GetCataLogPath(new Guid(df_dcid));
            // The save folder is the physical uploads folder plus the catalog's path string, and
            // it is created if it does not exist.
            string savePath = string.Format("{0}{1}", MapPath("~/disk/uploads"), catalogPath);

            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            // The base name is cut to 50 characters only when the full name is over 55 and the
            // base over 50; e.g. a 52-character base with ".doc" (56 in all) is cut to 50, and a
            // 52-character base with ".c" (54) is kept.
            string baseName = fileName.Length > 55 && Path.GetFileNameWithoutExtension(fileName).Length > 50 ? (Path.GetFileNameWithoutExtension(fileName)).Substring(0, 50) : Path.GetFileNameWithoutExtension(fileName);

            // Appending the record id gives each record its own file name, e.g. "plan_<id>.pdf".
            uploadPath = Path.Combine(savePath, string.Format("{0}_{1}{2}", baseName, dfModel.df_id.ToString(), fileExt));
            // The old file's physical path is captured before df_path is overwritten just below.
            oldFilePath = string.Format(Server.MapPath(string.Format("~/{0}", dfModel.df_path)));
            // The stored path takes the site-relative form "/disk/uploads" + catalog path + "/" +
            // name, which matches the physical path above.
            dfModel.df_path = string.Format("{0}{1}/{2}", "/disk/uploads", catalogPath, string.Format("{0}_{1}{2}", baseName, dfModel.df_id.ToString(), fileExt));
            dfModel.df_size = InputFile.ContentLength;            
            dfModel.df_ext = fileExt;
        }

        // The date is reset to now on every edit.
        dfModel.df_cdate = currentTime;
        dfModel.df_code = df_code;
        dfModel.df_note = df_note;
        dfModel.df_dcid = new Guid(df_dcid);

        dfModel.df_name = df_name;

        dfModel.df_term = new Guid(ddlTerm.Text);

        // If Update fails, no file on disk is touched.
        bool isSuccess = dfbll.Update(dfModel);

        if (isSuccess)
        {
            if (InputFile.HasFile)
            {
                // The old file is deleted before the move, so when the new name equals the old one
                // the move still puts the new file in place, with overwrite as well.
                if (File.Exists(oldFilePath))
                {
                    File.Delete(oldFilePath);
                }
                InputFile.MoveTo(uploadPath, Brettle.Web.NeatUpload.MoveToOptions.Overwrite);
            }
            // Closes the popup and reloads the window that opened it.
            MessageBox.ResponseScript(this, "window.close();window.opener.reload();");
        }
        else
        {
            MessageBox.LoadShow(this, "错误！保存失败");
            return;
        }
    }
}

// Stand-in for Brettle.Web.NeatUpload, which no registry here serves: only the members the pages
// call. InputFile renders a file input, makes the form post multipart and reads the posted file
// from Request.Files by its UniqueID.
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Brettle.Web.NeatUpload
{
    public enum MoveToOptions { None, Overwrite }

    public class InputFile : WebControl
    {
        public InputFile() : base(HtmlTextWriterTag.Input) { }

        private HttpPostedFile PostedFile
        {
            get { return Page == null ? null : Page.Request.Files[UniqueID]; }
        }

        /// <summary>
        /// 是否选择了上传文件
        /// </summary>
        public bool HasFile
        {
            get { return PostedFile != null && PostedFile.FileName != string.Empty; }
        }

        /// <summary>
        /// 上传文件名（不含客户端路径）
        /// </summary>
        public string FileName
        {
            get { return HasFile ? Path.GetFileName(PostedFile.FileName) : string.Empty; }
        }

        /// <summary>
        /// 上传文件大小（字节），未上传为 0
        /// </summary>
        public long ContentLength
        {
            get { return PostedFile == null ? 0 : PostedFile.ContentLength; }
        }

        /// <summary>
        /// 保存上传文件到 path；Overwrite 时替换已有文件
        /// </summary>
        public void MoveTo(string path, MoveToOptions opts)
        {
            if (opts != MoveToOptions.Overwrite && File.Exists(path))
                throw new IOException(path + " already exists");
            PostedFile.SaveAs(path);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            if (Page != null && Page.Form != null) Page.Form.Enctype = "multipart/form-data";
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            base.AddAttributesToRender(writer);
        }
    }
}

public partial class disk_Admin_ResourceFile_disk_recourceFile_Insert
{
    protected global::System.Web.UI.WebControls.TextBox txtName;

    protected global::Brettle.Web.NeatUpload.InputFile InputFile;

    protected global::CKEditor.NET.CKEditorControl CKEditorControl;
}

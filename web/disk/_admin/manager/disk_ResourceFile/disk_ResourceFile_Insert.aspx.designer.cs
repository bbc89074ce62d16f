public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Insert
{
    protected global::System.Web.UI.WebControls.TextBox catalog;

    protected global::System.Web.UI.WebControls.Label labTerm;

    protected global::System.Web.UI.WebControls.TextBox txtName;

    protected global::Brettle.Web.NeatUpload.InputFile InputFile;

    protected global::CKEditor.NET.CKEditorControl CKEditorControl;
}

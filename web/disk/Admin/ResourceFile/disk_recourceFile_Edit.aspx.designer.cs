public partial class disk_Admin_ResourceFile_disk_recourceFile_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtdf_name;

    protected global::System.Web.UI.WebControls.TextBox ddldf_dcid;

    protected global::System.Web.UI.WebControls.TextBox txtdf_code;

    protected global::System.Web.UI.WebControls.TextBox txtdf_note;

    protected global::Brettle.Web.NeatUpload.InputFile InputFile;
}

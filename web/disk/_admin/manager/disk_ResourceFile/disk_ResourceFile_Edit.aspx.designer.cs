public partial class disk__admin_manager_disk_ResourceFile_disk_ResourceFile_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtdf_name;

    protected global::System.Web.UI.WebControls.TextBox txtdf_code;

    protected global::System.Web.UI.WebControls.TextBox txtdf_note;

    protected global::System.Web.UI.WebControls.TextBox ddldf_dcid;

    protected global::System.Web.UI.WebControls.DropDownList ddlTerm;

    protected global::Brettle.Web.NeatUpload.InputFile InputFile;
}

public partial class disk__admin_manager_disk_Term_disk_Term_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtt_name;
}

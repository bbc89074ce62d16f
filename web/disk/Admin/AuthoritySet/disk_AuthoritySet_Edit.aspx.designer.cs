public partial class disk_Admin_AuthoritySet_disk_AuthoritySet_Edit
{
    protected global::System.Web.UI.WebControls.TextBox txtas_name;

    protected global::System.Web.UI.WebControls.TextBox txtas_note;
}

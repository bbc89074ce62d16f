public partial class disk_Admin_ResourceScore_disk_rescourceScore_List
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.Repeater rpt_type;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

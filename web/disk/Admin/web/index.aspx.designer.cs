public partial class disk_Admin_web_index
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.Repeater rpt_index;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

public partial class disk_Admin_user_disk_user_List
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.Literal lituserInsert;

    protected global::System.Web.UI.WebControls.Literal lituserDeleteList;

    protected global::System.Web.UI.WebControls.Repeater rpt_type;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

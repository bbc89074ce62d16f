public partial class disk_Admin_notice_disk_notice_List
{
    protected global::disk_Admin_config_Header Header;

    protected global::System.Web.UI.WebControls.Literal litnotInsert;

    protected global::System.Web.UI.WebControls.Literal litnotDeleteList;

    protected global::System.Web.UI.WebControls.Repeater rpt_type;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

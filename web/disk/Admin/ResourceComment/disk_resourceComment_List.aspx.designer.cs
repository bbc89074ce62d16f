public partial class disk_Admin_ResourceComment_disk_resourceComment_List
{
    protected global::System.Web.UI.WebControls.Repeater rpt_type;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

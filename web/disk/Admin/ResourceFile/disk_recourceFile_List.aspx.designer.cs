public partial class disk_Admin_ResourceFile_disk_recourceFile_List
{
    protected global::System.Web.UI.WebControls.Literal litrfInsert;

    protected global::System.Web.UI.WebControls.Literal litrfDeleteList;

    protected global::System.Web.UI.WebControls.Repeater rpt_index;

    protected global::System.Web.UI.WebControls.Literal LitPageNav;
}

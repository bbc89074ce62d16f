public partial class disk_Admin_Catalog_disk_Catalog_Insert
{
    protected global::System.Web.UI.WebControls.TextBox txt_parent;

    protected global::System.Web.UI.WebControls.TextBox txtdc_name;

    protected global::System.Web.UI.WebControls.TextBox txtdc_sort;

    protected global::System.Web.UI.WebControls.CheckBox chkdc_show;
}

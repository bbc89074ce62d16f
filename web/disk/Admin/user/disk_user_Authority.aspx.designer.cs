public partial class disk_Admin_user_disk_user_Authority
{
    protected global::disk_Admin_config_Header Header;
}

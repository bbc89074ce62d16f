public partial class disk__admin_manager_disk_AuthoritySet_disk_AuthorityTree_Edit {
    
    /// <summary>
    /// Control Head1.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
}

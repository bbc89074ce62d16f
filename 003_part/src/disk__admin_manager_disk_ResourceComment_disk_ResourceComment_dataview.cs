using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class disk__admin_manager_disk_ResourceComment_disk_ResourceComment_dataview : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return (System.Web.Profile.DefaultProfile)(object)this.Context.Profile;
        }
    }
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Adds one filter per request field that is present and non-blank after trimming; fields that
    /// are absent or whitespace-only add nothing, so an empty request leaves the query unfiltered.
    /// </summary>
    public void BuildQuery(disk_DBUtility.MyQuery query) {
        if (Request["rc_id"] != null && Request["rc_id"].ToString().Trim() != string.Empty) {
            // new Guid throws FormatException on a malformed value, which aborts the whole query
            // rather than skipping this filter.
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_idParam(), new Guid(Request["rc_id"].ToString().Trim()), disk_DBUtility.OperType.Equal);
        }

        if (Request["rc_index"] != null && Request["rc_index"].ToString().Trim() != string.Empty) {
            // Convert.ToInt32 throws on non-numeric input or values outside the Int32 range.
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_indexParam(), Convert.ToInt32(Request["rc_index"].ToString().Trim()), disk_DBUtility.OperType.Equal);
        }

        if (Request["rc_comment"] != null && Request["rc_comment"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_commentParam(), Request["rc_comment"].ToString().Trim(), disk_DBUtility.OperType.Equal);
        }

        if (Request["rc_dfid"] != null && Request["rc_dfid"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_dfidParam(), new Guid(Request["rc_dfid"].ToString().Trim()), disk_DBUtility.OperType.Equal);
        }

        if (Request["rc_urid"] != null && Request["rc_urid"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_uridParam(), new Guid(Request["rc_urid"].ToString().Trim()), disk_DBUtility.OperType.Equal);
        }

        if (Request["rc_cdate"] != null && Request["rc_cdate"].ToString().Trim() != string.Empty) {
            // DateTime.Parse uses the current culture, so the same text can yield different dates
            // per server setting; an exact match also compares the time part.
            query.AddParam(WebDisk_DAL.disk_ResourceComment_DAL.rc_cdateParam(), System.DateTime.Parse(Request["rc_cdate"].ToString().Trim()), disk_DBUtility.OperType.Equal);
        }

        // User name and file name match partially (Like); every other field matches exactly.
        if (Request["ur_name"] != null && Request["ur_name"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim(), disk_DBUtility.OperType.Like);
        }

        if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != string.Empty) {
            query.AddParam(WebDisk_DAL.disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), disk_DBUtility.OperType.Like);
        }
    }
}

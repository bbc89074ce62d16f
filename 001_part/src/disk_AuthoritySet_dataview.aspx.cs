using System;
using System.Data.Common;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WebDisk_BLL;
using WebDisk_DAL;
using WebDisk_Model;
using disk_Common;
using disk_DBUtility;

public class disk__admin_manager_disk_AuthoritySet_disk_AuthoritySet_dataview : System.Web.UI.Page
{
    /// <summary>
    /// A filter is added only when its request value is present and not blank after trimming, so a
    /// request with none of these values adds no condition.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {

        if (Request["as_id"] != null && Request["as_id"].ToString().Trim() != string.Empty)
        {
            // The Guid constructor throws a FormatException on a malformed identifier, and nothing
            // here catches it.
            query.AddParam(disk_AuthoritySet_DAL.as_idParam(), new Guid(Request["as_id"].ToString().Trim()), OperType.pinqual);
        }

        if (Request["as_name"] != null && Request["as_name"].ToString().Trim() != string.Empty)
        {
            // Only the name uses like for partial matching; the other fields use pinqual.
            query.AddParam(disk_AuthoritySet_DAL.as_nameParam(), Request["as_name"].ToString().Trim(), OperType.like);
        }

        if (Request["as_note"] != null && Request["as_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_noteParam(), Request["as_note"].ToString().Trim(), OperType.pinqual);
        }

        if (Request["as_cdate"] != null && Request["as_cdate"].ToString().Trim() != string.Empty)
        {
            // DateTime.Parse follows the current culture and throws on text it cannot read.
            query.AddParam(disk_AuthoritySet_DAL.as_cdateParam(), DateTime.Parse(Request["as_cdate"].ToString().Trim()), OperType.pinqual);
        }

    }
}

/*
 * Answers an AJAX delete request with a JSON object whose state is 1 on success or -1 on failure,
 * and whose data holds a message or a count. One key in deleteKey goes to DeleteItem, and a
 * comma-separated deleteList goes to DeleteList. If both are sent only deleteKey is handled, and
 * if neither is sent nothing is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebDisk_BLL;
using Jayrock.Json;

public partial class disk__admin_manager_disk_Term_disk_Term_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["deleteKey"] != null)
        {
            disk_Term_BLL bll = new disk_Term_BLL();
            JsonObject objs = new JsonObject();
            try
            {
                // A malformed key makes the Guid constructor throw, which lands in the catch below
                // and is reported as a failed delete.
                bool result = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));
                if (result)
                {
                    objs.Accumulate("state", 1);
                    objs.Accumulate("data", "已删除该项!");
                }
                else
                {
                    objs.Accumulate("state", -1);
                    objs.Accumulate("data", "删除操作失败！");
                }
            }
            catch (Exception)
            {
                objs.Accumulate("state", -1);
                objs.Accumulate("data", " 删除操作失败！是否存在关联信息！");
            }
            Response.Write(objs.ToString());
            // Ending the response keeps the page markup out of the JSON body.
            Response.End();
        }
        else if (Request["deleteList"] != null)
        {
            disk_Term_BLL bll = new disk_Term_BLL();
            JsonObject objs = new JsonObject();
            string deleteList = Request["deleteList"].ToString().Trim();
            if (deleteList.Trim() == string.Empty)
            {
                objs.Accumulate("state", -1);
                objs.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // The pieces are neither trimmed nor filtered, so "a,,b" passes three entries,
                    // one of them empty, to DeleteList.
                    string[] idList = deleteList.Split(',');
                    int result = bll.DeleteList(idList);
                    objs.Accumulate("state", 1);
                    // On success data carries the count returned by DeleteList rather than a
                    // message.
                    objs.Accumulate("data", result);
                }
                catch (Exception)
                {
                    objs.Accumulate("state", -1);
                    objs.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }
            Response.Write(objs.ToString());
            Response.End();
        }
    }
}

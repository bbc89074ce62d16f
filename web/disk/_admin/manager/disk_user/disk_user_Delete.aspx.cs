/*
 * Deletes disk users and answers each request with a JSON object whose "state" is 1 on success or
 * -1 on failure, with "data" holding a message or count. IsExistAuthority is called first with the
 * user-delete authority. A single deleteKey request is answered and ends the response; otherwise a
 * comma-separated deleteList is handled.
 */
using System;
using System.Web;
using Jayrock.Json;
using WebDisk_BLL;

public partial class disk__admin_manager_disk_user_disk_user_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        disk_user_BLL authorityBll = new disk_user_BLL();
        authorityBll.IsExistAuthority(WebDisk_BLL.Authority.AND, false, WebDisk_BLL.Authority.disk_User_Delete);

        #region 删除操作now
        if (Request["deleteKey"] != null)
        {
            disk_user_BLL bll = new disk_user_BLL();

            JsonObject json = new JsonObject();

            try
            {
                // A key that is not a valid Guid throws here and is reported through the catch
                // below.
                if (bll.DeleteItem(new Guid(Request["deleteKey"].ToString())))
                {
                    json.Accumulate("state", 1);
                    json.Accumulate("data", "已删除该项!");
                }
                else
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！");
                }
            }
            catch (System.Exception)
            {
            	json.Accumulate("state",-1);
                json.Accumulate("data", "删除操作失败！用户存在上传资源无法删除！");
            }
            Response.Write(json.ToString());
            // Ending the response here keeps the batch branch from also running when both
            // parameters are sent.
            Response.End();
            return;
        }
        #endregion end delete now
        #region 批量删除
        if (Request["deleteList"] != null)
        {
            disk_user_BLL bll = new disk_user_BLL();
            JsonObject json = new JsonObject();
            string ids = Request["deleteList"].ToString().Trim();
            if (ids.Trim() == string.Empty)
            {
                json.Accumulate("state", -1);
                json.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Empty entries are kept, so "a,,b" yields three ids, one of them empty.
                    string[] arr = ids.Split(',');
                    int ret = bll.DeleteList(arr);
                    json.Accumulate("state", 1);
                    // On success, data carries the number DeleteList returned rather than a
                    // message.
                    json.Accumulate("data", ret);
                }
                catch (System.Exception)
                {
                    json.Accumulate("state", -1);
                    json.Accumulate("data", "删除操作失败！用户存在上传资源无法删除！");
                }

            }
            Response.Write(json.ToString());
            Response.End();
        }
        #endregion end delete
    }
}

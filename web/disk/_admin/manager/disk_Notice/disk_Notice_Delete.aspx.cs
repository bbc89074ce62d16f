/*
 * Handles AJAX-style deletion of notices and writes back a JSON object holding a state of 1 or -1
 * plus a data value. A deleteKey parameter deletes one notice by Guid; otherwise a comma-separated
 * deleteList deletes several. The single-key branch wins when both are sent.
 */
using System;
using Jayrock.Json;

public class disk__admin_manager_disk_Notice_disk_Notice_Delete : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //单行删除
        if (Request["deleteKey"] != null)
        {
            WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();

            JsonObject result = new JsonObject();

            try
            {
                // A deleteKey that is not a valid Guid throws here and is reported by the catch
                // below, with the same -1 state as a failed delete.
                bool state = bll.DeleteItem(new Guid(Request["deleteKey"].ToString()));

                if (state)
                {
                    result.Accumulate("state", 1);//成功
                    result.Accumulate("data", "已删除该项!");
                }
                else
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("data", "删除操作失败！");
                }

            }
            catch (Exception)
            {
                result.Accumulate("state", -1);
                result.Accumulate("data", "删除操作失败！是否存在关联信息！");
            }

            Response.Write(result);
            // Response.End ends the response here, and the return also keeps the batch branch
            // below from running.
            Response.End();

            return;
        }	
        //批量删除
        if (Request["deleteList"] != null)
        {
            WebDisk_BLL.disk_Notice_BLL bll = new WebDisk_BLL.disk_Notice_BLL();

            JsonObject result = new JsonObject();

            string deletelist = Request["deleteList"].ToString().Trim();

            if (deletelist.Trim() == string.Empty)
            {
                result.Accumulate("state", -1);
                result.Accumulate("data", "抱歉 无效的参数！");
            }
            else
            {
                try
                {
                    // Split keeps empty pieces, so "a,,b" passes three strings; on success data
                    // holds the count returned by DeleteList rather than a message.
                    string[] noticelist = deletelist.Split(',');
                    int count = bll.DeleteList(noticelist);

                    result.Accumulate("state", 1);//成功                    
                    result.Accumulate("data", count);//成功
                }
                catch (Exception)
                {
                    result.Accumulate("state", -1);
                    result.Accumulate("data", "删除操作失败！是否存在关联信息！");
                }
            }

            Response.Write(result);
            Response.End();			
        }
    }
}

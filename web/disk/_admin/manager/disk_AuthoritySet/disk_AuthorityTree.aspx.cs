/*
 * Serves the permission tree and creates permission sets from one Page_Load. After requiring the
 * add permission and an admin login, it copies any uid query value into a public field. A fill
 * request then gets every function with its permissions as an unticked JSON tree and returns. A
 * request with clist and name stores a new set if its name is not already taken. Both branches
 * write JSON and end the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using Brettle.Web.NeatUpload;
using Jayrock.Json;
using disk_Common;
using WebDisk_BLL;
using WebDisk_Model;
using disk_DBUtility;
using WebDisk_DAL;
using System.Data.Common;

public partial class disk__admin_manager_disk_AuthoritySet_disk_AuthorityTree : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Empty unless the request carries uid.
    /// </summary>
    public string uid = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, new string[] { Authority.disk_AuthoritySet_Add  });
        disk_user_BLL.AdminNotLoginBack();
        if (Request["uid"] != null)
        {
            uid = Request["uid"].ToString();
        }
        // 生成权限树
        if (Request["fill"] != null)
        {
            // Builds one parent node per function ordered by f_sort, each holding the permissions
            // whose fa_fid matches, ordered by fa_sort; all nodes start unticked.
            JsonArray ja = new JsonArray();
            disk_Function_BLL Ffun = new disk_Function_BLL();
            MyQuery query = new MyQuery(new MyFrom(disk_Function_DAL.TableName));
            query.AddColumn("*");
            query.AddOrder(disk_Function_DAL.f_sort);
            System.Data.DataTable dt = Ffun.Query(query);
            List<disk_Function_Model> f_list = Ffun.DataTableToList(dt);
            disk_FunAuthority_BLL Fuauts = new disk_FunAuthority_BLL();
            foreach (var f in f_list)
            {

                JsonObject jb_f = new JsonObject();
                jb_f.Accumulate("id", f.f_id);
                jb_f.Accumulate("text", f.f_name);
                jb_f.Accumulate("checked", false);
                jb_f.Accumulate("iconCls", "icon-folderManager");
                JsonObject jbs_f = new JsonObject();
                jbs_f.Accumulate("type", "main");
                jb_f.Accumulate("attributes", jbs_f);
                jb_f.Accumulate("state", "open");
                JsonArray ja_f = new JsonArray();
                MyQuery fau_q = new MyQuery(new MyFrom(disk_FunAuthority_DAL.TableName));
                fau_q.AddColumn("*");
                fau_q.AddOrder(disk_FunAuthority_DAL.fa_sort);
                fau_q.AddParam(disk_FunAuthority_DAL.fa_fidParam(), f.f_id, OperType.Equals);
                List<disk_FunAuthority_Model> fauth_list = Fuauts.DataTableToList(Fuauts.Query(fau_q));
                foreach (var f_link in fauth_list)
                {
                    JsonObject jb_f_auth = new JsonObject();
                    jb_f_auth.Accumulate("id", f_link.fa_id);
                    jb_f_auth.Accumulate("text", f_link.fa_name);
                    JsonObject jbs_f_auth = new JsonObject();
                    jbs_f_auth.Accumulate("type", "child");
                    jb_f_auth.Accumulate("attributes", jbs_f_auth);
                    jb_f_auth.Accumulate("checked", false);
                    ja_f.Add(jb_f_auth);
                }

                jb_f.Accumulate("children", ja_f);
                ja.Add(jb_f);
            }
            Response.Write(ja);
            // Response.End stops the request; the return also keeps a fill request away from the
            // save branch below.
            Response.End();
            return;
        }
        // 添加权限集
        if (Request["clist"] != null && Request["name"] != null)
        {
            // Replies {state, data}: "-1" with a message for a taken name or failed save, "1"
            // after SetAuthoritySet succeeds.
            JsonObject jb = new JsonObject();
            string clist = Request["clist"].ToString();
            string name = disk_Common.PageValidate.InputText(Request["name"].ToString(), 50);
            // InputText limits name to 50 and note to 255. note must be sent along with clist and
            // name, the only keys tested.
            string note = disk_Common.PageValidate.InputText(Request["note"].ToString(), 255);

            disk_AuthoritySet_BLL aublls = new disk_AuthoritySet_BLL();
            // The uniqueness test uses the value returned by InputText, the same one passed to
            // SetAuthoritySet.
            if (aublls.isExist(disk_AuthoritySet_DAL.as_name, disk_AuthoritySet_DAL.as_nameParam(), name))
            {
                jb.Accumulate("state", "-1");
                jb.Accumulate("data", "该权限集名称已存在请重新填写！");
            }
            else
            {
                // clist goes to SetAuthoritySet exactly as sent, unlike name and note.
                if (aublls.SetAuthoritySet(clist.ToString(), name, note))
                {
                    jb.Accumulate("state", "1");
                    jb.Accumulate("data", "已保存权限集！");
                }
                else
                {
                    jb.Accumulate("state", "-1");
                    jb.Accumulate("data", "保存失败！");
                }
            }
            Response.Write(jb);
            Response.End();
        }
    }
}

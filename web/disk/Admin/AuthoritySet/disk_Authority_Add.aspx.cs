/*
 * Creates a new permission set. Page_Load requires the add permission and an admin login, then
 * serves two script requests. fill returns every function with its permissions as an unticked JSON
 * tree, and clist with name stores a new set under a unique name. Both write JSON and end the
 * response, and fill returns before the save check is reached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

using System.Web.UI;
using System.Web.UI.WebControls;
using Brettle.Web.NeatUpload;
using Jayrock.Json;
using disk_Common;
using WebDisk_BLL;
using WebDisk_Model;
using disk_DBUtility;
using WebDisk_DAL;
using System.Data.Common;

public partial class disk_Admin_AuthoritySet_disk_Authority_Add : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// 权限操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, new string[] { Authority.disk_AuthoritySet_Add});
        disk_user_BLL.AdminNotLoginBack();
        if (Request["fill"] != null)
        {
            GetTree();
            return;
        }
        if (Request["clist"] != null && Request["name"] != null)
        {
            Save();
        }
    }
    /// <summary>
    /// Same tree shape as the edit page's: one parent node per function ordered by f_sort, with
    /// attributes.type "main". Each parent holds one child per permission whose fa_fid equals the
    /// function id, ordered by fa_sort, with type "child".
    /// </summary>
    private void GetTree()
    {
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
            // Every node starts unticked, since a set being created holds no permissions yet.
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
        // Response.End stops the request, so only the JSON array is sent.
        Response.Write(ja);
        Response.End();
    }
    /// <summary>
    /// 添加权限集
    /// </summary>
    private void Save()
    {
        // Replies {state, data}: "-1" with a message when the name already exists or the save
        // fails, "1" when SetAuthoritySet succeeds.
        JsonObject jb = new JsonObject();
        string clist = Request["clist"].ToString();
        string name = disk_Common.PageValidate.InputText(Request["name"].ToString(), 50);
        // Name and note pass through InputText with limits of 50 and 255. note must be present,
        // since only clist and name are checked before Save is called.
        string note = disk_Common.PageValidate.InputText(Request["note"].ToString(), 255);

        disk_AuthoritySet_BLL aublls = new disk_AuthoritySet_BLL();
        // The duplicate test uses the value returned by InputText, the same one passed on to
        // SetAuthoritySet.
        if (aublls.isExist(disk_AuthoritySet_DAL.as_name, disk_AuthoritySet_DAL.as_nameParam(), name))
        {
            jb.Accumulate("state", "-1");
            jb.Accumulate("data", "该权限集名称已存在请重新填写！");
        }
        else
        {
            // clist is handed to SetAuthoritySet exactly as sent.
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

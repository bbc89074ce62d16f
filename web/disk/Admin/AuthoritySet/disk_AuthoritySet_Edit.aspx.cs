/*
 * Edits an existing permission set. Page_Load first requires the edit permission and an admin
 * login, and fills the name and note boxes when asid is given. It then serves two script requests
 * on the same URL: setID returns the function and permission tree with the set's current choices
 * ticked, and clist with name saves the set. Both of those write JSON and end the response, so the
 * normal page is only rendered when neither key is sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Brettle.Web.NeatUpload;
using Jayrock.Json;
using disk_Common;
using WebDisk_Model;
using WebDisk_DAL;
using System.Data.Common;
using WebDisk_BLL;
using disk_DBUtility;


public partial class disk_Admin_AuthoritySet_disk_AuthoritySet_Edit : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public string name = string.Empty;
    public string note = string.Empty;
    /// <summary>
    /// Holds the asid query value once the form is filled; it stays empty when asid is absent.
    /// </summary>
    public string asid = string.Empty;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission list this call returns is ignored here; only the single edit permission
        // is asked for, in AND mode.
        new disk_user_BLL().IsExistAuthority(Authority.AND, false, new string[] { Authority.disk_AuthoritySet_Edit});
        disk_user_BLL.AdminNotLoginBack();
        if (Request["asid"] != null)
        {
            // The value must be a GUID; new Guid throws FormatException otherwise.
            string id = Request["asid"].ToString();
            disk_AuthoritySet_BLL asblls = new disk_AuthoritySet_BLL();
            disk_AuthoritySet_Model ases = asblls.GetModel(new Guid(id));
            this.txtas_name.Text = ases.as_name;
            this.txtas_note.Text = ases.as_note;
            asid = id;
        }
        if (Request["setID"] != null)
        {
            // Get ends the response, so a request carrying both setID and clist never reaches
            // Save.
            Get();
        }
        if (Request["clist"] != null && Request["name"] != null)
        {
            Save();
        }
    }

    /// <summary>
    /// Builds one parent node per function, ordered by f_sort, each holding the permissions whose
    /// fa_fid equals the function id, ordered by fa_sort. aulist, the permission ids already in the
    /// set, decides which children are ticked.
    /// </summary>
    private void Get()
    {
        string id = Request["setID"].ToString();
        disk_AS_Authority_BLL asaut = new disk_AS_Authority_BLL();        
        List<Guid> aulist = asaut.GetSetAY(new Guid(id));
        JsonArray ja = new JsonArray();
        disk_Function_BLL Ffun = new disk_Function_BLL();
        MyQuery query = new MyQuery(new MyFrom(disk_Function_DAL.TableName));
        query.AddColumn("*");
        query.AddOrder(disk_Function_DAL.f_sort);
        System.Data.DataTable dt = asaut.Query(query);
        List<disk_Function_Model> f_list = Ffun.DataTableToList(dt);
        disk_FunAuthority_BLL Fuauts = new disk_FunAuthority_BLL();
        foreach (var f in f_list)
        {

            JsonObject jb_f = new JsonObject();
            jb_f.Accumulate("id", f.f_id);
            jb_f.Accumulate("text", f.f_name);
            JsonObject jbs_f = new JsonObject();
            jbs_f.Accumulate("type", "main");
            jb_f.Accumulate("attributes", jbs_f);
            jb_f.Accumulate("iconCls", "icon-folderManager");
            jb_f.Accumulate("state", "open");
            JsonArray ja_f = new JsonArray();
            MyQuery fau_q = new MyQuery(new MyFrom(disk_FunAuthority_DAL.TableName));
            fau_q.AddColumn("*");
            fau_q.AddOrder(disk_FunAuthority_DAL.fa_sort);
            fau_q.AddParam(disk_FunAuthority_DAL.fa_fidParam(), f.f_id, OperType.Equals);
            List<disk_FunAuthority_Model> fauth_list = Fuauts.DataTableToList(Fuauts.Query(fau_q));
            // cnt starts at the number of child permissions and drops by one for each child in the
            // set, so it reaches zero only when every child is ticked.
            int cnt = fauth_list.Count;
            foreach (var f_link in fauth_list)
            {
                JsonObject jb_f_auth = new JsonObject();
                jb_f_auth.Accumulate("id", f_link.fa_id);
                jb_f_auth.Accumulate("text", f_link.fa_name);
                JsonObject jbs_f_auth = new JsonObject();
                jbs_f_auth.Accumulate("type", "child");
                jb_f_auth.Accumulate("attributes", jbs_f_auth);
                if (aulist.Contains(f_link.fa_id))
                {
                    jb_f_auth.Accumulate("checked", true);
                    cnt--;
                }
                else jb_f_auth.Accumulate("checked", false);
                ja_f.Add(jb_f_auth);
            }
            // A parent is ticked only when all its children are. With 3 children of which 2 are in
            // the set, cnt ends at 1 and the parent is unticked; a function with no permissions
            // keeps cnt at 0 and shows ticked.
            jb_f.Accumulate("checked", cnt == 0 ? true : false);
            jb_f.Accumulate("children", ja_f);
            ja.Add(jb_f);
        }
        // Response.End stops the request here, so no page markup follows the JSON array.
        Response.Write(ja);
        Response.End();
    }
    /// <summary>
    /// 修改
    /// </summary>
    private void Save()
    {
        // Replies with a JSON object whose state is "1" on success, or "-1" on a duplicate name or
        // failed save, with a message in data.
        JsonObject jb = new JsonObject();
        string clist = Request["clist"].ToString();
        string name = disk_Common.PageValidate.InputText(Request["name"].ToString(), 50);
        // Besides clist and name, which Page_Load checks, the request must also carry note and
        // asKey; asKey must be the set's GUID.
        string note = disk_Common.PageValidate.InputText(Request["note"].ToString(), 255);
        string id = Request["asKey"].ToString();

        disk_AuthoritySet_BLL aublls = new disk_AuthoritySet_BLL();
        disk_AuthoritySet_Model aus = aublls.GetModel(new Guid(id));
        // The duplicate-name check runs only when the name from InputText differs from the stored
        // one, so saving a set under its own name does not count as a clash.
        if (aus.as_name != name)
        {
            if (aublls.isExist(disk_AuthoritySet_DAL.as_name, disk_AuthoritySet_DAL.as_nameParam(), name))
            {
                jb.Accumulate("state", "-1");
                jb.Accumulate("data", "该权限集名称已存在请重新填写！");
            }
            else
            {
                if (aublls.EditAuthoritySet(clist.ToString(), name, note,new Guid(id)))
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
        }
        else
        {
            if (aublls.EditAuthoritySet(clist.ToString(), name, note,new Guid(id)))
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

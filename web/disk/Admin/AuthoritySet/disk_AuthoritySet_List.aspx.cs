/*
 * Shows the permission sets as a filtered list of 15 rows per page and handles their deletion.
 * Page_Load reads which of the add, delete and edit permissions the admin holds, shows the add and
 * bulk-delete controls and sets the public flags to match. Only with delete permission does it
 * answer deleteid or deleteselect requests, which write {state:1} and end the response. Any other
 * request, including a delete request without the permission, falls through to InitPage, which
 * binds the current page of rows and the navigation.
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

using disk_Common;
using WebDisk_BLL;
using WebDisk_Model;
using WebDisk_DAL;
using disk_DBUtility;
using Jayrock.Json;

public partial class disk_Admin_AuthoritySet_disk_AuthorirtySet_List : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public bool AuthDelete = false, AuthEdit = false;
    /// <summary>
    /// 权限操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // In Or mode the result lists whichever of the three permissions the admin has; each is
        // then tested with Contains.
        List<string> auth = new disk_user_BLL().IsExistAuthority(Authority.Or,false,
            new string[] { Authority.disk_AuthoritySet_Add,Authority.disk_AuthoritySet_Delete,
                Authority.disk_AuthoritySet_Edit});        
        disk_user_BLL.AdminNotLoginBack();
        //添加
        if (auth.Contains(Authority.disk_AuthoritySet_Add))
        {
            litAuthInsert.Visible = true;
        }
        //列表删除权限
        if (auth.Contains(Authority.disk_AuthoritySet_Delete))
        {
            litAuthDeleteList.Visible = true;
            AuthDelete = true;
        }
        if (auth.Contains(Authority.disk_AuthoritySet_Edit))
        {
            AuthEdit = true;
        }
        //删除行
        if (AuthDelete && Request["deleteid"] != null)
        {
            DeleteNew();
        }
        // DeleteNew ends the response, so when both deleteid and deleteselect are sent only the
        // single row is deleted.
        if (AuthDelete && Request["deleteselect"] != null)
        {
            DeleteSelect();
        }
        InitPage();

    }
    /// <summary>
    /// 初始化页面数据
    /// </summary>
    private void InitPage()
    {
        int curpage = 1;
        if (Request["page"] != null)
        {
            // A non-numeric page value makes Int32.Parse throw; with no page value the first page
            // is shown.
            curpage = Int32.Parse(Request["page"].ToString());
        }
        int pagesize = 15;
        int totalsize = 0;
        disk_AuthoritySet_BLL disk_AuthoritySet_DALbll = new disk_AuthoritySet_BLL();
        MyQuery query = new MyQuery(new MyFrom(disk_AuthoritySet_DAL.TableName));
        query.AddColumn(disk_AuthoritySet_DAL.as_id);
        query.AddColumn(disk_AuthoritySet_DAL.as_name);
        query.AddColumn(disk_AuthoritySet_DAL.as_note);
        query.AddColumn(disk_AuthoritySet_DAL.as_cdate);
        query.AddOrder(disk_AuthoritySet_DAL.as_id);
        BuildQuery(query);
        query.ToWhere();

        DataTable dt = disk_AuthoritySet_DALbll.PageingQuery(curpage, pagesize, query, out totalsize);
        //初始化数据
        rpt_type.DataSource = dt;
        rpt_type.DataBind();
        StaticOper.markPageNav(this, LitPageNav, totalsize, curpage, pagesize, 2, 2);
    }
    /// <summary>
    /// 删除单行
    /// </summary>
    private void DeleteNew()
    {
        JsonObject jb = new JsonObject();
        string deleteid = Request["deleteid"];
        disk_AuthoritySet_BLL disk_AuthoritySet_DALbll = new disk_AuthoritySet_BLL();
        // The id is parsed as a GUID before DeleteItem runs, so a malformed deleteid throws and
        // nothing is deleted.
        disk_AuthoritySet_DALbll.GetModel(new Guid(deleteid));
        disk_AuthoritySet_DALbll.DeleteItem(new Guid(deleteid));
        jb.Accumulate("state", 1);
        Response.Write(jb);
        Response.End();
    }
    private void DeleteSelect()
    {
        JsonObject jb = new JsonObject();
        string deleteselect = Request["deleteselect"];
        string[] selectarray = (deleteselect).Split(',');
        disk_AuthoritySet_BLL disk_AuthoritySet_DALbll = new disk_AuthoritySet_BLL();
        // Every entry is parsed as a GUID before DeleteList runs. One malformed entry, such as the
        // empty one after the trailing comma in "id1,id2,", throws and nothing is deleted.
        for (int i = 0; i < selectarray.Length; i++)
        {
            disk_AuthoritySet_DALbll.GetModel(new Guid(selectarray[i]));
        }
        disk_AuthoritySet_DALbll.DeleteList(selectarray);
        jb.Accumulate("state", 1);
        Response.Write(jb);
        Response.End();
    }
    /// <summary>
    /// 绘制查询语句
    /// </summary>
    /// <param name="query"></param>
    public void BuildQuery(MyQuery query)
    {
        // Each filter is added only when its value is non-blank after trimming. as_id and as_cdate
        // must parse as a GUID and a date or the request throws; as_name matches by containment
        // and as_note only by exact equality.
        if (Request["as_id"] != null && Request["as_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_idParam(), new Guid(Request["as_id"].ToString().Trim()), OperType.Equals);
        }
        if (Request["as_name"] != null && Request["as_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_nameParam(), Request["as_name"].ToString().Trim(), OperType.Contains);
        }
        if (Request["as_note"] != null && Request["as_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_noteParam(), Request["as_note"].ToString().Trim(), OperType.Equals);
        }
        if (Request["as_cdate"] != null && Request["as_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_AuthoritySet_DAL.as_cdateParam(), DateTime.Parse(Request["as_cdate"].ToString().Trim()), OperType.Equals);
        }
    }
}

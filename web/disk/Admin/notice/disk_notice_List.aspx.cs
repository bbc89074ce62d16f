/*
 * Lists notices for administrators and handles delete and flag toggle requests sent to the same
 * URL. Page_Load asks which of the add, delete and edit rights the user holds; these show the add
 * and bulk delete controls and set notDelete and notEdit, which gate the request handlers. Deletes
 * reply with JSON and toggles with an empty body, and each handler ends the response, so InitPage
 * builds the list only when no handler runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jayrock.Json;
using WebDisk_Model;
using disk_DBUtility;
using WebDisk_BLL;
using System.Data.SqlClient;
using WebDisk_DAL;
using disk_Common;

public partial class disk_Admin_notice_disk_notice_List : System.Web.UI.Page
{
    //删除
    public bool notDelete = false;
    //修改
    public bool notEdit = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        ////权限控制
        List<String> authority = new disk_user_BLL().IsExistAuthority(Authority.Or, false, Authority.disk_Notice_Add, Authority.disk_Notice_Delete, Authority.disk_Notice_Edit);
        ////非法登录的退回首页
        disk_user_BLL.AdminNotLoginBack();
         
        // Each right found in the returned list turns on one feature: add shows the insert link,
        // delete shows the bulk delete control and allows both delete handlers, and edit allows
        // the top and open toggles.
        if (authority.Contains(Authority.disk_Notice_Add))
            litnotInsert.Visible = true;
        if (authority.Contains(Authority.disk_Notice_Delete))
        { litnotDeleteList.Visible = true; notDelete = true; }
        if (authority.Contains(Authority.disk_Notice_Edit))
            notEdit = true;
        // A handler runs only when its key is present and the matching right was found above;
        // without the right the key is ignored and the list is shown instead.
        if (Request["deleteid"] != null && notDelete)
            DeleteNew();
        if (Request["deleteselect"] != null && notDelete)
            DeleteSelect();
        if (Request["checkid"] != null && notEdit)
            ChangeTop();
        if (Request["openid"] != null && notEdit)
            ChangeOpen();
        InitPage();
    }


    #region 页面初始化

    /// <summary>
    /// 页面初始化
    /// </summary>
    private void  InitPage()
    {
        int                         intPage         = 1;
        if (Request["page"] != null)
            intPage = int.Parse(Request["page"].ToString());
        // The same page size goes to PageingQuery and to markPageNav, so the navigation matches
        // the rows shown.
        int                         intPageSize     = 15;
        int                         intRecordCount  = 0;
        disk_Notice_BLL noticeBll = new disk_Notice_BLL();

        MyQuery query = new MyQuery(new MyFrom(disk_Notice_DAL.TableName));
        query.AddColumn(disk_Notice_DAL.n_id);
        query.AddColumn(disk_Notice_DAL.n_title);
        query.AddColumn(disk_Notice_DAL.n_message);
        query.AddColumn(disk_Notice_DAL.n_index);
        query.AddColumn(disk_Notice_DAL.n_top);
        query.AddColumn(disk_Notice_DAL.n_open);
        query.AddColumn(disk_Notice_DAL.n_cdate);
        // Sorting is by n_top, then n_index, both passed true, with n_id last so notices that tie
        // on both still come in a fixed order from page to page.
        query.AddOrder(disk_Notice_DAL.n_top, true);
        query.AddOrder(disk_Notice_DAL.n_index, true);
        query.AddOrder(disk_Notice_DAL.n_id);
        BuildQuery(query);
        // ToWhere is called only after BuildQuery has added every filter and before the query
        // runs.
        query.ToWhere();
        DataTable dt = noticeBll.PageingQuery(intPage, intPageSize, query, out intRecordCount);
        rpt_type.DataSource = dt;
        rpt_type.DataBind();

        StaticOper.markPageNav(this, LitPageNav, intRecordCount, intPage, intPageSize, 2, 2);
    }
    #endregion

    #region 删除一条数据

    /// <summary>
    /// 删除一条数据
    /// </summary>
    private void DeleteNew()
    {
        JsonObject Json = new JsonObject();
        // A deleteid that is not a valid Guid makes this constructor throw before anything is
        // deleted.
        Guid key = new Guid(Request["deleteid"]);
        disk_Notice_BLL bll = new disk_Notice_BLL();
        //获得模型
        disk_Notice_Model model = bll.GetModel(key);
        bll.DeleteItem(key);
        Json.Accumulate("state", 1);
        // The client receives {"state":1}; Response.End stops the page so no list HTML follows the
        // JSON.
        Response.Write(Json);
        Response.End();
    }
    #endregion

    #region 删除选中数据

    /// <summary>
    /// 删除选中数据
    /// </summary>
    private void DeleteSelect()
    {
        JsonObject Json = new JsonObject();
        string strId = Request["deleteselect"];
        // Ids arrive comma separated; each entry is parsed as a Guid in the loop, so one malformed
        // or empty entry throws before DeleteList runs.
        string[] strids = strId.Split(',');
        disk_Notice_BLL bll = new disk_Notice_BLL();
        //获得模型
        for (int i = 0; i < strids.Length; i++)
        {
            bll.GetModel(new  Guid (strids[i]));
        }
        bll.DeleteList(strids);
        Json.Accumulate("state", 1);
        Response.Write(Json);
        Response.End();
    }
    #endregion

    #region 创建查询

    /// <summary>
    /// 创建查询
    /// </summary>
    /// <param name="query">查询对象</param>
    public void BuildQuery(MyQuery query)
    {
        // Each filter is added only when its value is present and not blank after trimming; only
        // the title uses OperType.Contains, so the message filter passes no operator type.
        if (Request["n_id"] != null && Request["n_id"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_idParam(), new Guid ( Request["n_id"].ToString().Trim()));
        if (Request["n_title"] != null && Request["n_title"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_titleParam(), Request["n_title"].ToString().Trim(), OperType.Contains);
        if (Request["n_message"] != null && Request["n_message"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_messageParam(),Request["n_message"].ToString().Trim());
        if (Request["n_index"] != null && Request["n_index"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_indexParam(), Convert.ToInt32( Request["n_index"].ToString().Trim()));
        // Convert.ToBoolean accepts "true" or "false" in any letter case and throws on any other
        // text.
        if (Request["n_top"] != null && Request["n_top"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_topParam(), Convert.ToBoolean( Request["n_top"].ToString().Trim()));
        if (Request["n_open"] != null && Request["n_open"].ToString().Trim() != "")
            query.AddParam(disk_Notice_DAL.n_openParam(), Convert.ToBoolean( Request["n_open"].ToString().Trim()));
    }
    #endregion

    #region 修改isTop是否置顶的标记
    /// <summary>
    /// 修改isTop是否置顶的标记
    /// </summary>
    private void ChangeTop()
    {
        // The request must carry both checkid and state. Only the exact lowercase text "true" sets
        // the flag, so "True" or "1" clears it.
        string Id = Request["checkid"].ToString();
        string State = Request["state"].ToString();
        disk_Notice_BLL bll = new disk_Notice_BLL();
        // A new model with only n_id and n_top filled is handed to UpdateTop; the stored notice is
        // not loaded first.
        disk_Notice_Model model = new disk_Notice_Model();
        model.n_id=new Guid (Id);
        model.n_top = State.Equals("true"); 
        bll.UpdateTop(model);

        // The response ends with an empty body, which is the only reply the toggle gets.
        Response.End();
    }
    #endregion
    #region 修改isOpen是否首页的标记
    /// <summary>
    /// 修改isOpen是否首页的标记
    /// </summary>
    private void ChangeOpen()
    {
        // This works like ChangeTop but reads openid and openstate, and only the exact lowercase
        // text "true" sets n_open.
        string Id = Request["openid"].ToString();
        string State = Request["openstate"].ToString();
        disk_Notice_BLL bll = new disk_Notice_BLL();
        disk_Notice_Model model = new disk_Notice_Model();
        model.n_id = new Guid(Id);
        model.n_open = State.Equals("true");
        bll.UpdateOpen(model);

        Response.End();
    }
    #endregion

}

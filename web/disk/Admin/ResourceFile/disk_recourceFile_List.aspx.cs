/*
 * Lists resource files for admins page by page, and also answers three delete actions with JSON.
 * Page_Load gets which of the add, delete and edit rights the user holds and sets the flags the
 * markup reads. It then runs a delete handler only when the delete right is held. Each handler
 * writes a JSON object and ends the response, so InitPage runs only for plain list requests.
 * InitPage joins catalogs, files and users, limits rows to the user's own files unless the user is
 * an admin or holds the all-resources right, adds filters from BuildQuery, and binds one page of
 * 20 rows with a page nav.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using disk_DBUtility;
using WebDisk_DAL;
using Jayrock.Json;
using disk_Common ;
using WebDisk_BLL;
using WebDisk_Model;
using System.IO;
using System.Collections.Generic ;

public partial class disk_Admin_ResourceFile_disk_recourceFile_List : System.Web.UI.Page
{
    public string id = string.Empty;

    /// <summary>
    /// Filled on every load and read again in InitPage to decide whether the user sees every file.
    /// </summary>
    private List<string> aylist;
    /// <summary>
    /// Public flags read by the markup; rfDelete also gates the delete requests handled below.
    /// </summary>
    public bool rfDelete = false;
    public bool rfEdit = false;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Or mode with three rights; the returned list is then checked with Contains for each
        // right on its own.
        aylist = new disk_user_BLL().IsExistAuthority(Authority.Or, false,
            Authority.disk_ResourceFile_Add,
            Authority.disk_ResourceFile_Delete,
             Authority.disk_ResourceFile_Edit);
        disk_user_BLL.AdminNotLoginBack();


        if (aylist.Contains(Authority.disk_ResourceFile_Add)) this.litrfInsert.Visible = true;

        if (aylist.Contains(Authority.disk_ResourceFile_Delete))
        {
            litrfDeleteList.Visible = true;
            rfDelete = true;
         }

        if (aylist.Contains(Authority.disk_ResourceFile_Edit)) rfEdit = true;

        // Each handler ends the response, so only the first delete parameter present runs. For
        // example, a request carrying both deleteid and deleteselect runs only DeleteNew.
        if (Request["deleteFile"] != null && rfDelete) DeleteFile();
        if (Request["deleteid"] != null && rfDelete) DeleteNew();
        if (Request["deleteselect"] != null && rfDelete) DeleteSelect();

        InitPage();
    }

    private void InitPage()
    {
        int page = 1;
        // The page number comes from the query string as-is; int.Parse throws on text that is not
        // a number.
        if (Request["page"] != null) { page = int.Parse(Request["page"].ToString()); }
        int pageSize = 20;
        int recordCount = 0;

        WebDisk_BLL.disk_ResourceFile_BLL dataBll = new WebDisk_BLL.disk_ResourceFile_BLL();
        //构造查询对象
        MyFrom mf = new MyFrom(disk_Catalog_DAL.TableName);
        // Inner joins, so a file whose catalog or uploader row is missing is left out of the list.
        mf.InnerJoin(disk_Catalog_DAL.TableName, disk_ResourceFile_DAL.TableName, disk_Catalog_DAL.dc_id, disk_ResourceFile_DAL.df_dcid);
        mf.InnerJoin(disk_ResourceFile_DAL.TableName, disk_user_DAL.TableName, disk_ResourceFile_DAL.df_urid, disk_user_DAL.ur_id);

        MyQuery querySql = new MyQuery(mf);

        querySql.AddColumn(disk_ResourceFile_DAL.df_id);
        querySql.AddColumn(disk_ResourceFile_DAL.df_dcid);
        querySql.AddColumn(disk_Catalog_DAL.dc_name);
        querySql.AddColumn(disk_ResourceFile_DAL.df_urid);
        querySql.AddColumn(disk_user_DAL.ur_name);
        querySql.AddColumn(disk_ResourceFile_DAL.df_index);
        querySql.AddColumn(disk_ResourceFile_DAL.df_name);
        querySql.AddColumn(disk_ResourceFile_DAL.df_size);
        querySql.AddColumn(disk_ResourceFile_DAL.df_path);
        querySql.AddColumn(disk_ResourceFile_DAL.df_cdate);
        querySql.AddColumn(disk_ResourceFile_DAL.df_code);
        querySql.AddColumn(disk_ResourceFile_DAL.df_Recommend);
        // Sorts on df_Recommend and df_cdate with the true flag, then on df_index and df_id, so
        // rows keep a fixed order from page to page.
        querySql.AddOrder(disk_ResourceFile_DAL.df_Recommend, true);
        querySql.AddOrder(disk_ResourceFile_DAL.df_cdate, true);
        querySql.AddOrder(disk_ResourceFile_DAL.df_index);
        querySql.AddOrder(disk_ResourceFile_DAL.df_id);

        WebDisk_BLL.disk_user_BLL userBll = new disk_user_BLL();
        // The current user's record supplies ur_isAdmin and the id used for the own-files filter.
        WebDisk_Model.disk_user_Model userMod = userBll.GetModel(new Guid(disk_user_BLL.getUser()));
        //用户没有全部资源权限时只获取自己的资源
        if (!userMod.ur_isAdmin && !aylist.Contains(Authority.disk_ResourceFile_ALL))
        {
            querySql.AddParam(disk_ResourceFile_DAL.df_uridParam(), userMod.ur_id, OperType.Equals);             
        }


        // Request filters are added before ToWhere, which is called after every AddParam in this
        // method.
        BuildQuery(querySql);
        querySql.ToWhere();

        System.Data.DataTable dt = dataBll.PageingQuery(page, pageSize, querySql, out recordCount);

        rpt_index.DataSource = dt;
        rpt_index.DataBind();
        // Writes the page links into LitPageNav from the total count, current page and page size.
        StaticOper.markPageNav(this, this.LitPageNav, recordCount, page, pageSize, 2, 2);
    }

    //删除一条记录
    void DeleteNew()
    {
        // Deletes one record by deleteid. State 1 covers both an already-missing record and a
        // successful delete, and -1 only a failed DeleteItem.
        disk_ResourceFile_BLL bll = new disk_ResourceFile_BLL();
        JsonObject jo = new JsonObject();

        Guid deleteid = new Guid(Request["deleteid"].ToString());
        WebDisk_Model.disk_ResourceFile_Model rf = bll.GetModel(deleteid);
        if (rf == null)
        {
            jo.Accumulate("state", 1);
            jo.Accumulate("data", "该资源已不存在!");
        }
        else if (bll.DeleteItem(rf.df_id))
        {
            // The stored file is removed only after the record delete succeeds, and only if it
            // exists at the "~/"-mapped path.
            if (rf.df_path != string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}",rf.df_path))))
                File.Delete(MapPath(string.Format("~/{0}", rf.df_path)));

            jo.Accumulate("state", 1);
            jo.Accumulate("data", "已删除该项!");
        }
        else
        {
            jo.Accumulate("state", -1);
            jo.Accumulate("data", "删除操作失败！");
        }

        Response.Write(jo);
        Response.End();
    }

    void DeleteSelect()
    {
        WebDisk_BLL.disk_ResourceFile_BLL bll = new disk_ResourceFile_BLL();
        JsonObject jo = new JsonObject();
        // Takes comma-separated ids. Missing records are skipped, and data is the count of
        // successful record deletes, so "a,b,c" with b gone and c failing returns 1. An id that is
        // not a Guid throws.
        string ids = Request["deleteselect"].ToString().Trim();
        if (ids.Trim() == string.Empty)
        {
            jo.Accumulate("state", -1);
            jo.Accumulate("data", "抱歉 无效的参数！");
        }
        else
        {
            string[] arrIds = ids.Split(new char[] { ',' });
            int count = 0;
            foreach (var item in arrIds)
            {
                WebDisk_Model.disk_ResourceFile_Model rf = bll.GetModel(new Guid(item));
                if (rf == null) continue;
                if (bll.DeleteItem(rf.df_id))
                {
                    count++;
                    if (rf.df_path != string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}", rf.df_path))))
                        File.Delete(MapPath(string.Format("~/{0}",rf.df_path)));

                }
            }
            jo.Accumulate("state", 1);
            jo.Accumulate("data", count);
        }

        Response.Write(jo);
        Response.End();
    }


    //单独删除文件
    private void DeleteFile()
    {
        // Removes only the stored file and keeps the record, clearing df_path and saving it. A
        // missing record or an empty path gets state 1 with the not-found message.
        WebDisk_BLL.disk_ResourceFile_BLL bll =  new  WebDisk_BLL.disk_ResourceFile_BLL();
        JsonObject jo =  new JsonObject();

        Guid deleteid = new Guid(Request["deleteFile"].ToString());
        WebDisk_Model.disk_ResourceFile_Model rf = bll.GetModel(deleteid);
        if (rf == null || rf.df_path == null || rf.df_path == string.Empty)
        {
            jo.Accumulate("state", 1);
            jo.Accumulate("data", "该资源已不存在!");
        }
        else
        {
            if (rf.df_path != string.Empty && File.Exists(Server.MapPath(string.Format("~/{0}", rf.df_path))))
                File.Delete(MapPath(string.Format("~/{0}", rf.df_path)));

            if (rf.df_path != string.Empty)
            {
                rf.df_path = string.Empty;
                bll.Update(rf);
            }

            jo.Accumulate("state", 1);
            jo.Accumulate("data", "已删除该项的资源文件!");
        }

        Response.Write(jo);
        Response.End();
    }


    //构造查询条件
    public void BuildQuery(MyQuery query)
    {
        // Each filter is added only when its field is present and non-blank after trimming. Guid,
        // int, long and date fields are parsed and throw on bad text; name, uploader and code
        // match with Contains, and the rest with Equals.
        if (Request["df_id"] != null && Request["df_id"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_idParam(), new Guid(Request["df_id"].ToString().Trim()), OperType.Equals);


        if (Request["df_dcid"] != null && Request["df_dcid"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_dcidParam(), new Guid(Request["df_dcid"].ToString().Trim()), OperType.Equals);


        if (Request["df_urid"] != null && Request["df_urid"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_uridParam(), new Guid(Request["df_urid"].ToString().Trim()), OperType.Equals);


        if (Request["df_index"] != null && Request["df_index"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_indexParam(), Convert.ToInt32(Request["df_index"].ToString().Trim()), OperType.Equals);


        if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), OperType.Contains);


        if (Request["df_size"] != null && Request["df_size"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_sizeParam(), Convert.ToInt64(Request["df_size"].ToString().Trim()), OperType.Equals);


        if (Request["df_path"] != null && Request["df_path"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_pathParam(), Request["df_path"].ToString().Trim(), OperType.Equals);


        if (Request["df_cdate"] != null && Request["df_cdate"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_cdateParam(), DateTime.Parse(Request["df_cdate"].ToString().Trim()), OperType.Equals);


        if (Request["df_note"] != null && Request["df_note"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_noteParam(), Request["df_note"].ToString().Trim(), OperType.Equals);


        //目录多选
        if (Request["catalog"] != null && Request["catalog"].ToString().Trim() != string.Empty)
        {
            // Each comma-separated item is trimmed of spaces and single quotes and kept only if it
            // parses as a Guid, then re-quoted. For example, "'A', B, x" yields two ids in one
            // "df_dcid in ('A','B')" condition, and if none parse no catalog filter is added.
            List<string> catalogIds = new List<string>();
            foreach (string item in Request["catalog"].ToString().Split(','))
            {
                Guid catalogId;
                if (Guid.TryParse(item.Trim().Trim('\''), out catalogId))
                    catalogIds.Add(string.Format("'{0}'", catalogId));
            }

            if (catalogIds.Count > 0)
            {
                string itemStr = string.Format("{0} in ({1})",
                    disk_ResourceFile_DAL.df_dcid, string.Join(",", catalogIds));

                query.AddParam(itemStr);
            }
        }

        //上传人
        if (Request["df_user"] != null && Request["df_user"].ToString().Trim() != string.Empty)
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["df_user"].ToString().Trim(), OperType.Contains);

        //查询编号
        if (Request["df_code"] != null && Request["df_code"].ToString().Trim() != string.Empty)
            query.AddParam(disk_ResourceFile_DAL.df_codeParam(), Request["df_code"].ToString().Trim(), OperType.Contains);


        // The exact text "false" adds no filter, so rows are not limited to non-recommended ones.
        // "True" filters on true, "False" with a capital still filters on false, and any other
        // text throws in Convert.ToBoolean.
        if (Request["df_Recommend"] != null && Request["df_Recommend"].ToString().Trim() != string.Empty
            && Request["df_Recommend"].ToString() != "false")
            query.AddParam(disk_ResourceFile_DAL.df_RecommendParam(), 
                Convert.ToBoolean(Request["df_Recommend"].ToString().Trim()), OperType.Equals);

    }
}

/*
 * Lists resource files for the admin view in pages of 30, joined with their catalog and uploading
 * user. InitPage reads the page number and builds a MyQuery over the catalog, file and user tables
 * with a fixed column list and ordering. BuildQuery then adds a filter for every non-blank request
 * field. After that, InitPage calls ToWhere, runs the paged query through the BLL, binds the rows
 * to the repeater and renders the page navigation from the total row count.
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
using WebDisk_DAL;
using WebDisk_BLL;
using WebDisk_Model;
using disk_Common;
using disk_DBUtility;

public partial class disk_Admin_web_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs on every request, postbacks included, so the list is rebuilt each time.
        InitPage();
    }

    /// <summary>
    /// 初始化页面
    /// </summary>
    private void InitPage()
    {
        //默认显示第一页
        int intPage = 1;
        // int.Parse throws FormatException when page is present but not a number. A missing value
        // keeps page 1.
        if (Request["page"] != null)
        {
            //获取显示当前页的页码
            intPage = int.Parse(Request["page"].ToString());
        }
        //显示数据的行数
        int pegesize = 30;
        //总行数
        int intRecordCount = 0;
        disk_ResourceFile_BLL bll = new disk_ResourceFile_BLL();

        MyFrom myfrom = new MyFrom(disk_Catalog_DAL.TableName);
        // The first join links catalogs to files through df_dcid and the second links files to
        // users through df_urid, so each row carries its catalog name and user name. Because these
        // are inner joins, files without a matching catalog or user are left out.
        myfrom.InnerJoin(disk_Catalog_DAL.TableName, disk_ResourceFile_DAL.TableName,
            disk_Catalog_DAL.dc_id, disk_ResourceFile_DAL.df_dcid);
        myfrom.InnerJoin(disk_ResourceFile_DAL.TableName, disk_user_DAL.TableName,
            disk_ResourceFile_DAL.df_urid, disk_user_DAL.ur_id);

        MyQuery query = new MyQuery(myfrom);

        // These columns are what the repeater can bind to; a column dropped here is missing from
        // dt.
        query.AddColumn(disk_ResourceFile_DAL.df_id);
        query.AddColumn(disk_ResourceFile_DAL.df_dcid);
        query.AddColumn(disk_Catalog_DAL.dc_name);
        query.AddColumn(disk_ResourceFile_DAL.df_urid);
        query.AddColumn(disk_user_DAL.ur_name);
        query.AddColumn(disk_ResourceFile_DAL.df_index);
        query.AddColumn(disk_ResourceFile_DAL.df_name);
        query.AddColumn(disk_ResourceFile_DAL.df_size);
        query.AddColumn(disk_ResourceFile_DAL.df_path);
        query.AddColumn(disk_ResourceFile_DAL.df_cdate);
        query.AddColumn(disk_ResourceFile_DAL.df_code);
        query.AddColumn(disk_ResourceFile_DAL.df_Recommend);

        // Ordering keys apply in the order added: the two with true come first, then df_index.
        // df_id comes last so that rows tying on everything else keep a fixed order across pages.
        query.AddOrder(disk_ResourceFile_DAL.df_Recommend, true);
        query.AddOrder(disk_ResourceFile_DAL.df_cdate,true);
        query.AddOrder(disk_ResourceFile_DAL.df_index);
        query.AddOrder(disk_ResourceFile_DAL.df_id);

        // BuildQuery runs before ToWhere so that every filter is on the query when ToWhere is
        // called.
        BuildQuery(query);

        query.ToWhere();

        //获取分页数据   
        DataTable dt = bll.PageingQuery(intPage, pegesize, query, out intRecordCount);
        this.rpt_index.DataSource = dt;
        this.rpt_index.DataBind();

        // intRecordCount is filled by PageingQuery, so the navigation can only be built after the
        // query has run.
        StaticOper.markPageNav(this, LitPageNav, intRecordCount, intPage, pegesize, 2, 2);
    }

    /// <summary>
    /// Adds one filter for each request field that is present and not blank after trimming. Each
    /// value is converted to its column's type first, so a malformed Guid, number or date throws
    /// instead of being ignored. File name, user name and code use OperType.Contains; the other
    /// fields use OperType.Equals.
    /// </summary>
    public void BuildQuery(MyQuery query)
    {
        if (Request["df_id"] != null && Request["df_id"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_idParam(), new Guid(Request["df_id"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_dcid"] != null && Request["df_dcid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_dcidParam(), new Guid(Request["df_dcid"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_urid"] != null && Request["df_urid"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_uridParam(), new Guid(Request["df_urid"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_index"] != null && Request["df_index"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_indexParam(), Convert.ToInt32(Request["df_index"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_name"] != null && Request["df_name"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(),
            OperType.Contains);
        }

		if (Request["df_size"] != null && Request["df_size"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_sizeParam(), Convert.ToInt64(Request["df_size"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_path"] != null && Request["df_path"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_pathParam(), Request["df_path"].ToString().Trim(),
            OperType.Equals);
        }

		if (Request["df_cdate"] != null && Request["df_cdate"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_cdateParam(), DateTime.Parse(Request["df_cdate"].ToString().Trim()),
            OperType.Equals);
        }

		if (Request["df_note"] != null && Request["df_note"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_noteParam(), Request["df_note"].ToString().Trim(),
            OperType.Equals);
        }

        // catalog is a comma-separated list of catalog ids. Each item is trimmed of spaces and
        // single quotes and kept only if it parses as a Guid, then wrapped in quotes again. With
        // one valid item X and one invalid item, the filter becomes df_dcid in ('X'). If no item
        // parses, no filter is added.
        if (Request["catalog"] != null && Request["catalog"].ToString().Trim() != string.Empty)
        {
            List<string> catalogIds = new List<string>();
            foreach (string item in Request["catalog"].ToString().Split(','))
            {
                Guid catalogId;
                if (Guid.TryParse(item.Trim().Trim('\'').Trim(), out catalogId))
                    catalogIds.Add("'" + catalogId.ToString() + "'");
            }
            if (catalogIds.Count > 0)
            {
                string where = string.Format("{0} in ({1})", disk_ResourceFile_DAL.df_dcid, string.Join(",", catalogIds));
                query.AddParam(where);
            }
        }

        // This filters on the name in the joined user table, not on a file column.
        if (Request["df_user"] != null && Request["df_user"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_user_DAL.ur_nameParam(), Request["df_user"].ToString().Trim(),
            OperType.Contains);
        }

        if (Request["df_code"] != null && Request["df_code"].ToString().Trim() != string.Empty)
        {
            query.AddParam(disk_ResourceFile_DAL.df_codeParam(), Request["df_code"].ToString().Trim(),
            OperType.Contains);
        }

        // A value of exactly false adds no filter, so only true narrows the list to rows with
        // df_Recommend set. Any other value that Convert.ToBoolean cannot read throws.
        if (Request["df_Recommend"] != null && Request["df_Recommend"].ToString().Trim() != string.Empty
            && Request["df_Recommend"].ToString() != "false")
        {
            query.AddParam(disk_ResourceFile_DAL.df_RecommendParam(), Convert.ToBoolean(Request["df_Recommend"].ToString().Trim()),
            OperType.Equals);
        }

    }
}

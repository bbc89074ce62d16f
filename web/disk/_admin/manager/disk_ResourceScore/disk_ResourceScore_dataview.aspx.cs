/*
 * Serves a paged JSON list of resource scores for a datagrid, joining each score to its user and
 * resource file so that user and file names can be shown. Page_Load checks the delete-score
 * permission, reads the page size and index, builds a joined query, and lets BuildQuery add
 * optional filters from the request. It then runs the paged query and writes a JSON object with
 * the total and the rows, ending the response.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///_disk__admin_manager_disk_ResourceScore_disk_ResourceScore_dataview 的摘要说明
    ///</summary>
    public class disk__admin_manager_disk_ResourceScore_disk_ResourceScore_dataview : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// 评分列表数据（datagrid 的 rows/page），连接用户与资源文件取 ur_name、df_name
        /// </summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            // This permission check runs before any request parameter is read, so it happens on
            // every load, even when no data is asked for.
            new WebDisk_BLL.disk_user_BLL().IsExistAuthority(WebDisk_BLL.Authority.AND, false, WebDisk_BLL.Authority.disk_ResourceScore_Delete);
            // Both "rows" and "page" must be present. If either is missing, nothing is written
            // here and the page renders as usual.
            if ((Request["rows"] != null) && (Request["page"] != null)) {
                // int.Parse throws a FormatException on non-numeric text and an OverflowException
                // on values outside the Int32 range.
                int pageSize = int.Parse(Request["rows"].ToString());
                int pageIndex = int.Parse(Request["page"].ToString());
                // This holds the total count, filled through the out parameter of PageingQuery.
                int count = 0;
                disk_DBUtility.MyFrom from = new disk_DBUtility.MyFrom(WebDisk_DAL.disk_ResourceScore_DAL.TableName);
                // These are inner joins, so a score whose user or resource file has no matching
                // row is left out of both the rows and the total.
                from.InnerJoin(WebDisk_DAL.disk_ResourceScore_DAL.TableName, WebDisk_DAL.disk_user_DAL.TableName, WebDisk_DAL.disk_ResourceScore_DAL.rs_urid, WebDisk_DAL.disk_user_DAL.ur_id);
                from.InnerJoin(WebDisk_DAL.disk_ResourceScore_DAL.TableName, WebDisk_DAL.disk_ResourceFile_DAL.TableName, WebDisk_DAL.disk_ResourceScore_DAL.rs_rfid, WebDisk_DAL.disk_ResourceFile_DAL.df_id);
                disk_DBUtility.MyQuery query = new disk_DBUtility.MyQuery(from);
                query.AddColumn(WebDisk_DAL.disk_ResourceScore_DAL.rs_id);
                query.AddColumn(WebDisk_DAL.disk_ResourceScore_DAL.rs_index);
                query.AddColumn(WebDisk_DAL.disk_ResourceScore_DAL.rs_score);
                query.AddColumn(WebDisk_DAL.disk_ResourceScore_DAL.rs_date);
                query.AddColumn(WebDisk_DAL.disk_user_DAL.ur_name);
                query.AddColumn(WebDisk_DAL.disk_ResourceFile_DAL.df_name);
                query.AddOrder(WebDisk_DAL.disk_ResourceScore_DAL.rs_index, true);
                query.AddOrder(WebDisk_DAL.disk_ResourceScore_DAL.rs_id);
                // Filters must be added before the paged query runs, so that they narrow both the
                // page of rows and the total count.
                BuildQuery(query);
                global::System.Data.DataTable dt = new WebDisk_BLL.disk_ResourceScore_BLL().PageingQuery(pageIndex, pageSize, query, out count);

                global::Jayrock.Json.JsonObject result = new global::Jayrock.Json.JsonObject();
                // "total" is the count from the query, not the number of rows on this page, so the
                // grid can show how many pages there are.
                result.Accumulate("total", count);
                global::Jayrock.Json.JsonArray rows = new global::Jayrock.Json.JsonArray();
                // 倒序循环将数据赋值
                for (int i = dt.Rows.Count - 1; i >= 0; i--) {
                    global::System.Data.DataRow dr = dt.Rows[i];
                    global::Jayrock.Json.JsonObject item = new global::Jayrock.Json.JsonObject();
                    // The key is sent as "id" rather than "rs_id". Every other field keeps its
                    // column name.
                    item.Accumulate("id", dr[WebDisk_DAL.disk_ResourceScore_DAL.rs_id].ToString());
                    item.Accumulate("rs_index", dr[WebDisk_DAL.disk_ResourceScore_DAL.rs_index].ToString());
                    item.Accumulate("rs_score", dr[WebDisk_DAL.disk_ResourceScore_DAL.rs_score].ToString());
                    item.Accumulate("rs_date", dr[WebDisk_DAL.disk_ResourceScore_DAL.rs_date].ToString());
                    item.Accumulate("ur_name", dr[WebDisk_DAL.disk_user_DAL.ur_name].ToString());
                    item.Accumulate("df_name", dr[WebDisk_DAL.disk_ResourceFile_DAL.df_name].ToString());
                    rows.Add(item);
                }
                result.Accumulate("rows", rows);
                Response.Write(result);
                // Response.End stops the request here, so no page markup is appended after the
                // JSON.
                Response.End();
            }
        }
        
        /// <summary>
        /// For each request parameter that is present and not blank after trimming, one filter is
        /// added. Missing or blank parameters add nothing, so a request with no filters lists all
        /// joined scores.
        /// </summary>
        public void BuildQuery(disk_DBUtility.MyQuery query) {
            // 检查并设置按主键rs_id的查询参数
            if ((Request["rs_id"] != null) && (Request["rs_id"].ToString().Trim() != string.Empty)) {
                // new Guid throws a FormatException when the trimmed text is not a valid GUID.
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_idParam(), new System.Guid(Request["rs_id"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置评分序号的查询参数
            if ((Request["rs_index"] != null) && (Request["rs_index"].ToString().Trim() != string.Empty)) {
                // Convert.ToInt32 throws on non-numeric text, for example "3a", and on values
                // outside the Int32 range.
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_indexParam(), System.Convert.ToInt32(Request["rs_index"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置评分的查询参数
            if ((Request["rs_score"] != null) && (Request["rs_score"].ToString().Trim() != string.Empty)) {
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_scoreParam(), System.Convert.ToInt32(Request["rs_score"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置文件文件夹标识的查询参数
            if ((Request["rs_rfid"] != null) && (Request["rs_rfid"].ToString().Trim() != string.Empty)) {
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_rfidParam(), new System.Guid(Request["rs_rfid"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置评分用户的查询参数
            if ((Request["rs_urid"] != null) && (Request["rs_urid"].ToString().Trim() != string.Empty)) {
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_uridParam(), new System.Guid(Request["rs_urid"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置评分时间的查询参数
            if ((Request["rs_date"] != null) && (Request["rs_date"].ToString().Trim() != string.Empty)) {
                // DateTime.Parse reads the text using the current culture and throws when it
                // cannot be parsed. It is matched with Equals, so the whole parsed value has to
                // match.
                query.AddParam(WebDisk_DAL.disk_ResourceScore_DAL.rs_dateParam(), System.DateTime.Parse(Request["rs_date"].ToString().Trim()), disk_DBUtility.OperType.Equals);
            }
            // 检查并设置用户名的查询参数
            if ((Request["ur_name"] != null) && (Request["ur_name"].ToString().Trim() != string.Empty)) {
                // The name and file-name filters use Contains matching instead of Equals, so a partial
                // name can match several rows.
                query.AddParam(WebDisk_DAL.disk_user_DAL.ur_nameParam(), Request["ur_name"].ToString().Trim(), disk_DBUtility.OperType.Contains);
            }
            // 检查并设置文件名的查询参数
            if ((Request["df_name"] != null) && (Request["df_name"].ToString().Trim() != string.Empty)) {
                query.AddParam(WebDisk_DAL.disk_ResourceFile_DAL.df_nameParam(), Request["df_name"].ToString().Trim(), disk_DBUtility.OperType.Contains);
            }
        }
    }
}

/*
 * Business layer for users: it wraps a disk_user_DAL instance for CRUD and maps rows to
 * disk_user_Model. It also holds the cookie-based login check and the page responses used when a
 * check fails. isAdminLogin reads the encrypted cookie named by Key and confirms the user still
 * exists. AdminNotLoginBack and IsExistAuthority run on top of it and answer with a script or HTML
 * written to HttpContext.Current.Response, then end the response. GetUserAuthorityList builds the
 * upper-cased keyid list that IsExistAuthority checks: the whole disk_FunAuthority_BLL table for
 * admins, or the DAL's per-user list for everyone else.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;

namespace WebDisk_BLL
{
	public class disk_user_BLL
	{
		private readonly WebDisk_DAL.disk_user_DAL service = new WebDisk_DAL.disk_user_DAL();

        /// <summary>
        /// Name of the encrypted cookie that holds the logged-in user's ID; read by getUser and
        /// isAdminLogin and cleared by AdminExist.
        /// </summary>
        public static string Key = "diskMyUserKey";

        public bool Add(WebDisk_Model.disk_user_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Add(model, tran);
        }
        public bool Add(WebDisk_Model.disk_user_Model model)
        {
            // The single-argument Add passes a null transaction; CreateDefualtAdmin uses this
            // overload.
            return service.Add(model, null);
        }
        public DataTable PageingQuery(int pageindex, int pagesize, disk_DBUtility.MyQuery query, out int count)
        {
            return service.PageingQuery(pageindex, pagesize, query, out count);
        }
        public DataTable Query(disk_DBUtility.MyQuery query)
        {
            return service.QueryData(query);
        }
        public bool Update(WebDisk_Model.disk_user_Model model)
        {
            return service.Update(model,null);
        }
        public bool Update(WebDisk_Model.disk_user_Model model, System.Data.SqlClient.SqlTransaction tran)
        {
            return service.Update(model, tran);
        }
        public bool DeleteItem(Guid key)
        {
            return service.DeleteItem(key,null);
        }
        public bool DeleteItem(Guid key,System.Data.SqlClient.SqlTransaction tran)
        {
            return service.DeleteItem(key, tran);
        }
        public int DeleteList(string[] keys)
        {
            return service.DeleteList(keys);
        }
        public WebDisk_Model.disk_user_Model GetModel(Guid key)
        {
            // Yields null when the DAL returns no row, which isAdminLogin relies on to detect a
            // removed user.
            return this.DataRowToModel(service.GetDataItem(key));
        }
		
		/// <summary>
		/// 将数据行转换成模型
		/// </summary>
       public WebDisk_Model.disk_user_Model DataRowToModel(DataRow row)
       {
			WebDisk_Model.disk_user_Model model=new WebDisk_Model.disk_user_Model();
			if (row != null)
			{
				
				if(row["ur_id"].ToString()!="")
				{
					model.ur_id= new Guid(row["ur_id"].ToString());
				}

				if(row["ur_index"].ToString()!="")
				{
					model.ur_index=int.Parse(row["ur_index"].ToString());
				}

				model.ur_name= row["ur_name"].ToString();

				model.ur_user= row["ur_user"].ToString();

				model.ur_pass= row["ur_pass"].ToString();

				if(row["ur_isLogin"].ToString()!="")
				{
					// "1" or any casing of "true" gives true, other non-empty text gives false,
					// and empty text keeps the default; ur_isAdmin below follows the same rule.
					if((row["ur_isLogin"].ToString()=="1")||(row["ur_isLogin"].ToString().ToLower()=="true"))
					{
						model.ur_isLogin= true;
					}
					else
					{
						model.ur_isLogin= false;
					}
				}

				if(row["ur_isAdmin"].ToString()!="")
				{
					if((row["ur_isAdmin"].ToString()=="1")||(row["ur_isAdmin"].ToString().ToLower()=="true"))
					{
						model.ur_isAdmin= true;
					}
					else
					{
						model.ur_isAdmin= false;
					}
				}

				if(row["ur_cdate"].ToString()!="")
				{
					model.ur_cdate=DateTime.Parse(row["ur_cdate"].ToString());
				}

				// These text columns have no empty check, so a DB null becomes "".
				model.ur_tip= row["ur_tip"].ToString();

				model.ur_Answer= row["ur_Answer"].ToString();

				model.ur_note= row["ur_note"].ToString();

				model.ur_phone= row["ur_phone"].ToString();

				return model;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 将数据表转换成模型集
		/// </summary>
		public List<WebDisk_Model.disk_user_Model> DataTableToList(DataTable dt)
		{
			List<WebDisk_Model.disk_user_Model> modelList = new List<WebDisk_Model.disk_user_Model>();
			// An empty table gives an empty list, not null.
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				WebDisk_Model.disk_user_Model model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new WebDisk_Model.disk_user_Model();

					if(dt.Rows[n]["ur_id"].ToString()!="")
					{
						model.ur_id= new Guid(dt.Rows[n]["ur_id"].ToString());
					}
					if(dt.Rows[n]["ur_index"].ToString()!="")
					{
						model.ur_index=int.Parse(dt.Rows[n]["ur_index"].ToString());
					}
					model.ur_name= dt.Rows[n]["ur_name"].ToString();
					model.ur_user= dt.Rows[n]["ur_user"].ToString();
					model.ur_pass= dt.Rows[n]["ur_pass"].ToString();
					if(dt.Rows[n]["ur_isLogin"].ToString()!="")
					{
						if((dt.Rows[n]["ur_isLogin"].ToString()=="1")||(dt.Rows[n]["ur_isLogin"].ToString().ToLower()=="true"))
						{
							model.ur_isLogin= true;
						}
						else
						{
							model.ur_isLogin= false;
						}
					}
					if(dt.Rows[n]["ur_isAdmin"].ToString()!="")
					{
						if((dt.Rows[n]["ur_isAdmin"].ToString()=="1")||(dt.Rows[n]["ur_isAdmin"].ToString().ToLower()=="true"))
						{
							model.ur_isAdmin= true;
						}
						else
						{
							model.ur_isAdmin= false;
						}
					}
					if(dt.Rows[n]["ur_cdate"].ToString()!="")
					{
						model.ur_cdate=DateTime.Parse(dt.Rows[n]["ur_cdate"].ToString());
					}
					model.ur_tip= dt.Rows[n]["ur_tip"].ToString();
					model.ur_Answer= dt.Rows[n]["ur_Answer"].ToString();
					model.ur_note= dt.Rows[n]["ur_note"].ToString();
					model.ur_phone= dt.Rows[n]["ur_phone"].ToString();

					modelList.Add(model);
				}
			}
			return modelList;
		}

        public bool isExist(string name, System.Data.SqlClient.SqlParameter param, string p_name)
        {
            return service.isExist(name, param, p_name);
        }
        /// <summary>
        /// 登录名是否已存在
        /// </summary>
        public bool isExistUser(string ur_user)
        {
            // Looks up the ur_user column through the DAL's own column name and parameter, so
            // callers only supply the login name.
            return service.isExist(WebDisk_DAL.disk_user_DAL.ur_user, WebDisk_DAL.disk_user_DAL.ur_userParam(), ur_user);
        }
        #region 获取基本查询
        public DataTable GetWhereDataTable(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return service.GetWhereDataTable(sqlParameter, value, operType);
        }
        public DataRow GetWhereDataRow(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return service.GetWhereDataRow(sqlParameter, value, operType);
        }
        public int GetWhereCount(System.Data.SqlClient.SqlParameter sqlParameter, object value, disk_DBUtility.OperType operType)
        {
            return service.GetWhereCount(sqlParameter, value, operType);
        }
        #endregion

        #region 扩展部分
        /// <summary>
        /// 超级管理员登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public WebDisk_Model.disk_user_Model login(string username, string password)
        {
            // A null row from the DAL becomes a null model, which callers can take to mean the
            // login did not match.
            return DataRowToModel(service.login(username, password));
        }
        /// <summary>
        /// 根据手机号码得到用户
        /// </summary>
        public WebDisk_Model.disk_user_Model GetPhoneModel(string ur_phone)
        {
            // Exact match on ur_phone; if the DAL returns no row the result is null.
            return DataRowToModel(service.GetWhereDataRow(WebDisk_DAL.disk_user_DAL.ur_phoneParam(), ur_phone, disk_DBUtility.OperType.Equals));
        }
        /// <summary>
        /// 修改用户名与密码，成功返回空串，否则返回提示
        /// </summary>
        public string UpdatePass(WebDisk_Model.disk_user_Model model)
        {
            // Loads whichever user already holds the requested login name, so a clash with another
            // account can be caught before writing.
            WebDisk_Model.disk_user_Model other = DataRowToModel(service.GetWhereDataRow(WebDisk_DAL.disk_user_DAL.ur_userParam(), model.ur_user, disk_DBUtility.OperType.Equals));
            // A match on the same ur_id is the user keeping their own name and is allowed through;
            // only a different ID counts as a clash.
            if (other != null && other.ur_id != model.ur_id)
            {
                return "用户名已存在，请重新填写！";
            }
            // Empty string means success; any other return value is a message to show.
            return service.UpdatePass(model) ? "" : "修改密码失败！";
        }
           /// <summary>
        /// 管理员检测是否需要跳转
        /// </summary>
        /// <returns></returns>
        public static bool AdminNotLoginBack()
        {
            // When the check fails, back writes a confirm script and ends the response, so the
            // return false below is the value only if execution continues past Response.End.
            if (!isAdminLogin())
            {
                back(disk_Common.StaticOper.ResolveUrl("~/disk/login/disk_SysLogin.aspx"), true, "您还未登录或登录已超时或用户已不存在！");
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 管理员cookie验证
        /// </summary>
        /// <returns></returns>
        public static bool isAdminLogin()
        {
            // Null or empty cookie text means not logged in; any other text must be a GUID,
            // because the Guid constructor throws otherwise.
            string key = disk_Common.CookieEncrypt.GetEncryptedCookieValue(Key);
            if (key != null && !key.Equals(""))
            {
                disk_user_BLL bll = new disk_user_BLL();
                WebDisk_Model.disk_user_Model model = bll.GetModel(new Guid(key));
                // A valid cookie for a user that no longer exists counts as not logged in.
                if (model == null)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <returns></returns>
        public static string getUser()
        {
            // Returns the decrypted cookie text, which may be null or empty when no user is logged
            // in.
            return disk_Common.CookieEncrypt.GetEncryptedCookieValue(Key);
        }
        /// <summary>
        /// 获取登录用户ID（同 getUser）
        /// </summary>
        public static string GetLoginID()
        {
            return getUser();
        }
        /// <summary>
        /// 只修改是否允许登录 ur_isLogin
        /// </summary>
        public bool UpdateisLogin(WebDisk_Model.disk_user_Model model)
        {
            return service.UpdateisLogin(model);
        }
        /// <summary>
        /// 跳转页面
        /// </summary>
        /// <param name="url"></param>
        /// <param name="confirm"></param>
        /// <param name="message"></param>
        public static void back(string url, bool confirm, string message)
        {
            string js = null;
            // Both strings are escaped for JavaScript so that quotes in them cannot end the
            // single-quoted literals in the script below.
            string jsUrl = HttpUtility.JavaScriptStringEncode(url);
            string jsMessage = HttpUtility.JavaScriptStringEncode(message);
            // With confirm, OK sends the top window to the URL and Cancel sends the current frame
            // there, so the user lands on the URL either way; the message is shown with "！"
            // appended.
            if (confirm)
                js = "<Script Language='JavaScript'>if ( window.confirm('" + jsMessage + "！')) { top.location.href='" + jsUrl + "' }else{ location.href='" + jsUrl + "' } </script>";
            else
                js = "<Script Language='JavaScript'>top.location.href='" + jsUrl + "'</script>";
            HttpContext.Current.Response.Write(js);
            // Ending the response stops the page from rendering anything after the script.
            HttpContext.Current.Response.End();
        }
        /// <summary>
        /// 用户不存在
        /// </summary>
        public static void AdminExist()
        {
            // Blanking the cookie and giving it an expiry one day in the past makes the browser
            // drop it, so the next isAdminLogin call finds no key.
            HttpContext.Current.Response.Cookies[Key].Value = "";
            HttpContext.Current.Response.Cookies[Key].Expires = DateTime.Now.AddDays(-1);
            // Redirects without a confirm box; the empty message is not shown in that branch.
            back(disk_Common.StaticOper.ResolveUrl("~/disk/login/disk_SysLogin.aspx"), false, "");
        }

        /// <summary>
        /// 根据用户id获取list
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public List<string> GetUserAuthorityList(Guid userID)
        {
            List<string> list = new List<string>();
            // userID must name an existing user: GetModel returns null otherwise and reading
            // ur_isAdmin then throws.
            WebDisk_Model.disk_user_Model model = this.GetModel(userID);
            DataTable dt=null;
            if (model.ur_isAdmin)
            {
                disk_FunAuthority_BLL bll = new disk_FunAuthority_BLL();
                dt = bll.GetAll();
            }
            else
            {
                dt = service.GetUserAuthorityList(userID);
            }

            foreach (DataRow dr in dt.Rows)
            {
                // Keys are upper-cased, so IsExistAuthority's case-sensitive Contains only matches
                // upper-case names passed in ayList.
                list.Add(dr["keyid"].ToString().ToUpper());
            }
            return list;
        }
        /// <summary>
        /// 进行权限判断
        /// </summary>
        /// <param name="type">判断方式,AND ||OR</param>
        /// <param name="isBack">不存在返回前一页，还是跳转到指定页面</param>
        /// <param name="ayList">传入的判断字符集合</param>
        /// <returns>返回的用户所拥有权限集合</returns>
        public List<string> IsExistAuthority(int type, bool isBack, params string[] ayList)
        {
            // The bool result is ignored; when the user is not logged in, the request is ended
            // inside back rather than by this method.
            disk_user_BLL.AdminNotLoginBack();//开始的用户检测
            // getUser must return a GUID string here, or the Guid constructor throws.
            List<string> list = this.GetUserAuthorityList(new Guid(disk_user_BLL.getUser()));
         
            bool isPass = true;
            // Under AND every name must be present: with a list of {"A","B"}, ("A","C") fails at
            // "C", and an empty ayList passes. A type that matches neither constant leaves isPass
            // true.
            if (type == Authority.AND)
            {
                foreach (string authority in ayList)
                {
                    if (!list.Contains(authority))
                    {
                        isPass = false;
                        break;
                    }
                }
            }
            else if (type == Authority.Or)
            {
                // Under OR an empty ayList passes, and otherwise the first name found passes: with
                // {"A","B"}, ("C","A") passes at "A".
                isPass = ayList.Length == 0;
                foreach (string authority in ayList)
                {
                    if (list.Contains(authority))
                    {
                        isPass = true;
                        break;
                    }
                }
            }
            if (!isPass)
            {
                if (isBack)
                {
                    // isBack sends the user to the system login page through a confirm script; the
                    // other branch writes a short no-permission page and ends the response.
                    disk_user_BLL.back(disk_Common.StaticOper.ResolveUrl("~/disk/login/disk_SysLogin.aspx"), true, "用户操作没有对应权限-请重新登录！");
                }
                else
                {
                    HttpContext.Current.Response.Write("<html><body>您没有权限使用该功能！</body></html>");
                    HttpContext.Current.Response.End();
                }
            }
            // The list is returned even after a failed check, but by then the response has already
            // been ended.
            return list;
        }
        /// <summary>
        /// 创建默认的管理员账号
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        public bool CreateDefualtAdmin(string UserName, string Password)
        {
            WebDisk_Model.disk_user_Model model = new WebDisk_Model.disk_user_Model();
            // A fresh GUID is used as the key, so repeated calls each create a separate admin
            // account.
            model.ur_id = Guid.NewGuid();
            model.ur_tip = "我账号的用户名";
            // The answer field holds the login name, and ur_tip holds the prompt text that goes
            // with it.
            model.ur_Answer = UserName;
            model.ur_name = "授权创建的默认教师";
            // The account is set to allow login and carries the admin flag, so
            // GetUserAuthorityList gives it every entry from disk_FunAuthority_BLL.GetAll.
            model.ur_isLogin = true;
            model.ur_name = "系统管理员";
            model.ur_pass = Password;
            model.ur_user = UserName;
            model.ur_isAdmin=true;
            model.ur_cdate = DateTime.Now;
            // The result is the value Add returns; the add runs without a caller transaction.
            if (this.Add(model))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
	}
}

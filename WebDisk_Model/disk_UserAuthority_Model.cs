using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 用户与权限的关系(一个用户有那些权限)实体类
    /// </summary>
    public class disk_UserAuthority_Model
    {
		#region 实体类属性
		/// <summary>
		/// This row grants one authority to a user directly, separate from any authority set.
		/// </summary>
		private Guid _ua_id;
		/// <summary>
		/// 用户-权限 关系表的唯一键 
		/// </summary>
        public Guid ua_id
		{
			get{ return _ua_id; }
			set{ _ua_id = value; }
		}
 
		/// <summary>
		/// ua_uid refers to ur_id in the user.
		/// </summary>
		private Guid _ua_uid;
		/// <summary>
		/// 用户唯一键编号 
		/// </summary>
        public Guid ua_uid
		{
			get{ return _ua_uid; }
			set{ _ua_uid = value; }
		}

		/// <summary>
		/// ua_faid refers to fa_id in the function authority.
		/// </summary>
		private Guid _ua_faid;
		/// <summary>
		/// 权限唯一键 
		/// </summary>
        public Guid ua_faid
		{
			get{ return _ua_faid; }
			set{ _ua_faid = value; }
		}

		private DateTime _ua_cdate;
		/// <summary>
		/// 录入时间 
		/// </summary>
        public DateTime ua_cdate
		{
			get{ return _ua_cdate; }
			set{ _ua_cdate = value; }
		}
		#endregion 实体类属性
    }
}

/*
 * Represents one permission that belongs to a function, storing its own key, the owning function's
 * key, a name and a sort number as plain properties.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 功能与功能的权限(那个功能有多少权限)实体类
    /// </summary>
    public class disk_FunAuthority_Model
    {
        #region 实体类属性
        private Guid _fa_id;
        /// <summary>
        /// 功能权限的唯一键 
        /// </summary>
        public Guid fa_id
        {
            get { return _fa_id; }
            set { _fa_id = value; }
        }
 
        /// <summary>
        /// Links to the function by Guid value only; nothing here checks that the function exists.
        /// </summary>
        private Guid _fa_fid;
        /// <summary>
        /// 功能的唯一键 
        /// </summary>
        public Guid fa_fid
        {
            get { return _fa_fid; }
            set { _fa_fid = value; }
        }

        private string _fa_name;
        /// <summary>
        /// 权限名称 
        /// </summary>
        public string fa_name
        {
            get { return _fa_name; }
            set { _fa_name = value; }
        }

        /// <summary>
        /// The ordering is only a stored number, and this class does no sorting.
        /// </summary>
        private int _fa_sort;
        /// <summary>
        /// 排序编号 
        /// </summary>
        public int fa_sort
        {
            get { return _fa_sort; }
            set { _fa_sort = value; }
        }
        #endregion 实体类属性
    }
}

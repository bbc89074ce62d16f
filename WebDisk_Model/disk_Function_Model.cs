/*
 * Holds a function's key, name and sort number as plain get/set properties, with no logic.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 功能实体类
    /// </summary>
    public class disk_Function_Model
    {
        #region 实体类属性
        private Guid _f_id;
        /// <summary>
        /// 功能的唯一键 
        /// </summary>
        public Guid f_id
        {
            get { return _f_id; }
            set { _f_id = value; }
        }

        private string _f_name;
        /// <summary>
        /// 功能名称 
        /// </summary>
        public string f_name
        {
            get { return _f_name; }
            set { _f_name = value; }
        }

        /// <summary>
        /// Defaults to 0, so functions that are never given a value all share the same rank.
        /// </summary>
        private int _f_sort;
        /// <summary>
        /// 功能排序编号 
        /// </summary>
        public int f_sort
        {
            get { return _f_sort; }
            set { _f_sort = value; }
        }
        #endregion 实体类属性
    }
}

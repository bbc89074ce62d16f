/*
 * Holds one academic term: a Guid key, a name, an ordering number and a current-term flag, with no
 * logic beyond get/set.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 虚拟网盘的学期实体类
    /// </summary>
    public class disk_Term_Model
    {
        #region 实体类属性

        private Guid _t_id;
        /// <summary>
        /// 学期的唯一键索引 
        /// </summary>
        public Guid t_id
        {
            get { return _t_id; }
            set { _t_id = value; }
        }

        private string _t_name;
        /// <summary>
        /// 学期名称 
        /// </summary>
        public string t_name
        {
            get { return _t_name; }
            set { _t_name = value; }
        }

        /// <summary>
        /// Only a stored number, so ascending order has to be applied by whatever code sorts or
        /// queries the terms.
        /// </summary>
        private Int32 _t_index;
        /// <summary>
        /// 学期排序编号 ASC 
        /// </summary>
        public Int32 t_index
        {
            get { return _t_index; }
            set { _t_index = value; }
        }

        /// <summary>
        /// Defaults to false, and nothing here ensures that only one term is marked current.
        /// </summary>
        private bool _t_current;
        /// <summary>
        /// 是否当前学期 
        /// </summary>
        public bool t_current
        {
            get { return _t_current; }
            set { _t_current = value; }
        }

        #endregion 实体类属性
    }
}

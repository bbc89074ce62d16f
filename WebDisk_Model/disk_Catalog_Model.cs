/*
 * Describes one directory entry of the virtual disk: its key, its parent's key, an integer code, a
 * name, a display order, a visibility flag and a creation time, all held as unchecked get/set
 * properties.
 */
using System;

namespace WebDisk_Model
{
    /// <summary>
    /// 虚拟网盘的目录实体类
    /// </summary>
    public class disk_Catalog_Model
    {
        #region 实体类属性

        private Guid _dc_id;
        /// <summary>
        /// 目录的唯一索引ID 
        /// </summary>
        public Guid dc_id
        {
            get { return _dc_id; }
            set { _dc_id = value; }
        }

        /// <summary>
        /// Holds a Guid key, not an object reference, so finding the parent means matching this
        /// value against another entry's dc_id; it is Guid.Empty until set.
        /// </summary>
        private Guid _dc_parent;
        /// <summary>
        /// 目录父目录 
        /// </summary>
        public Guid dc_parent
        {
            get { return _dc_parent; }
            set { _dc_parent = value; }
        }

        /// <summary>
        /// An Int32 kept apart from the Guid key dc_id; nothing in this class assigns it or checks
        /// that it is unique.
        /// </summary>
        private Int32 _dc_index;
        /// <summary>
        /// 目录唯一编码 
        /// </summary>
        public Int32 dc_index
        {
            get { return _dc_index; }
            set { _dc_index = value; }
        }

        private string _dc_name;
        /// <summary>
        /// 目录名称 
        /// </summary>
        public string dc_name
        {
            get { return _dc_name; }
            set { _dc_name = value; }
        }

        private int _dc_sort;
        /// <summary>
        /// 目录序号 
        /// </summary>
        public int dc_sort
        {
            get { return _dc_sort; }
            set { _dc_sort = value; }
        }

        /// <summary>
        /// Defaults to false, so a directory built without setting this field is marked as not
        /// shown.
        /// </summary>
        private bool _dc_show;
        /// <summary>
        /// 目录是否显示 
        /// </summary>
        public bool dc_show
        {
            get { return _dc_show; }
            set { _dc_show = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when not assigned.
        /// </summary>
        private DateTime _dc_cdate;
        /// <summary>
        /// 目录创建时间 
        /// </summary>
        public DateTime dc_cdate
        {
            get { return _dc_cdate; }
            set { _dc_cdate = value; }
        }

        #endregion 实体类属性
    }
}
